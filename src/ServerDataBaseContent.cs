/// <summary>
/// Plain base of the server answers read from JSON with LitJson (JsonMapper maps their public
/// fields); it adds nothing of its own.
/// </summary>
public class ServerDataBaseContent
{
}
