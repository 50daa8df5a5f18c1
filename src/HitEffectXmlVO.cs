/*
 * Parses hit-effect XML from the string set through Data into HitEffectInfo records keyed by their
 * No attribute, and serves them by key. GetText calls Config on first use, and Config checks
 * Configed, so the document is read only once. Data must be set before that first lookup, because
 * Config reads mData and nothing else.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class HitEffectXmlVO : BaseXmlVO
{
    public string XmlName = "HitEffect";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    private UnityEngine.TextAsset xmlHitEffect;

    private XmlDocument xmlDoc;

    private HitEffectInfo hitEffectInfo = null;
    //key:No
    private Dictionary<string, HitEffectInfo> m_Dictionary;

    /// <summary>
    /// Returns null rather than throwing for an unknown No, so callers must check the result.
    /// </summary>
    public HitEffectInfo GetText(string no)
    {
        if (!this.Configed)
        {
            this.Config();
        }

        if (m_Dictionary.ContainsKey(no) == true)
        {
            return m_Dictionary[no];
        }

        return null;
    }

    public override void Config()
    {
        if (!this.Configed)
        {
            //创建字典
            m_Dictionary = new Dictionary<string, HitEffectInfo>();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(this.mData);
            if (doc != null)
            {
                // Selects the root element named HitEffect; if the root has another name this
                // returns null and the next line throws.
                XmlNode xns = doc.SelectSingleNode("HitEffect");
                XmlNodeList nodelist = xns.ChildNodes;
                foreach (XmlNode node in nodelist)//遍历所有子节点  
                {
                    hitEffectInfo = new HitEffectInfo();
                    XmlElement xe = node as XmlElement;//将子节点类型转换为XmlElement类型  
                    // Skips child nodes that are not elements, such as comments or whitespace, so
                    // they never reach the attribute parsing.
                    if (xe == null) continue;

                    // GetAttribute returns an empty string for a missing attribute, so the string
                    // fields silently become empty, while the numeric Parse calls below throw
                    // FormatException.
                    string No = xe.GetAttribute("No");//通过属性比较取得No值节点  
                    string name = xe.GetAttribute("name");
                    string type = xe.GetAttribute("type");
                    string effect = xe.GetAttribute("effect");
                    string sound = xe.GetAttribute("sound");
					string sound1 = xe.GetAttribute("sound1");
                    int hitFps = Int32.Parse(xe.GetAttribute("hitFps"));
                    string Range = xe.GetAttribute("Range");
                    int skillSpeed = Int32.Parse(xe.GetAttribute("skillSpeed"));
                    string attackRange = xe.GetAttribute("AttackRange");
                    // Floats use the invariant culture, so a value like 1.5 parses the same on
                    // devices whose locale uses a comma as the decimal separator.
                    float scaleX = Single.Parse(xe.GetAttribute("ScaleX"), CultureInfo.InvariantCulture);
                    float scaleY = Single.Parse(xe.GetAttribute("ScaleY"), CultureInfo.InvariantCulture);
                    float scaleZ = Single.Parse(xe.GetAttribute("ScaleZ"), CultureInfo.InvariantCulture);
                    string bossEffect = xe.GetAttribute("BossEffect");
                    float countDown = Single.Parse(xe.GetAttribute("countDown"), CultureInfo.InvariantCulture);
                    float continueTime = Single.Parse(xe.GetAttribute("continueTime"), CultureInfo.InvariantCulture);
                    float rateTime = Single.Parse(xe.GetAttribute("rateTime"), CultureInfo.InvariantCulture);
                    string rgba = xe.GetAttribute("Rgba");

                    hitEffectInfo.No = No;
                    hitEffectInfo.name = name;
                    hitEffectInfo.type = type;
                    hitEffectInfo.effect = effect;
                    hitEffectInfo.sound = sound;
					hitEffectInfo.sound1 = sound1;
                    hitEffectInfo.hitFps = hitFps;
                    hitEffectInfo.Range = Range;
                    hitEffectInfo.skillSpeed = skillSpeed;
                    hitEffectInfo.AttackRange = attackRange;
                    hitEffectInfo.ScaleX = scaleX;
                    hitEffectInfo.ScaleY = scaleY;
                    hitEffectInfo.ScaleZ = scaleZ;
                    hitEffectInfo.BossEffect = bossEffect;
                    hitEffectInfo.countDown = countDown;
                    hitEffectInfo.continueTime = continueTime;
                    hitEffectInfo.rateTime = rateTime;
                    hitEffectInfo.RGBA = rgba;
                    // Uses indexer assignment, not Add, so a repeated No overwrites the earlier
                    // entry and the last one in the file wins.
                    m_Dictionary[No] = hitEffectInfo;
                }
            }
        }

        // Sits outside the guard, so it also runs on an instance that is already configured, where
        // it changes nothing.
        this.Configed = true;
    }
}
