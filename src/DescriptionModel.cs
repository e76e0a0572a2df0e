/*
 * One text of data/description: its id and its English text.
 */
public class DescriptionModel
{
    public string Tid;
    public string English;
}
