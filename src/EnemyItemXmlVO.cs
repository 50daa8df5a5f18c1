/*
 * Loads enemy definitions from XML into EnemyInfo records keyed by each element's No attribute. It
 * answers single lookups and also checks whether a list of enemy numbers contains a boss. Unlike
 * the other tables here, assigning Data parses immediately, so later GetText and HasBoss calls
 * normally find Configed set and only read the dictionary. Config reads every element child of the
 * EnemyItem root, parses float attributes with the invariant culture, and maps IsBoss to a bool.
 */
using System.Xml;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 怪物信息
/// </summary>
public class EnemyItemXmlVO : BaseXmlVO
{
    /// <summary>
    /// The name of the xml.
    /// </summary>
    public string XmlName = "EnemyItem";
    
    /// <summary>
    /// The data of the xml.
    /// </summary>
    private string mData;
    
    
    /// <summary>
    /// Replaced with a new dictionary when parsing starts. Entries are keyed by No text, and a
    /// repeated No replaces the earlier entry.
    /// </summary>
    private Dictionary<string, EnemyInfo> mDicText = new Dictionary<string, EnemyInfo>();
    
    public string Data
    {
        set
        {
            mData = value;
            // Parsing happens here, so the XML must be complete when it is assigned. Once Configed
            // is set, a later assignment stores the text, but Config returns without reparsing.
            this.Config();
        }
    }
    
