/// <summary>
/// One event for the event manager: its main type picks the handlers, Para carries the data
/// (FromServerData, ChangeSysPara, CommonEventData, AudioEventData, ...).
/// </summary>
public class GameEvent
{
    public EventMainType EvtType { get; set; }

    public object Para { get; set; }

    public GameEvent()
    {
    }

    public GameEvent(EventMainType evtType, object para)
    {
        EvtType = evtType;
        Para = para;
    }
}
