/// <summary>
/// Holds fixed strings for two adventure locations, America and Africa: tags, display names, menu
/// icon and avatar sprite names, and the active and idle button sprite names.
/// </summary>
public class AdVentureConst
{
    public const string TAG_AMERICA = "tag_america";
    public const string TAG_AFRICA = "tag_africa";

    public const string TEXT_AMERICA = "America";
    public const string TEXT_AFRICA = "Africa";
    
    public const string SPRITE_AMERICA_LOCTION = "Scene_Menu_Icon_1";
    public const string SPRITE_AFRICA_LOCTION = "Scene_Menu_Icon_2";

    public const string SPRITE_AMERICA_AVATOR = "Scene_Menu_Avator_1";
    public const string SPRITE_AFRICA_AVATOR = "Scene_Menu_Avator_2";
    
    public const string SPRITE_BUTTON_ACTIVE = "Scene_Menu_Btn_1";
    public const string SPRITE_BUTTON_IDLE = "Scene_Menu_Btn_2";
}
