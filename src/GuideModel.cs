/*
 * A guide of data/guide: its id (GuideID), the level it shows on and its window prefab.
 */
public class GuideModel
{
    public int ID;
    public int Level;
    public string PrefabName;
}
