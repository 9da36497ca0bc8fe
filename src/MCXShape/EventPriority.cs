namespace MCXShape
{
    /// <summary>
    /// Alarm priorities of the device description, in the range of Alarm.AlarmPriority (0..3).
    /// </summary>
    public enum EventPriority
    {
        Warning = 2,
    }
}
