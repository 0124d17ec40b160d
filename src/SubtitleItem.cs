/// <summary>
/// Holds one subtitle line with its start and end times.
/// </summary>
public class SubtitleItem {

    public double StartTime {get; set;}
    public double EndTime   {get; set;}

    public string text      {get; set;}
}
