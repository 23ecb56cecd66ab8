// Stand-in for Google Analytics: no analytics service here; each hit is printed in order.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession()
    {
        Debug.Log("Analytics: session start");
    }

    public void DispatchHits()
    {
        Debug.Log("Analytics: dispatch");
    }

    public void LogScreen(string title)
    {
        Debug.Log("Analytics: screen " + title);
    }

    public void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("Analytics: event " + builder.hit);
    }
}

public class EventHitBuilder
{
    internal string hit = "";

    /// <summary>
    /// Parts are appended to one slash-joined string, so calling a setter twice keeps both values
    /// instead of replacing the first.
    /// </summary>
    public EventHitBuilder SetEventCategory(string category)
    {
        hit += category;
        return this;
    }

    public EventHitBuilder SetEventAction(string action)
    {
        hit += "/" + action;
        return this;
    }

    public EventHitBuilder SetEventLabel(string label)
    {
        hit += "/" + label;
        return this;
    }

    public EventHitBuilder SetEventValue(long value)
    {
        hit += "/" + value;
        return this;
    }
}
