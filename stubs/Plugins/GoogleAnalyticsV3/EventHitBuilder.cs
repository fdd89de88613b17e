// Stands in for Google Analytics for Unity v3 EventHitBuilder: holds an event's fields.
public class EventHitBuilder
{
    internal string category, action, label;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        category = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        action = eventAction;
        return this;
    }

    public EventHitBuilder SetEventLabel(string eventLabel)
    {
        label = eventLabel;
        return this;
    }
}
