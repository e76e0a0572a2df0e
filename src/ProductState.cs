/// <summary>
/// How a business row is shown (LoginProxy.UpdateProductState): plain, gold item, in an ad bonus,
/// both, or not worked out yet.
/// </summary>
public enum ProductState
{
    Normal,
    Gold,
    Bonus,
    GoldAndBonus,
    Invailid
}
