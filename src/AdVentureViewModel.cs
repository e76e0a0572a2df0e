/*
 * Holds display data for two scenes. InitData builds an instance with "tag_america" selected and
 * one SceneViewModel per tag. Each SceneViewModel derives its avatar sprite, icon sprite and
 * caption when its Tag is set, so those read-only properties stay null until Tag is assigned.
 */
using System;

public class AdVentureViewModel
{
    public class SceneViewModel
    {
        private string avator_sprite;

        private string location_sprite;

        private string location_desc;

        private string tag;

        public string AvatorSprite
        {
            get
            {
                return this.avator_sprite;
            }
        }

        public string LocationSprite
        {
            get
            {
                return this.location_sprite;
            }
        }

        public string LocationDesc
        {
            get
            {
                return this.location_desc;
            }
        }

        public string Tag
        {
            get
            {
                return this.tag;
            }
            // A null tag becomes "tag_america". Any tag other than "tag_america" gets the Africa
            // sprites and caption; for example, "tag_europe" would show "Africa".
            set
            {
                this.tag = value;
                if (this.tag == null)
                {
                    this.tag = "tag_america";
                }
                if (this.tag.Equals("tag_america"))
                {
                    this.avator_sprite = "Scene_Menu_Avator_1";
                    this.location_sprite = "Scene_Menu_Icon_1";
                    this.location_desc = "America";
                    return;
                }
                this.avator_sprite = "Scene_Menu_Avator_2";
                this.location_sprite = "Scene_Menu_Icon_2";
                this.location_desc = "Africa";
            }
        }
    }

    public string selectedSceneTag;

    public AdVentureViewModel.SceneViewModel americaScene;

    public AdVentureViewModel.SceneViewModel africaScene;

    /// <summary>
    /// The object initializers set Tag, and that setter fills in each scene's sprites and caption.
    /// </summary>
    public static AdVentureViewModel InitData()
    {
        return new AdVentureViewModel
        {
            selectedSceneTag = "tag_america",
            americaScene = new AdVentureViewModel.SceneViewModel
            {
                Tag = "tag_america"
            },
            africaScene = new AdVentureViewModel.SceneViewModel
            {
                Tag = "tag_africa"
            }
        };
    }
}
