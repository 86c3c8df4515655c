/// <summary>
/// State of a WMI management job.
/// </summary>
internal enum JobState : ushort
{
    Starting = 3,
    Running = 4,
    Completed = 7,
}
