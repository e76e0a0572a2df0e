/// <summary>
/// Plain base of the data objects written to and read from JSON with LitJson (JsonMapper maps their
/// public fields); it adds nothing of its own.
/// </summary>
public class Serialize
{
}
