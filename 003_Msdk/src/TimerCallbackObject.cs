/// <summary>
/// Timer callbacks, each given the timer id: one for each repeat and one when the timer ends.
/// </summary>
public delegate void OnRepeatTimerEvent(int timerID);

public delegate void OnTimerEnd(int timerID);
