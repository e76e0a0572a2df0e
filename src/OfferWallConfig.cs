/// <summary>
/// The offer wall switch from the remote config, saved as JSON: enabled, and the device makers it
/// concerns.
/// </summary>
public class OfferWallConfig
{
    public bool enable;
    public string[] device_name;
}
