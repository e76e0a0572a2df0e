/*
 * A field of the slots wheel (data/slots_free, data/slots_money): the diamonds it gives and its weight in the draw.
 */
public class SlotsModel
{
    public int id;
    public int diamond;
    public int weight;
}
