/*
 * Sends a Firebase Analytics item_in_wrong_bin event with this item's itemName and the bin name
 * supplied by the calling bin.
 */
using UnityEngine;
using Firebase.Analytics;

public class EventLoggerScript : MonoBehaviour
{
    public string itemName;

    public void LogEventWrongBin(string binName)
    {
        Parameter[] parameters = new Parameter[]
        {
            new Parameter("item_name", itemName),
            new Parameter("bin_type", binName),
        };

        FirebaseAnalytics.LogEvent("item_in_wrong_bin", parameters);
    }
}
