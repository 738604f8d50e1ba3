/*
 * Logs one Firebase Analytics event, once, if Measure is called while the clock is inside a
 * window. The window opens Next seconds after the first recorded call and stays open for Period
 * seconds. The first-call time and a finished flag are kept in PlayerPrefs under keys made from
 * SaveKey plus a suffix, so the window carries over between runs. Delete removes both keys.
 */
using System;
using System.Globalization;
using Firebase.Analytics;
using UnityEngine;

public class ContinuousMeasurement
{
    /// <summary>
    /// Seconds from the first recorded time to the start of the window.
    /// </summary>
    public readonly double Next;
    public readonly double Period;
    public readonly string EventName;
    readonly string SaveKey;
    /// <summary>
    /// Appended to SaveKey, so measurements with different save keys never share stored values.
    /// </summary>
    string FirstTimeSaveKey = ".FirstTime";
    string IsFinishSaveKey = ".IsFinish";

    public ContinuousMeasurement(double next, double period, string eventName, string saveKey = null)
    {
        Next = next;
        Period = period;
        EventName = eventName;
        SaveKey = saveKey ?? eventName;
    }

    /// <summary>
    /// Hour-based overload that multiplies by 3600. For example, next 24 and period 48 give a
    /// window from 86400 to 259200 seconds after the first time.
    /// </summary>
    public ContinuousMeasurement(int next, int period, string eventName, string saveKey = null) : this(next * 3600d, period * 3600d, eventName, saveKey) { }

    public DateTime FirstTime
    {
        get
        {
            var date = PlayerPrefs.GetString(SaveKey + FirstTimeSaveKey, null);
            // Stored and read back in the invariant culture, so a culture change between runs
            // still parses.
            return string.IsNullOrEmpty(date) ? DateTime.MinValue : DateTime.Parse(date, CultureInfo.InvariantCulture);
        }
        set
        {
            PlayerPrefs.SetString(SaveKey + FirstTimeSaveKey, value.ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
        }
    }

    public bool IsFinish
    {
        get
        {
            return PlayerPrefs.GetInt(SaveKey + IsFinishSaveKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(SaveKey + IsFinishSaveKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public void Measure()
    {
        if (IsFinish)
        {
            return;
        }

        // MinValue means nothing is stored, so the first call stamps the current time and the
        // window is counted from here.
        if (FirstTime == DateTime.MinValue)
        {
            FirstTime = DateTime.Now;
        }

        var start = FirstTime.AddSeconds(Next);
        var end = start.AddSeconds(Period);

        // Both ends are inclusive. After the end passes nothing is logged and IsFinish stays
        // false, so every later call repeats this check.
        if (IsBetween(DateTime.Now, start, end))
        {
            FirebaseAnalytics.LogEvent(EventName);
            // Persisted, so later calls return at once, even after a restart.
            IsFinish = true;
        }
    }

    /// <summary>
    /// After this, the next Measure stamps a new first time and the window starts over.
    /// </summary>
    public void Delete()
    {
        PlayerPrefs.DeleteKey(SaveKey + FirstTimeSaveKey);
        PlayerPrefs.DeleteKey(SaveKey + IsFinishSaveKey);
    }

    bool IsBetween(DateTime input, DateTime start, DateTime end)
    {
        return start <= input && input <= end;
    }
}
