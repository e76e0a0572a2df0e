/*
 * Maps the game configuration reply: a version, an array of SkillData2 entries and several integer
 * settings. The field initializers supply the values whenever the JSON leaves a field out.
 */
using LitJson;

public class SkillData2 : Serialize
{
    public int type;
    public int ContentID;
    public double ModiHit;
    public double ModiDefence;
    public double ModiSpeed;
    public double ModiDistance;
    public double ModiArrowSpeed;
    public double ModiHitInter;
    public double ModiHP;

    public double rate;

    public int maxLevel;
    public double value1;
    public double value2;
    public double value3;
    public double value4;
    public double repel;
    public double arrowScale;
    public string icon;
    public int level;
    public string path;

    public SkillData2() {
        level = 1;
        value1 = 0;
        value2 = 0;
        value3 = 0;
        value4 = 0;

        // Modifier fields start at 1 and ModiHP at 0, so a skill whose JSON omits them keeps these
        // values.
        ModiArrowSpeed = 1;
        ModiDefence = 1;
        ModiDistance =1;
        ModiHit = 1;
        ModiHitInter= 1;
        ModiHP = 0;
        ModiSpeed = 1;

        rate = 1;

        maxLevel = 0;

        repel = 1;
        arrowScale = 1;

        path = string.Empty;

        ContentID = 0;
    }
}

public class GameConfigRecvData 
{
    public int version;
    public SkillData2[] skillDatas;
    public int insertScreenValidTime;
    public int insertScreenInterval;
    public int homeMode = 1;
    public int reliveLevel = 2;
    public int reliveTimesInOneRound = 1;
    public int reliveByAdVideoIndex = 1;
    /// <summary>
    /// Held as a single comma-separated string, default 5,10; nothing here parses it.
    /// </summary>
    public string relivePrice = "5,10";
    public int reviveTimeout = 120;
}
