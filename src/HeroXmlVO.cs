/*
 * Parses hero XML into HeroItemData records keyed by No, and derives per-level stats from each
 * hero's base and growth values. HeroDict, GetHeroItemData and CalcaulatePropertiesByLevel each
 * call Config on first use, so Data must be set before any of them runs. Most attributes are
 * required and are parsed with int.Parse or float.Parse, while ShowSkillNo and ConditionPic are
 * optional. Speed, speed growth, plus count and next plus number are not read from the XML and are
 * fixed to zero or empty. Once loaded, the dictionary is kept even if Data changes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using UnityEngine;

/// <summary>
/// 英雄配置
/// </summary>
public class HeroXmlVO : BaseXmlVO
{
    /// <summary>
    /// 此vo配置文件名称
    /// </summary>
    public string XmlName = "Hero";

    /// <summary>
    /// 需要config的数据
    /// </summary>
    private string mData;

    ///<summary>
    /// 数据
    /// </summary>
    public string Data
    {
        // Only stores the text; parsing happens in Config, and text set after a successful load is
        // never parsed.
        set
        {
            this.mData = value;
        }
    }

    /// <summary>
    /// Null until Config first runs, then holds one entry for each Property.
    /// </summary>
    private Dictionary<string, HeroItemData> m_Dictionary;

    /// <summary>
    /// Calls Config on first read and returns the dictionary itself, so any changes a caller makes
    /// are seen by later lookups.
    /// </summary>
    public Dictionary<string, HeroItemData> HeroDict
    {
        get
        {
            if (!this.Configed)
            {
                this.Config();
            }

            return this.m_Dictionary;
        }
    }

    public override void Config()
    {
        if (!this.Configed)
        {
            // Rebuilt on each attempt, so a load that threw earlier leaves no partial entries
            // behind.
            this.m_Dictionary = new Dictionary<string, HeroItemData>();

            XmlDocument document = new XmlDocument();
            // Invalid XML throws here, before any entry is added.
            document.LoadXml(this.mData);

            // The path is XmlName followed by /Property, which with the default XmlName selects
            // Hero/Property.
            XmlNodeList nodelist = document.SelectNodes(this.XmlName + "/Property");
            // Properties are handled in document order, and an exception on any one of them stops
            // the loop before Configed is set.
            foreach (XmlNode node in nodelist)
            {
                // If a required attribute below is missing, GetNamedItem returns null and the
                // .Value read throws.
                string no = node.Attributes.GetNamedItem("No").Value;
                string name = node.Attributes.GetNamedItem("Name").Value;
                string iconNo = node.Attributes.GetNamedItem("IconNo").Value;
                // The Star attribute is stored as startLevel.
                int startLv = int.Parse(node.Attributes.GetNamedItem("Star").Value);
                int color = int.Parse(node.Attributes.GetNamedItem("Color").Value);
                int maxLevel = int.Parse(node.Attributes.GetNamedItem("MaxLevel").Value);
                int guide = int.Parse(node.Attributes.GetNamedItem("Guide").Value);
                // Guide and GuideAdd are a base value and its per-level growth, and
                // CalcaulatePropertiesByLevel combines them.
                int guideadd = int.Parse(node.Attributes.GetNamedItem("GuideAdd").Value);
                string skillNo = node.Attributes.GetNamedItem("SkillNo").Value;
                // These two optional attributes fall back to an empty string when they are absent.
                string showSkillNos = node.Attributes.GetNamedItem("ShowSkillNo") == null ? string.Empty : node.Attributes.GetNamedItem("ShowSkillNo").Value;
                string conditionPic = node.Attributes.GetNamedItem("ConditionPic") == null ? string.Empty : node.Attributes.GetNamedItem("ConditionPic").Value;
                int defence = int.Parse(node.Attributes.GetNamedItem("Defence").Value);
                // Attack with AttackAdd, and Health with HealthAdd, follow the same
                // base-plus-growth pattern as Guide.
                int attack = int.Parse(node.Attributes.GetNamedItem("Attack").Value);
                // Not read from the XML, so every hero gets 0 speed here and 0 speed growth below.
                int speed = 0;
                int health = int.Parse(node.Attributes.GetNamedItem("Health").Value);
                int atkAdd = int.Parse(node.Attributes.GetNamedItem("AttackAdd").Value);
                int speedAdd = 0;
                int healthAdd = int.Parse(node.Attributes.GetNamedItem("HealthAdd").Value);
                int type = int.Parse(node.Attributes.GetNamedItem("Type").Value);
                string way = node.Attributes.GetNamedItem("Way").Value;
                int cost = int.Parse(node.Attributes.GetNamedItem("Cost").Value);
                // Plus count and next plus number are fixed to 0 and empty here rather than taken
                // from the XML.
                int plusCount = 0;
                string nextPlusNo = string.Empty;
                string aka = node.Attributes.GetNamedItem("Aka").Value;
                // The SoldierNo attribute is stored as SoldierType.
                int soldierNo = int.Parse(node.Attributes.GetNamedItem("SoldierNo").Value);
                string condition = node.Attributes.GetNamedItem("Condition").Value;
                string mpSkill = node.Attributes.GetNamedItem("MpSkill").Value;
                // int.Parse uses the current culture and float.Parse the invariant culture. A bad or empty value throws
                // FormatException, stopping the whole load with Configed still false, so the next
                // call starts over with a fresh dictionary.
                float guideMul = float.Parse(node.Attributes.GetNamedItem("GuideMul").Value, CultureInfo.InvariantCulture);
                int fragmentNum = int.Parse(node.Attributes.GetNamedItem("FragmentNum").Value);
                int cooldown = int.Parse(node.Attributes.GetNamedItem("CoolDown").Value);
                string buffSkill = node.Attributes.GetNamedItem("BuffSkill").Value;
                string triggerSkillNo = node.Attributes.GetNamedItem("TriggerSkillNo").Value;
                string ringSkillNo = node.Attributes.GetNamedItem("RingSkillNo").Value;
                string lockInfo = node.Attributes.GetNamedItem("LockInfo").Value;
                // Kept as the raw attribute text without splitting.
                string equipments = node.Attributes.GetNamedItem("Equipments").Value;
                string equipmentUpdateHeroNo = node.Attributes.GetNamedItem("EquipUpgradeHeroNo").Value;
                string fragmentUpdateHeroNo = node.Attributes.GetNamedItem("FragmentUpdateHeroNo").Value;
                // Kept as text rather than parsed to a number.
                string fragmentUpdateCoinNum = node.Attributes.GetNamedItem("FragmentUpdateCostCoinNum").Value;
                string ringSkillName = node.Attributes.GetNamedItem("RingSkillName").Value;
                string desc = node.Attributes.GetNamedItem("Desc").Value;
                // The FragmentUpdatePatchNo attribute is stored as PatchNo.
                int patchNo = int.Parse(node.Attributes.GetNamedItem("FragmentUpdatePatchNo").Value);
                

                HeroItemData data = new HeroItemData();
                data.no = no;
                data.name = name;
                data.iconNo = iconNo;
                data.startLevel = startLv;
                data.color = color;
                data.MaxLevel = maxLevel;
                data.guide = guide;
                data.guideAdd = guideadd;
                data.skillNo = skillNo;
                data.showSkillNo = showSkillNos;
                data.ConditionPic = conditionPic;
                data.Defence = defence;
                data.Attack = attack;
                data.Speed = speed;
                data.Health = health;
                data.AttackAdd = atkAdd;
                data.SpeedAdd = speedAdd;
                data.HealthAdd = healthAdd;
                data.Type = type;
                data.Way = way;
                data.Cost = cost;
                data.Aka = aka;
                data.PlusCount = plusCount;
                data.NextPlusNo = nextPlusNo;
                data.SoldierType = soldierNo;
                data.condition = condition;
                data.MpSkill = mpSkill;
                data.GuideMul = guideMul;
                data.FragmentNum = fragmentNum;
                data.CoolDown = cooldown;
                data.BuffSkill = buffSkill;
                data.RingSkillNo = ringSkillNo;
                data.TriggerSkillNo = triggerSkillNo;
                data.LockInfo = lockInfo;
                data.Equipments = equipments;
                data.EquipUpgradeHeroNo = equipmentUpdateHeroNo;
                data.FragmentUpdateHeroNo = fragmentUpdateHeroNo;
                data.FragmentUpdateCostCoinNum = fragmentUpdateCoinNum;
                data.RingSkillName = ringSkillName;
                data.Desc = desc;
                data.PatchNo = patchNo;

                // A repeated No throws ArgumentException, which aborts the load with Configed
                // still false.
                this.m_Dictionary.Add(no, data);
            }

            // Set only after every Property has been parsed, so a failed load is tried again on
            // the next access.
            this.Configed = true;
        }
    }

    public HeroItemData GetHeroItemData(string no)
    {
        if (!this.Configed)
        {
            this.Config();
        }

        // Returns null for an unknown number instead of throwing.
        if (this.m_Dictionary.ContainsKey(no))
        {
            return this.m_Dictionary[no];
        }

        return null;
    }

    // 计算英雄属性
    public void CalcaulatePropertiesByLevel(string no, int lv, out int[] properties)
    {
        // Stays null when the number is unknown, so callers must check properties before indexing
        // into it.
        properties = null;
        if (!this.Configed)
        {
            this.Config();
        }

        if (this.m_Dictionary.ContainsKey(no))
        {
            HeroItemData heroItemData = this.m_Dictionary[no];
            if (heroItemData != null)
            {
                // Stats grow linearly from level 1. With Health 100, HealthAdd 10 and lv 5, health
                // is 100 + 10 * 4 = 140, and lv 1 gives the base values.
                int health = heroItemData.Health + heroItemData.HealthAdd * (lv - 1);
                int atk = heroItemData.Attack + heroItemData.AttackAdd * (lv - 1);
                int guide = heroItemData.guide + heroItemData.guideAdd * (lv - 1);
                // Fighting is the sum of health, attack and guide. For example, health 140, attack
                // 20 + 5 * 4 = 40 and guide 3 + 1 * 4 = 7 give 187.
                int fighting = health + atk + guide;
                
                // Index 0 holds health and index 1 holds the fighting total; attack and guide are
                // not returned separately.
                properties = new int[2];
                properties[0] = health;
                properties[1] = fighting;
            }
        }
    }
}

/// <summary>
/// Record for one hero, filled by HeroXmlVO.Config mostly from the attributes of the same name;
/// startLevel comes from Star, and Speed, SpeedAdd, PlusCount and NextPlusNo receive fixed
/// defaults.
/// </summary>
public class HeroItemData
{
    /// <summary>
    /// Id
    /// </summary>
    public string no;

    /// <summary>
    /// 名称
    /// </summary>
    public string name;

    /// <summary>
    /// 图标ID
    /// </summary>
    public string iconNo;

    /// <summary>
    /// 起始等级
    /// </summary>
    public int startLevel;

    /// <summary>
    /// 色值 1绿 2蓝 3紫 4橙
    /// </summary>
    public int color;

    /// <summary>
    /// 头像文本颜色
    /// </summary>
    public int labelColor;

    /// <summary>
    /// 解锁条件
    /// </summary>
    public string condition;

    /// <summary>
    /// 英雄品级
    /// </summary>
    public int Grade;

    /// <summary>
    /// 最大等级
    /// </summary>
    public int MaxLevel;

    /// <summary>
    /// 指挥点
    /// </summary>
    public int guide;

    /// <summary>
    /// 指挥点上限成长
    /// </summary>
    public int guideAdd;

    /// <summary>
    /// 技能ID
    /// </summary>
    public string skillNo;

    /// <summary>
    ///  加深技能预览
    /// </summary>
    public string showSkillNo;

   
    /// <summary>
    /// 防御
    /// </summary>
    public int Defence;

    /// <summary>
    /// 攻击
    /// </summary>
    public int Attack;

    /// <summary>
    /// 速度
    /// </summary>
    public int Speed;

    /// <summary>
    /// 初始HP
    /// </summary>
    public int Health;

    /// <summary>
    /// 攻击成长
    /// </summary>
    public int AttackAdd;

    /// <summary>
    /// 速度成长
    /// </summary>
    public int SpeedAdd;

    /// <summary>
    /// HP成长
    /// </summary>
    public int HealthAdd;

    /// <summary>
    /// 类型
    /// </summary>
    public int Type;

    /// <summary>
    /// 获取来源  实现获取的类型  Type=0; Way=0
    /// </summary>
    public string Way;

    /// <summary>
    /// 卖价
    /// </summary>
    public int Cost;

    /// <summary>
    /// 名将小传
    /// </summary>
    public string Aka;

    /// <summary>
    /// 升星次数
    /// </summary>
    public int PlusCount;

    /// <summary>
    /// 升星后的卡牌ID
    /// </summary>
    public string NextPlusNo;

    /// <summary>
    /// 兵种1 骑兵 2步兵 3弓兵 4机动
    /// </summary>
    public int SoldierType;

    /// <summary>
    /// 主动技能
    /// </summary>
    public string MpSkill;

    /// <summary>
    /// 提交条件图片
    /// </summary>
    public string ConditionPic;

    /// <summary>
    /// 指挥点加成
    /// </summary>
    public float GuideMul;

    /// <summary>
    /// 限制数量
    /// </summary>
    public int FragmentNum;

    /// <summary>
    /// 大招冷却时间 技能类型id=1031  Type=2 SubType=2
    /// </summary>
    public int CoolDown;

    /// <summary>
    /// 点击英雄 触发的技能ID
    /// </summary>
    public string BuffSkill;

    /// <summary>
    /// 自身携带的环绕技能
    /// </summary>
    public string RingSkillNo;

    /// <summary>
    /// 触发技能ID
    /// </summary>
    public string TriggerSkillNo;

    /// <summary>
    /// 锁 格式 类型$类型描述$值    以;区分不同锁 1 通关$passId$0表示打到此id的进度  2 等级$heroNo$heroLv表示此英雄等级  3 碎片$formula$count表示某个判断公式的碎片count个
    /// </summary>
    public string LockInfo;

    /// <summary>
    /// 使用的装备 多个与$分割
    /// </summary>
    public string Equipments;

    /// <summary>
    /// 升级用的英雄
    /// </summary>
    public string EquipUpgradeHeroNo;

    /// <summary>
    /// 升级碎片所需英雄no
    /// </summary>
    public string FragmentUpdateHeroNo;

    /// <summary>
    /// 升级碎片英雄需要消耗的钱 满英雄则走物品中的碎片升级需要对应的钱币
    /// </summary>
    public string FragmentUpdateCostCoinNum;

    /// <summary>
    /// 光环技能的名字
    /// </summary>
    public string RingSkillName;

    /// <summary>
    /// 描述
    /// </summary>
    public string Desc;

    /// <summary>
    /// 碎片升级材料no
    /// </summary>
    public int PatchNo;
}
