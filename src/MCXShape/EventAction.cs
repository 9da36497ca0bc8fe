namespace MCXShape
{
    /// <summary>
    /// Actions of an alarm, ORed as bit flags above the priority.
    /// </summary>
    public enum EventAction
    {
        RelayWarning = 0x10,
        RelayAlarm = 0x20,
        Beep = 0x40,
    }
}
