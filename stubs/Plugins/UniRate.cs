// Stand-in for UniRate (the "rate this app" prompt plugin): there is no network or app store here, so the
// prompt and the rating say so on the console and do nothing else.
using UnityEngine;

public class UniRate
{
    public delegate void OnUserAttemptToRateDelegate();

    public static UniRate Instance { get; } = new UniRate();

    public event OnUserAttemptToRateDelegate OnUserAttemptToRate;

    public void PromptIfNetworkAvailable()
    {
        Debug.Log("[rate] no network here: the rating prompt is not shown");
    }

    public void RateIfNetworkAvailable()
    {
        Debug.Log("[rate] no network here: the store page is not opened");
    }
}
