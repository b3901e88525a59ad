/*
 * Turns store purchases into rewards: Buy and RestorePurchases pass product ids to Grant, which
 * strips the shared prefix and looks up the rest in the pack and set tables. A pack adds diamonds
 * to GameManager.totalDiamon and a set raises BuySuccess; both then save. Any other id changes
 * nothing.
 */
using System;
using UnityEngine;

public class InappController : MonoBehaviour
{
    const string prefix = "com.privirex.soulwarriors.pay.";
    static readonly string[] packs = { "gold.60", "gold.350", "gold.800", "gold.1800" };
    /// <summary>
    /// Parallel to packs: diamonds[i] belongs to packs[i], so keep both arrays in the same order.
    /// </summary>
    static readonly int[] diamonds = { 60, 350, 800, 1800 };
    static readonly string[] sets = { "set.omega", "set.reaper", "set.pig", "set.lion", "set.exp", "set.holy", "set.vip" };

    public static void Buy(string productId)
    {
        Store.Purchase(productId, paid =>
        {
            if (paid)
            {
                Grant(productId);
            }
        });
    }

    public static void RestorePurchases()
    {
        Store.Restore(bought =>
        {
            foreach (string productId in bought)
            {
                if (productId == prefix + "set.vip")
                {
                    Grant(productId);
                }
            }
        });
    }

    static void Grant(string productId)
    {
        int pack = IndexOf(packs, productId);
        int set = IndexOf(sets, productId);
        if (pack >= 0)
        {
            GameManager.totalDiamon += diamonds[pack];
        }
        else if (set >= 0)
        {
            // Sends the 1-based position: set.pig, at index 2, sends "3".
            EventManager.TriggerEvent("BuySuccess", (set + 1).ToString());
        }
        else
        {
            return;
        }
        GameManager.Save();
    }

    static int IndexOf(string[] names, string productId)
    {
        return Array.IndexOf(names, productId.StartsWith(prefix) ? productId.Substring(prefix.Length) : "");
    }
}
