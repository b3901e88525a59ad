// Stand-in for the phone's app store (Google Play Billing / App Store in-app purchases).
// There is no store here: every purchase and every restore is answered as not paid.
// Only a test's own call (SetPaidForTests, reachable from the Tests assembly alone) makes it answer paid.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class Store
{
    static bool paying;
    static readonly List<string> bought = new List<string>();

    public static void Purchase(string productId, Action<bool> done)
    {
        if (paying && !bought.Contains(productId))
        {
            bought.Add(productId);
        }
        Console.WriteLine("[store] " + productId + ": " + (paying ? "paid" : "not paid"));
        done(paying);
    }

    public static void Restore(Action<string[]> done)
    {
        string[] owned = bought.ToArray();
        Console.WriteLine("[store] restore: " + (owned.Length == 0 ? "nothing paid" : string.Join(", ", owned)));
        done(owned);
    }

    internal static void SetPaidForTests(bool paid)
    {
        paying = paid;
        if (!paid)
        {
            bought.Clear();
        }
    }
}