    public override void Config()
    {
        if (!Configed) 
        {
            mDicText=new Dictionary<string, EnemyInfo>();
            XmlDocument doc = new XmlDocument ();
            doc.XmlResolver = null;
            doc.LoadXml (mData);
            if (doc != null) {
                XmlNode root = doc.SelectSingleNode("EnemyItem");
                XmlNodeList nodeList = root.ChildNodes;
                foreach( XmlNode subNode in nodeList )
                {
                    EnemyInfo info=new EnemyInfo();
                    XmlElement xe= subNode as XmlElement;
                    // Non-element children such as comments are skipped, so only element nodes
                    // become entries.
                    if (xe == null) continue;
                    string No  = xe.GetAttribute("No");
                    string Name= xe.GetAttribute("Name");
                    string type=xe.GetAttribute("type");
                    string Module=xe.GetAttribute("Module");
                    string level  = xe.GetAttribute("level");
                    string skill  = xe.GetAttribute("skill");
                    string skillname  = xe.GetAttribute("skillname");
                    // These numeric attributes are required. An absent or non-numeric value makes
                    // int.Parse or float.Parse throw and aborts the whole load.
                    int hp = int.Parse( xe.GetAttribute("hp") ); 
                    float time = float.Parse( xe.GetAttribute("time"), CultureInfo.InvariantCulture );   
                    int attack = int.Parse( xe.GetAttribute("attack") );   
                    int combo = int.Parse( xe.GetAttribute("combo") );   
                    int defence = int.Parse( xe.GetAttribute("defence") );   
                    float defmul = float.Parse( xe.GetAttribute("defmul"), CultureInfo.InvariantCulture );   
                    float distancetime = float.Parse( xe.GetAttribute("distancetime"), CultureInfo.InvariantCulture );   
                    float random = float.Parse( xe.GetAttribute("random"), CultureInfo.InvariantCulture );   
                    int attackFps = int.Parse( xe.GetAttribute("attackFps") ); 
                    int Fps1 = int.Parse( xe.GetAttribute("Fps1") ); 
                    int nomalFps = int.Parse( xe.GetAttribute("nomalFps") ); 
                    int walkFps = int.Parse( xe.GetAttribute("walkFps") ); 
                    int speed = int.Parse( xe.GetAttribute("speed") ); 
                    int walkSpeed = int.Parse( xe.GetAttribute("walkSpeed") ); 
		
                    //主动技能
                    string InitiativeSkill =xe.GetAttribute("InitiativeSkill");
                    string InitiativeType =xe.GetAttribute("InitiativeType");
                    // The nine InitiativeCondition_n attributes are kept as raw text, one field
                    // each. They are not parsed, so any content is accepted at load time.
                    string InitiativeCondition1 =xe.GetAttribute("InitiativeCondition_1");
                    string InitiativeCondition2 =xe.GetAttribute("InitiativeCondition_2");
                    string InitiativeCondition3 =xe.GetAttribute("InitiativeCondition_3");
                    string InitiativeCondition4 =xe.GetAttribute("InitiativeCondition_4");
                    string InitiativeCondition5 =xe.GetAttribute("InitiativeCondition_5");
                    string InitiativeCondition6 =xe.GetAttribute("InitiativeCondition_6");
                    string InitiativeCondition7 =xe.GetAttribute("InitiativeCondition_7");
                    string InitiativeCondition8 =xe.GetAttribute("InitiativeCondition_8");
                    string InitiativeCondition9 =xe.GetAttribute("InitiativeCondition_9");

                    string strDragonBossId = xe.GetAttribute ("DragonBossID");
                    int dragonBossId=-1;
                    // TryParse writes 0 to its out argument when parsing fails, so the -1 set
                    // above never survives. A missing or non-numeric DragonBossID gives 0, while
                    // "12" gives 12.
                    int.TryParse(strDragonBossId,out dragonBossId);
                    string DragonBossPos=xe.GetAttribute ("DragonBossPos");
                    // BountyValue and Probability stay strings, so no numeric check happens for
                    // them at load time.
                    string BountyValue = xe.GetAttribute("BountyValue");

                    string Probability = xe.GetAttribute ("Probability");
                    // Scale and offset values are read with the invariant culture, so '.' is the
                    // decimal separator.
                    float scaleX = float.Parse( xe.GetAttribute("ScaleX"), CultureInfo.InvariantCulture);
                    float scaleY =float.Parse( xe.GetAttribute ("ScaleY"), CultureInfo.InvariantCulture);
                    float scaleZ =float.Parse( xe.GetAttribute ("ScaleZ"), CultureInfo.InvariantCulture);
                    float offsetY = float.Parse( xe.GetAttribute ("OffsetY"), CultureInfo.InvariantCulture);
                    // AttackRange is parsed as an integer, so a value such as "1.5" throws here,
                    // while the scale and offset floats above accept it.
                    int attackRange = int.Parse( xe.GetAttribute ("AttackRange"));
                    string rgba = xe.GetAttribute ("Rgba");
                    string icon =xe.GetAttribute ("IconNo");
                    string Des = xe.GetAttribute ("Des");
                    string SkillDes =xe.GetAttribute ("SkillDes");

                    int isBoss = int.Parse( xe.GetAttribute("IsBoss"));
                    info.No=No;
                    info.Name=Name;
                    info.type=type;
                    info.Module=Module;
                    info.level=level;
                    info.skill=skill;
                    info.skillname=skillname;
                    info.hp=hp;
                    info.time=time;
                    info.attack=attack;
                    info.combo=combo;
                    info.defence=defence;
                    info.defmul=defmul;
                    info.distancetime=distancetime;
                    info.random=random;
                    info.attackFps=attackFps;
                    info.Fps1=Fps1;
                    info.nomalFps=nomalFps;
                    info.walkFps=walkFps;
                    info.speed=speed;
                    info.walkSpeed=walkSpeed;

                    info.InitiativeSkill=InitiativeSkill;
                    info.InitiativeType=InitiativeType;
                    info.InitiativeCondition_1=InitiativeCondition1;
                    info.InitiativeCondition_2=InitiativeCondition2;
                    info.InitiativeCondition_3=InitiativeCondition3;
                    info.InitiativeCondition_4=InitiativeCondition4;
                    info.InitiativeCondition_5=InitiativeCondition5;
                    info.InitiativeCondition_6=InitiativeCondition6;
                    info.InitiativeCondition_7=InitiativeCondition7;
                    info.InitiativeCondition_8=InitiativeCondition8;
                    info.InitiativeCondition_9=InitiativeCondition9;

                    info.dragonBossId=dragonBossId;
                    info.dragonBossPos=DragonBossPos;
                    info.BountyValue=BountyValue;
                    info.Probability=Probability;
                    info.ScaleX=scaleX;
                    info.ScaleY=scaleY;
                    info.ScaleZ=scaleZ;
                    info.OffsetY=offsetY;
                    info.RGBA=rgba;
                    info.Icon=icon;
                    info.Desc=Des;
                    info.SkillDesc=SkillDes;
                    // Only the value 1 marks a boss. 0, 2 or any other integer gives false.
                    info.isBoss=isBoss==1?true:false;
                    mDicText[No]=info;
                }
            }
        }
        Configed = true;
    }
    
    /// <summary>
    /// Returns null for an unknown number instead of throwing.
    /// </summary>
    public EnemyInfo GetText( string no )
    {
        if (!Configed)
        {
            this.Config();
        }
        if (mDicText.ContainsKey(no))
        {
            return mDicText[no]; ;
        }
        return null;
    }

    /// <summary>
    /// Returns true at the first number in noList that is both known and marked as a boss. Unknown
    /// numbers are ignored, and an empty list gives false. For example, with ["1001", "1002"] where
    /// only 1002 is a boss, it returns true after checking 1002.
    /// </summary>
    public bool HasBoss(List<string> noList)
    {
        if (!Configed)
        {
            this.Config();
        }
        for (int i = 0; i < noList.Count; i++)
        {
            string no = noList[i];
            if (mDicText.ContainsKey(no))
            {
                if (mDicText[no].isBoss)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
