/*
 * Declares the troop config record and a loader for troop resource entries. The loader parses its
 * XML text, given through Data, on first access to the list or on the first lookup. Each Property
 * element under the TroopResConfig root becomes one entry with a number, a name, a sprite name and
 * four float colour channels. Lookups scan the parsed list by number.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// Plain record with no parsing here; BaseItemModel reads Module from it as the soldier model path.
/// </summary>
public class TroopConfigItemData
{
    public string No;        //部队编号
    public string Module;    //部队模型，通过模型实例化出部队
    public string Name;        //部队名称
    public int AttSpe;    //部队攻击特效
    public bool IsSpe;        //是否拥有定格杀
    public string Skill;    //部队技能，通过技能实例化出部队
    public string SkillName;    //技能名称
    public int attackFps;    //攻击时动画播放速度
    public int Fps1;    //动画播放速度
    public int nomalFps;    //动画播放速度
    public int walkFps;    //行走状态下动画播放速度
    public int speed = 0;    //移动速度
    public float DelayTime;    //攻击间隔
    public int SoldierType;    //士兵类型
    public int Color;        //部队颜色
    public string NextLevelNo;    //进化后的编号
    public int LevelExp;    //进化所需经验
    public int Attack;    //攻击力
    public int Rate;    //暴击几率
    public int Combo;    //是否可以连击
    public float PauseTime;    //攻击停顿时间
    public float Defmul;        //怪物防御增幅
    public int CoinCost = 0;//升级部队所需金币
    public float SuckMul;    //吸血比例
    public int CommonAtk;    //怪攻
    public int CommonAtkAdd;    //怪攻补正
    public int CommonCombo;    //怪咬人频率
    public int CommonComboAdd;    //怪咬人频率
    public string Icon;
}



public class TroopResConfigXmlVO : BaseXmlVO
{
    private string mData;
    private List<TroopResConfigItemData> m_List;

    public string XmlName = "TroopResConfig";

    /// <summary>
    /// Write-only. Setting it after the first parse has no effect, because Configed stays true.
    /// </summary>
    public string Data
    {
        set { mData = value; }
    }

    public List<TroopResConfigItemData> TroopResConfigList
    {
        get
        {
            if (!Configed)
            {
                Config();
            }

            return m_List;
        }
    }
    public override void Config()
    {
        if (!Configed)
        {
            m_List = new List<TroopResConfigItemData>();

            XmlDocument xmlDoc = new XmlDocument();
            // A null or malformed mData throws here, before Configed is set.
            xmlDoc.LoadXml(mData);
            XmlNodeList xmlNodes = xmlDoc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode xmlNode in xmlNodes)
            {
                TroopResConfigItemData item = new TroopResConfigItemData();
                // If any attribute is missing, GetNamedItem returns null and reading .Value
                // throws. The same holds for every attribute read below.
                item.No = int.Parse(xmlNode.Attributes.GetNamedItem("No").Value);
                item.Name = xmlNode.Attributes.GetNamedItem("Name").Value;
                item.SpriteName = xmlNode.Attributes.GetNamedItem("SpriteName").Value;
                // float.Parse uses the invariant culture, so '.' is the decimal separator under any
                // device culture.
                item.R = float.Parse(xmlNode.Attributes.GetNamedItem("R").Value, CultureInfo.InvariantCulture);
                item.G = float.Parse(xmlNode.Attributes.GetNamedItem("G").Value, CultureInfo.InvariantCulture);
                item.B = float.Parse(xmlNode.Attributes.GetNamedItem("B").Value, CultureInfo.InvariantCulture);
                item.A = float.Parse(xmlNode.Attributes.GetNamedItem("A").Value, CultureInfo.InvariantCulture);

                m_List.Add(item);
            }

            // Set only after every node has parsed, so a throw leaves it false and the next access
            // parses again with a fresh list.
            Configed = true;
        }
    }

    /// <summary>
    /// Linear scan: with duplicate numbers the first in document order wins, and an unknown number
    /// returns null.
    /// </summary>
    public TroopResConfigItemData GetTroopResConfigData(int no)
    {
        if (!Configed)
        {
            Config();
        }

        for (int i = 0; i < m_List.Count; i++)
        {
            if (m_List[i].No == no)
            {
                return m_List[i];
            }
        }

        return null;
    }
}

public class TroopResConfigItemData
{
    public int No;
    public string Name;
    public string SpriteName;
    public float R;
    public float G;
    public float B;
    public float A;
}
