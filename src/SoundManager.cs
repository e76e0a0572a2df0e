/*
 * Controls background music and button sound effects through two AudioSources found under the
 * GameManager's transform. The constructor runs Init, which reads the saved on/off settings, looks
 * up the sources, loads four clips from Resources and applies the settings to the sources'
 * GameObjects. The toggle methods change a flag and reapply it. Each play method plays its clip
 * once on the button source, and only while the button-sound flag is on.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SoundManager : Singleton<SoundManager>
{
    //背景音乐音源
    public AudioSource bgAudioSource = null;
    //菜单按钮音源,按钮sfx使用的是menuAnceSound
    public AudioSource menuAnceSound = null;

    //金币音效片段
    public AudioClip mMoneyClip = null;
    //商城界面打开和关闭的声音
    public AudioClip mShopClip = null;
    //任务界面打开的声音
    public AudioClip mAchieveClip = null;
    //按钮音效片段
    public AudioClip mButtonClip = null;

    public bool music_bg = true;//背景音乐是否打开,初始背景音乐为打开状态
    public bool button_sound = true;//按钮音效是否打开,初始按钮音效为开启状态
    
    public SoundManager()
    {
        // Init runs in the constructor, so GameManager and its children named bgmusic and
        // buttonMusic must already exist when the singleton is first created, or the lookup
        // throws.
        Init();
    }

    #region 初始化音乐
    private void Init()
    {
        music_bg = Singleton<UserDataManager>.Instance.IsOpenBackGround();
        button_sound = Singleton<UserDataManager>.Instance.IsOpenButtonSound();

        //获取游戏对象节点上的声音组件
        bgAudioSource = GameManager.Instance.transform.Find("bgmusic").GetComponent<AudioSource>();
        menuAnceSound = GameManager.Instance.transform.Find("buttonMusic").GetComponent<AudioSource>();

        mMoneyClip = (AudioClip)Resources.Load("Sound/Music/Buymusic2");
        mButtonClip = (AudioClip)Resources.Load("Sound/Music/Button");
        mShopClip = (AudioClip)Resources.Load("Sound/Music/BuyMusic");
        mAchieveClip = (AudioClip)Resources.Load("Sound/Music/Achievem");
        BgmStatus();
        ButtonStatus();
    }

    /// <summary>
    /// 获取背景音乐的状态,true为打开的状态,false为关闭的背景音乐状态
    /// </summary>
    public bool BGMusicStatus
    {
        get
        {
            return this.music_bg;
        }
    }

    /// <summary>
    /// 获取按钮音乐的状态,true为打开的状态,false为关闭的音乐状态
    /// </summary>
    public bool ButtonMusicStatus
    {
        get
        {
            return button_sound;
        }
    }
    #endregion
    #region 打开或关闭背景音乐
    /// <summary>
    /// 打开关闭背景音乐
    /// </summary>
    public void changeBgmOpen(bool isSetting = true)
    {
        if(isSetting){
            this.music_bg = !this.music_bg;
            //将背景音乐的状态 保存在本地本地
            Singleton<UserDataManager>.Instance.SaveBackGround(this.music_bg);
        }
        else{
            // With isSetting false, nothing is saved, and the flag flips only while the saved
            // setting is on. Example: with the setting saved on and music_bg true, a call makes it
            // false and the next call makes it true again; with the setting saved off, the flag is
            // left unchanged.
            if (Singleton<UserDataManager>.Instance.IsOpenBackGround()){
                music_bg = !music_bg;
            }

        }
       
        BgmStatus();
    }
    #endregion

    #region 打开关闭按钮音效
    /// <summary>
    /// 打开关闭声音
    /// </summary>
    public void changeButtonSoundOpen()
    {
        button_sound = !button_sound;
        //将按钮声音的状态保存在本地
        Singleton<UserDataManager>.Instance.SaveButtonSound(button_sound);
        ButtonStatus();
    }
    #endregion

    #region 打开开启游戏背景音乐
    public void BgmStatus()
    {
        if (music_bg)
        {
            bgAudioSource.gameObject.SetActive(true);
        }
        else {
            bgAudioSource.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 打开开启按钮音效
    public void ButtonStatus()
    {
        // Only activates the button source when sound is on and never deactivates it. Playback is
        // instead controlled by the button_sound check in each play method.
        if (button_sound)
        {
            menuAnceSound.gameObject.SetActive(true);
        }
    }
    #endregion

    #region 播放金币
    public void playMoneyClip()
    {
        if (button_sound) {
            menuAnceSound.PlayOneShot(this.mMoneyClip,1);
        }
        
    }
    #endregion

    #region 播放按钮
    public void playButtonClip()
    {
        if (button_sound)
        {
            menuAnceSound.PlayOneShot(this.mButtonClip, 1);
        }
    }
    #endregion

    #region 播放打开关闭商城ui的声音
    public void playShopClip()
    {
        if (button_sound) {
            menuAnceSound.PlayOneShot(this.mShopClip, 1);
        }
    }
    #endregion

    #region 播放任务界面声音
    public void playAchieveClip()
    {
        if (button_sound) {
            // PlayOneShot multiplies the source volume by this scale, so this clip plays at three
            // times the scale of the others, which use 1.
            menuAnceSound.PlayOneShot(this.mAchieveClip, 3);
        }
    }
    #endregion
}
