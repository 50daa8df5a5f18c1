/*
 * Reads enemy active-skill settings from XML into EnemySkillData records keyed by each element's
 * No attribute. Config walks every element child of the EnemyInitiativeSkill root, reads its
 * attributes, parses the numeric ones and stores the record. GetText parses on first use and then
 * looks records up. Data must be set before the first lookup, because parsing reads it.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
/// <summary>
/// enemy主动技能
/// </summary>
public class EnemyInitiativeXmlVO : BaseXmlVO 
{
    /// <summary>
    /// The name of the xml.
    /// </summary>
    public string XmlName = "enemyInitiativeSkill";
    
    /// <summary>
    /// The data of the xml.
    /// </summary>
    private string mData;
    
    
    public string Data
    {
        set
        {
            mData = value;
        }
    }

    TextAsset xmlHitEffect;
    XmlDocument xmlDoc;
    private EnemySkillData EnemySkill;

    /// <summary>
    /// Keys are the No attribute text. A later element with the same No replaces the earlier one,
    /// because Config assigns through the indexer.
    /// </summary>
    private Dictionary<string, EnemySkillData> m_Dictionary;

    /// <summary>
    /// Returns null for an unknown number instead of throwing. The first call may run Config, so it
    /// can throw on bad XML.
    /// </summary>
    public EnemySkillData GetText( string no )
    {
        if (!Configed)
        {
            this.Config();
        }
        if (m_Dictionary.ContainsKey(no))
        {
            return m_Dictionary[no];
        }
        return null;
    }
    
    public override void Config()
    {
        if (!Configed) 
        {
            m_Dictionary=new Dictionary<string, EnemySkillData>();  
            XmlDocument doc = new XmlDocument ();
            doc.XmlResolver = null;
            doc.LoadXml (mData);
            if (doc != null) {
                // The root element name is fixed here. If the document has no EnemyInitiativeSkill
                // root, root is null and reading ChildNodes throws.
                XmlNode root = doc.SelectSingleNode("EnemyInitiativeSkill");
                XmlNodeList nodeList = root.ChildNodes;
                foreach( XmlNode subNode in nodeList )
                {
                    // A new object is created for each element, so dictionary entries never share
                    // an instance. After the loop, the field refers to the last object created.
                    EnemySkill=new EnemySkillData();
                    // A child that is not an element, such as a comment, is skipped.
                    XmlElement xe= subNode as XmlElement;
                    if (xe == null) continue;
                    string No = xe.GetAttribute("No");
                    string Module = xe.GetAttribute("Module");
                    string Name = xe.GetAttribute("Name");
                    // Every integer attribute parsed here must be present and numeric, or
                    // int.Parse throws FormatException and the whole load stops. String attributes
                    // such as Effect or Sound may be absent without error.
                    int Attack = int.Parse( xe.GetAttribute("Attack") ); 
                    // float.Parse uses the invariant culture, so '.' is the decimal separator in these
                    // values.
                    float AttackMul = float.Parse( xe.GetAttribute("AttackMul"), CultureInfo.InvariantCulture );  
                    float AttackAdd = float.Parse( xe.GetAttribute("AttackAdd"), CultureInfo.InvariantCulture );  
                    float HpAdd = float.Parse( xe.GetAttribute("HpAdd"), CultureInfo.InvariantCulture );
                    string Effect = xe.GetAttribute("Effect");
                    string Effect1 = xe.GetAttribute("Effect1");
                    int EffectFrame1 = int.Parse(xe.GetAttribute("EffectFrame1"));
                    float Effect1Time= float.Parse(xe.GetAttribute("Effect1Time"), CultureInfo.InvariantCulture);
                    string Effect2 = xe.GetAttribute("Effect2");
                    int EffectFrame2 = int.Parse(xe.GetAttribute("EffectFrame2"));
                    string Effect3 = xe.GetAttribute("Effect3");
                    int EffectFrame3 = int.Parse(xe.GetAttribute("EffectFrame3"));
                    string Sound = xe.GetAttribute("Sound");
                    string Sound1 = xe.GetAttribute("Sound1");
                    string Sound2 = xe.GetAttribute("Sound2");
                    int HitFps = int.Parse( xe.GetAttribute("HitFps") ); 
                    string Range = xe.GetAttribute("Range");
                    int SkillSpeed = int.Parse(xe.GetAttribute("SkillSpeed"));
                    int RandomNum = int.Parse(xe.GetAttribute("RandomNum"));
                    int ContinueTime = int.Parse(xe.GetAttribute("ContinueTime"));
                    int EffectHit = int.Parse(xe.GetAttribute("EffectHit"));
                    int EffectHit1 = int.Parse(xe.GetAttribute("EffectHit1"));
                    int EffectHit2 = int.Parse(xe.GetAttribute("EffectHit2"));

                    EnemySkill.No=No;
                    EnemySkill.Module=Module;
                    EnemySkill.Name=Name;
                    EnemySkill.Attack=Attack;
                    EnemySkill.AttackMul=AttackMul;
                    EnemySkill.AttackAdd=AttackAdd;
                    EnemySkill.HpAdd=HpAdd;
                    EnemySkill.Effect=Effect;
					EnemySkill.Effect1 = Effect1;
					EnemySkill.EffectFrame1 = EffectFrame1;
					EnemySkill.Effect1Time = Effect1Time;
					EnemySkill.Effect2=Effect2;
                    EnemySkill.EffectFrame2=EffectFrame2;
                    EnemySkill.Effect3=Effect3;
                    EnemySkill.EffectFrame3=EffectFrame3;
                    EnemySkill.Sound=Sound;
                    EnemySkill.Sound1=Sound1;
                    EnemySkill.Sound2=Sound2;
                    EnemySkill.HitFps=HitFps;
                    EnemySkill.Range=Range;
                    EnemySkill.SkillSpeed=SkillSpeed;
                    EnemySkill.RandomNum=RandomNum;
                    EnemySkill.ContinueTime=ContinueTime;
                    EnemySkill.EffectHit=EffectHit;
                    EnemySkill.EffectHit1=EffectHit1;
                    EnemySkill.EffectHit2=EffectHit2;
                    // Stored under the raw No text, so "01" and "1" are separate keys.
                    m_Dictionary[No]=EnemySkill;
                }
            }
        }
        // Configed is set after the block, so later calls skip parsing. If parsing throws,
        // Configed stays false and the next lookup starts over with a fresh dictionary.
        Configed = true;
    }
}
/// <summary>
/// Plain record of one skill as read by Config. String fields hold the attribute text unchanged;
/// numeric fields hold the parsed values.
/// </summary>
public class EnemySkillData
{
    public string No;
    public string Module;
    public string Name;
    public int Attack;
    public float AttackMul;
    public float AttackAdd;
    public float HpAdd;
    public string Effect;
	public string Effect1;
	public int EffectFrame1;
    public string Effect2;
    public int EffectFrame2;
    public string Effect3;
    public int EffectFrame3;
    public string Sound;
    public string Sound1;
    public string Sound2;
    public int HitFps;
    public string Range;
    public int SkillSpeed;
    public int RandomNum;
    public int ContinueTime;
    public int EffectHit;
    public int EffectHit1;
    public int EffectHit2;
	public float Effect1Time;
}
