/*
 * Reads skill definitions from Property elements under a FiveEvenSkill root into FiveEvenSkillData
 * records keyed by No. Data only stores the XML text. The first GetHeroSkill or Config call parses
 * every element, converts each attribute to its field's type, then sets Configed so later lookups
 * reuse the table. Every attribute read must be present and well formed; otherwise the parse stops
 * with an exception and Configed stays false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class FiveEvenSkillXmlVO : BaseXmlVO
{

    // 文件名
    public string XmlName = "FiveEvenSkill";

    // XML文件内容
    private string mData;

    public string Data
    {
        // Setting Data after the table exists has no effect, because Config only runs its body
        // while Configed is false.
        set { mData = value; }
    }

    // 配置XML
    private Dictionary<string, FiveEvenSkillData> mDicFiveEvenSkill;

    /// <summary>
    /// Each call made before a successful parse starts from a new empty dictionary, so entries left
    /// by a failed parse are dropped on the next try.
    /// </summary>
    public override void Config()
    {
        if (!Configed)
        {
            mDicFiveEvenSkill = new Dictionary<string, FiveEvenSkillData>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            // The root path is written out here rather than built from XmlName, so changing
            // XmlName does not change what is read.
            XmlNodeList mXmlNodeList = xmlDoc.SelectNodes("FiveEvenSkill/Property");
            foreach (XmlNode xmlNode in mXmlNodeList)
            {
                // A new record is made for each element, so entries share no state.
                FiveEvenSkillData FiveEvenSkill = new FiveEvenSkillData();
                // No is kept as text and is the dictionary key, so "01" and "1" are different
                // skills.
                FiveEvenSkill.No = xmlNode.Attributes.GetNamedItem("No").Value;
                // Convert.ToInt32 reads whole numbers only: "2" gives 2, while "2.0" or an empty
                // value throws FormatException, and a value past the int range throws
                // OverflowException.
                FiveEvenSkill.Type = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Type").Value);
                FiveEvenSkill.Name = xmlNode.Attributes.GetNamedItem("Name").Value;
                // Path, sound, frame name and Range attributes are copied as text without checks.
                FiveEvenSkill.Path1 = xmlNode.Attributes.GetNamedItem("Path1").Value;
                // Convert.ToSingle reads with the invariant culture, so '.' is always the
                // decimal separator.
                FiveEvenSkill.Path1ModelTime = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("Path1ModelTime").Value, CultureInfo.InvariantCulture);
                // A fractional value in these frame attributes throws, unlike the float attributes
                // such as TimeFps2.
                FiveEvenSkill.AttackFps = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("AttackFps").Value);
                FiveEvenSkill.FreeSkillFps = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("FreeSkillFps").Value);
                FiveEvenSkill.WalkFps = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("WalkFps").Value);
                FiveEvenSkill.Path1True = xmlNode.Attributes.GetNamedItem("Path1True").Value;
                FiveEvenSkill.Path2 = xmlNode.Attributes.GetNamedItem("Path2").Value;
                FiveEvenSkill.Path2True = xmlNode.Attributes.GetNamedItem("Path2True").Value;
                FiveEvenSkill.Fps2 = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Fps2").Value);
                FiveEvenSkill.TimeFps2 = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("TimeFps2").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.Path3 = xmlNode.Attributes.GetNamedItem("Path3").Value;
                FiveEvenSkill.Path3True = xmlNode.Attributes.GetNamedItem("Path3True").Value;
                FiveEvenSkill.Fps3 = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Fps3").Value);
                FiveEvenSkill.TimeFps3 = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("TimeFps3").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.Path4 = xmlNode.Attributes.GetNamedItem("Path4").Value;
                FiveEvenSkill.Path4True = xmlNode.Attributes.GetNamedItem("Path4True").Value;
                FiveEvenSkill.Fps4 = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Fps4").Value);
                FiveEvenSkill.TimeFps4 = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("TimeFps4").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.Sound2 = xmlNode.Attributes.GetNamedItem("Sound2").Value;
                FiveEvenSkill.Sound4 = xmlNode.Attributes.GetNamedItem("Sound4").Value;
                FiveEvenSkill.RanNum = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("RanNum").Value);
                // Range is kept as raw text; it is not split or parsed here.
                FiveEvenSkill.Range = xmlNode.Attributes.GetNamedItem("Range").Value;
                FiveEvenSkill.IsValidBoss = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("IsValidBoss").Value);
                FiveEvenSkill.StartHurtHp = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("StartHurtHp").Value);
                FiveEvenSkill.ContinueTime = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("ContinueTime").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.TimeHurtHp = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("TimeHurtHp").Value);
                FiveEvenSkill.StartAddHp = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("StartAddHp").Value);
                // StopTime is an int while ContinueTime above is a float, so "1.5" is accepted for
                // ContinueTime but throws here.
                FiveEvenSkill.StopTime = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("StopTime").Value);
                FiveEvenSkill.DelDefense = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("DelDefense").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.HurtHpMul = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("HurtHpMul").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.TimeHurtHpMul = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("TimeHurtHpMul").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.AddHpMul = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("AddHpMul").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.DefMul = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("DefMul").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.LittleHurt = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("LittleHurt").Value, CultureInfo.InvariantCulture);
                // Attribute names are case-sensitive: speed and spaceTime start in lowercase, and
                // an element that spells it Speed fails on the missing attribute.
                FiveEvenSkill.speed = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("speed").Value);
                FiveEvenSkill.HpFps = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("HpFps").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.spaceTime = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("spaceTime").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.Path2X = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Path2X").Value);
                FiveEvenSkill.Path2Y = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Path2Y").Value);
                FiveEvenSkill.Path3X = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Path3X").Value);
                FiveEvenSkill.Path3Y = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Path3Y").Value);
                FiveEvenSkill.Path4X = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Path4X").Value);
                FiveEvenSkill.Path4Y = Convert.ToInt32(xmlNode.Attributes.GetNamedItem("Path4Y").Value);
                FiveEvenSkill.FrameName2 = xmlNode.Attributes.GetNamedItem("FrameName2").Value;
                FiveEvenSkill.FrameName3 = xmlNode.Attributes.GetNamedItem("FrameName3").Value;
                FiveEvenSkill.FrameName4 = xmlNode.Attributes.GetNamedItem("FrameName4").Value;
                FiveEvenSkill.SuckMul = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("SuckMul").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.Path2Scale = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("Path2Scale").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.Path3Scale = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("Path3Scale").Value, CultureInfo.InvariantCulture);
                FiveEvenSkill.Path4Scale = Convert.ToSingle(xmlNode.Attributes.GetNamedItem("Path4Scale").Value, CultureInfo.InvariantCulture);

                
                // A repeated No throws on Add and stops the parse; Configed stays false, so every
                // later lookup tries again and fails the same way.
                mDicFiveEvenSkill.Add(FiveEvenSkill.No, FiveEvenSkill);
            }

            Configed = true;
        }
    }

    /// <summary>
    /// Returns null rather than throwing when no element has the given No.
    /// </summary>
    public FiveEvenSkillData GetHeroSkill(string no)
    {
        if (!Configed)
        {
            Config();
        }

        if (mDicFiveEvenSkill.ContainsKey(no))
            return mDicFiveEvenSkill[no];
        return null;
    }

}
/// <summary>
/// One skill row; each field that Config sets is read from the attribute of the same name.
/// </summary>
public class FiveEvenSkillData
{
    /// <summary>
    /// Same text as the dictionary key.
    /// </summary>
    public string No;

    /// <summary>
    /// (主动_被动1_被动2)
    /// </summary>
    public int Type;

    /// <summary>
    /// 技能名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 技能图标
    /// </summary>
    public string Icon;

    /// <summary>
    /// 怒气特效路径
    /// </summary>
    public string Path1;
    /// <summary>
    /// 单体特效路径
    /// </summary>
    public string Path2;

    /// <summary>
    /// 群体特效路径
    /// </summary>
    public string Path3;

    /// <summary>
    /// 暗影霸王拳特效路径
    /// </summary>
    public string Path4;

    /// <summary>
    /// 跳跃特效路径
    /// </summary>
    public string BuffPath;

    /// <summary>
    /// 单体特效声音路径
    /// </summary>
    public string Sound2;

    /// <summary>
    /// 暗影霸王拳特效声音路径
    /// </summary>
    public string Sound4;

    /// <summary>
    /// 技能描述
    /// </summary>
    public string Description;

    /// <summary>
    /// 是否有粒子效果
    /// </summary>
    public int IsParticle4;

    /// <summary>
    /// 随机数
    /// </summary>
    public int RanNum;

    /// <summary>
    /// 1：如果是BOSS可以触发
    /// </summary>
    public int IsValidBoss;

    /// <summary>
    /// 作用范围
    /// </summary>
    public string Range;

    /// <summary>
    /// 开始对敌方扣血HP
    /// </summary>
    public int StartHurtHp;

    /// <summary>
    /// 时间内持续时间
    /// </summary>
    public float ContinueTime;

    /// <summary>
    /// 时间内对敌方数值的HP
    /// </summary>
    public int TimeHurtHp;

    /// <summary>
    /// 开始对玩家加血HP
    /// </summary>
    public int StartAddHp;

    /// <summary>
    /// 停止时间
    /// </summary>
    public int StopTime;

    /// <summary>
    /// 敌方减少的防御
    /// </summary>
    public float DelDefense;

    /// <summary>
    /// 开始对敌人的伤害倍数
    /// </summary>
    public float HurtHpMul;

    /// <summary>
    /// 持续时间内的伤害倍数
    /// </summary>
    public float TimeHurtHpMul;

    /// <summary>
    /// 对玩家加血的倍数
    /// </summary>
    public float AddHpMul;

    /// <summary>
    /// 敌人防御需要乘上的倍数
    /// </summary>
    public float DefMul;

    /// <summary>
    /// 如果敌人的HP小于此数值就会直接确认杀死
    /// </summary>
    public float LittleHurt;

    /// <summary>
    /// 怒气特效的速度
    /// </summary>
    public int speed;
    /// <summary>
    /// Whole-number frame values read from the attributes of the same names.
    /// </summary>
    public int AttackFps;
    public int FreeSkillFps;
    public int WalkFps;

    /// <summary>
    /// 每秒扣血的时间间隔
    /// </summary>
    public float spaceTime;

    /// <summary>
    /// Whole-number X and Y pairs for paths 2 to 4, read as ints, so "12.5" would fail the parse.
    /// </summary>
    public int Path2X;
    public int Path2Y;
    public int Path3X;
    public int Path3Y;
    public int Path4X;
    public int Path4Y;


    /// <summary>
    /// For paths 2, 3 and 4, each Fps value is an int and its TimeFps partner is a float.
    /// </summary>
    public int Fps2;
    public float TimeFps2;

    public int Fps3;
    public float TimeFps3;

    public int Fps4;
    public float TimeFps4;

    /// <summary>
    /// Parsed as a float with the invariant culture, so "0.5" is read as one half.
    /// </summary>
    public float HpFps;

    public float Path1ModelTime;

    /// <summary>
    /// Text copied from the PathNTrue attributes, alongside the plain PathN values.
    /// </summary>
    public string Path1True;
    public string Path2True;
    public string Path3True;
    public string Path4True;
    public int _attack;

    /// <summary>
    /// Text from FrameName2 to FrameName4, one for each of paths 2 to 4.
    /// </summary>
    public string FrameName2;
    public string FrameName3;
    public string FrameName4;

    public float SuckMul;

    /// <summary>
    /// Floats for paths 2 to 4, read with '.' as the decimal separator, so "1.5" gives 1.5.
    /// </summary>
    public float Path2Scale;
    public float Path3Scale;
    public float Path4Scale;
    public int soundID; 
    
}
