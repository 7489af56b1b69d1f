/// <summary>
/// Minimal note timing: start, end and an intersection time.
/// </summary>
public class MelodyNoteLean 
{
    public float start, end;
    public float intersectionTime;
}
