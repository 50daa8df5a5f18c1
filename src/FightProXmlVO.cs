/*
 * Builds a table of FightPro records keyed by No from the child elements of the FightPro root.
 * Setting Data parses the text at once, so the XML must be valid when it is assigned. GetText only
 * falls back to Config if that parse has not yet succeeded.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class FightProXmlVO : BaseXmlVO
{

    // 文件名
    public string XmlName = "FightPro";

    // XML文件内容
    private string mData;

    public string Data
    {
        // Only the first successful assignment is parsed; once Configed is true, later values are
        // stored but never read.
        set {
            mData = value;
            Config();
        }
    }

    // 配置XML
    private Dictionary<string, FightPro> mDicText = new Dictionary<string, FightPro>();
    
    public override void Config()
    {
        if (!Configed)
        {
            mDicText = new Dictionary<string, FightPro>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            if (xmlDoc != null)
            {
                XmlNode xmlNode = xmlDoc.SelectSingleNode(XmlName);
                XmlNodeList csNodeList = xmlNode.ChildNodes;
                foreach (XmlNode xn in csNodeList)
                {
                    FightPro fightPro = new FightPro();
                    XmlElement xnl = xn as XmlElement;
                    // Comments, whitespace and other non-element children are skipped.
                    if (xnl == null) continue;
                    string no = xnl.GetAttribute("No");//ID属性值
                    // GetAttribute returns an empty string for a missing attribute, which makes
                    // the parse throw. Names are case-sensitive, so timeCoin must be spelled with
                    // a lowercase t.
                    int maxmp = int.Parse(xnl.GetAttribute("MaxMP"));
                    float attackskillmul = float.Parse(xnl.GetAttribute("AttackSkillMul"), CultureInfo.InvariantCulture);
                    float attackskilldefmul = float.Parse(xnl.GetAttribute("AttackSkillDefMul"), CultureInfo.InvariantCulture);
                    int healthmul = int.Parse(xnl.GetAttribute("HealthMul"));
                    float attackmul = float.Parse(xnl.GetAttribute("AttackMul"), CultureInfo.InvariantCulture);
                    int speedmul = int.Parse(xnl.GetAttribute("SpeedMul"));
                    int defencemul = int.Parse(xnl.GetAttribute("DefenceMul"));
                    float loopmul = float.Parse(xnl.GetAttribute("LoopMul"), CultureInfo.InvariantCulture);
                    int timecoin = int.Parse(xnl.GetAttribute("timeCoin"));
                    
                    fightPro.MaxMp = maxmp;
                    fightPro.AttackSkillMul = attackskillmul;
                    fightPro.AttackSkillDefMul = attackskilldefmul;
                    fightPro.HealthMul = healthmul;
                    fightPro.AttackMul = attackmul;
                    fightPro.SpeedMul = speedmul;
                    fightPro.DefenceMul = defencemul;
                    fightPro.LoopMul = loopmul;
                    fightPro.timeCoin = timecoin;
                    // This uses indexer assignment, so a repeated No overwrites the earlier record
                    // instead of throwing.
                    mDicText[no] = fightPro;
                }

                Configed = true;
            }
        }
    }
    /// <summary>
    /// Empties the table but leaves Configed set, so GetText then returns null for every number
    /// instead of parsing again.
    /// </summary>
    public void Clear()
    {
        mDicText.Clear();
    }
    public FightPro GetText(string no)
    {
        if (!Configed)
        {
            Config();
        }

        if (mDicText.ContainsKey(no))
        {
            return mDicText[no];
        }
        else return null;
    }
}
