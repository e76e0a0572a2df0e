/// <summary>
/// Declares a class with no fields or methods, so it holds no data.
/// </summary>
public class AdVentureDataModel
{
}
