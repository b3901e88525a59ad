/*
 * Runs Firebase's dependency check at startup and fetches the default app when the check reports
 * Available; any other status is logged as an error.
 */
using UnityEngine;
using Firebase;
public class CrashlyticsInit : MonoBehaviour
{
    void Start()
    {
        // The continuation runs when the async check finishes, not within this Start call.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith (task => {
           var dependencyStatus = task.Result;
           if (dependencyStatus == DependencyStatus.Available) {
               var app = Firebase.FirebaseApp.DefaultInstance;
           } else {
               Debug.LogError(System.String.Format(
                 "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
               // Firebase Unity SDK is not safe to use here.
           }
       });
    }
}
