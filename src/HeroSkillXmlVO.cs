using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using UnityEngine;

/// <summary>
/// 英雄技能
/// </summary>
public class HeroSkillXmlVO : BaseXmlVO
{
    /// <summary>
    /// 此vo配置文件名称
    /// </summary>
    public string XmlName = "HeroSkill";

    /// <summary>
    /// 需要config的数据
    /// </summary>
    private string mData;

    /// <summary>
    /// 技能
    /// </summary> 
    private Dictionary<string, HeroSkillData> mDicHeroSkill;

    /// <summary>
    /// 数据
    /// </summary>
    public string Data
    {
        set
        {
            this.mData = value;
        }
    }

    /// <summary>
    /// 读取
    /// </summary>
    public override void Config()
    {
        // Configed is set only after the last row, so a partial load is never marked as done.
        if (!this.Configed)
        {
            this.mDicHeroSkill = new Dictionary<string, HeroSkillData>();

            XmlDocument document = new XmlDocument();
            document.LoadXml(this.mData);

            // The path is written out here, so changing XmlName does not change which nodes are
            // read.
            XmlNodeList nodelist = document.SelectNodes("HeroSkill/Property");
            foreach (XmlNode node in nodelist)
            {
                // Every attribute is required except Sound3 and TargetBuffInfo, which default to
                // string.Empty. A row missing any other attribute throws NullReferenceException
                // partway through the load.
                HeroSkillData data = new HeroSkillData();
                data.No = node.Attributes.GetNamedItem("No").Value;
                data.Module = node.Attributes.GetNamedItem("Module").Value;
                // Convert.ToSingle parses with the invariant culture ('.' as decimal separator). An empty
                // attribute value throws FormatException, so zero has to be written as 0.
                data.Type = System.Convert.ToInt32(node.Attributes.GetNamedItem("Type").Value);
                data.SubType = System.Convert.ToInt32(node.Attributes.GetNamedItem("SubType").Value);
                data.Name = node.Attributes.GetNamedItem("Name").Value;
                data.Icon = node.Attributes.GetNamedItem("Icon").Value;
                data.Path1 = node.Attributes.GetNamedItem("Path1").Value;
                data.Path2 = node.Attributes.GetNamedItem("Path2").Value;
                data.Path3 = node.Attributes.GetNamedItem("Path3").Value;
                data.BuffPath = node.Attributes.GetNamedItem("BuffPath").Value;
                data.Sound1 = node.Attributes.GetNamedItem("Sound1").Value;
                data.Sound2 = node.Attributes.GetNamedItem("Sound2").Value;
                data.Sound3 = node.Attributes.GetNamedItem("Sound3") == null ? string.Empty: node.Attributes.GetNamedItem("Sound3").Value;
                data.Description = node.Attributes.GetNamedItem("Description").Value;
                // The flag columns, IsActive, IsParticle1, IsParticle2, IsShake and
                // IsSelectTarget, are stored as whatever integer is written, with no range check.
                data.IsActive = System.Convert.ToInt32(node.Attributes.GetNamedItem("IsActive").Value);
                data.IsParticle1 = System.Convert.ToInt32(node.Attributes.GetNamedItem("IsParticle1").Value);
                data.IsParticle2 = System.Convert.ToInt32(node.Attributes.GetNamedItem("IsParticle2").Value);
                data.RanNum = System.Convert.ToInt32(node.Attributes.GetNamedItem("RanNum").Value);
                // Range, Rgba and TargetBuffInfo are kept as raw strings; no splitting or parsing
                // happens here.
                data.Range = node.Attributes.GetNamedItem("Range").Value;
                data.StartHurtHp = System.Convert.ToInt32(node.Attributes.GetNamedItem("StartHurtHp").Value);
                data.ContinueTime = System.Convert.ToInt32(node.Attributes.GetNamedItem("ContinueTime").Value);
                data.TimeHurtHp = System.Convert.ToInt32(node.Attributes.GetNamedItem("TimeHurtHp").Value);
                data.StartAddHp = System.Convert.ToInt32(node.Attributes.GetNamedItem("StartAddHp").Value);
                data.TimeAddHp = System.Convert.ToInt32(node.Attributes.GetNamedItem("TimeAddHp").Value);
                data.StopTime = System.Convert.ToInt32(node.Attributes.GetNamedItem("StopTime").Value);
                data.AddSoldierAttack = System.Convert.ToSingle(node.Attributes.GetNamedItem("AddSoldierAttack").Value, CultureInfo.InvariantCulture);
                data.DelEnemyAttack = System.Convert.ToSingle(node.Attributes.GetNamedItem("DelEnemyAttack").Value, CultureInfo.InvariantCulture);
                data.BingoHp = System.Convert.ToSingle(node.Attributes.GetNamedItem("BingoHp").Value, CultureInfo.InvariantCulture);
                data.DisperseNum = System.Convert.ToInt32(node.Attributes.GetNamedItem("DisperseNum").Value);
                data.LittleHurt = System.Convert.ToSingle(node.Attributes.GetNamedItem("LittleHurt").Value, CultureInfo.InvariantCulture);
                data.HurtHpMul = System.Convert.ToSingle(node.Attributes.GetNamedItem("HurtHpMul").Value, CultureInfo.InvariantCulture);
                data.TimeHurtHpMul = System.Convert.ToSingle(node.Attributes.GetNamedItem("TimeHurtHpMul").Value, CultureInfo.InvariantCulture);
                data.AddHpMul = System.Convert.ToSingle(node.Attributes.GetNamedItem("AddHpMul").Value, CultureInfo.InvariantCulture);
                data.TimeAddHpMul = System.Convert.ToSingle(node.Attributes.GetNamedItem("TimeAddHpMul").Value, CultureInfo.InvariantCulture);

                data.OffSetX = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSetX").Value);
                data.OffSetY = System.Convert.ToInt32(node.Attributes.GetNamedItem("OffSetY").Value);

                data.BloodDelay = System.Convert.ToSingle(node.Attributes.GetNamedItem("BloodDelay").Value, CultureInfo.InvariantCulture);
                data.IsShake = System.Convert.ToInt32(node.Attributes.GetNamedItem("IsShake").Value);
                data.ValueType = System.Convert.ToInt32(node.Attributes.GetNamedItem("ValueType").Value);
                data.IsSelectTarget = System.Convert.ToInt32(node.Attributes.GetNamedItem("IsSelectTarget").Value);
                data.Scale = System.Convert.ToSingle(node.Attributes.GetNamedItem("Scale").Value, CultureInfo.InvariantCulture);

                data.ClearSkillAttackMul = System.Convert.ToSingle(node.Attributes.GetNamedItem("ClearSkillAttackMul").Value, CultureInfo.InvariantCulture);
                data.Rgba = node.Attributes.GetNamedItem("Rgba").Value;

                data.TargetBuffInfo = node.Attributes.GetNamedItem("TargetBuffInfo") == null ? string.Empty : node.Attributes.GetNamedItem("TargetBuffInfo").Value;

                // A repeated No throws ArgumentException. Configed then stays false, so the next
                // call rebuilds from an empty dictionary and parses every row again.
                this.mDicHeroSkill.Add(data.No, data);
            }

            this.Configed = true;
        }
    }

    /// <summary>
    /// Returns null for an unknown id without logging, so callers must check the result.
    /// </summary>
    public HeroSkillData GetHeroSkill(string no)
    {
        if (!Configed)
        {
            this.Config();
        }
        if (mDicHeroSkill.ContainsKey(no))
        {
            return mDicHeroSkill[no];
        }
        return null;
    }

}

/// <summary>
/// Config fills every field from the attribute of the same name, except BubblePoint and
/// EnmeyGridInfo, which it leaves at their defaults. Rgba always ends up with the file's value,
/// because it is a required attribute.
/// </summary>
public class HeroSkillData
{
    /// <summary>
    /// 编号
    /// </summary>
    public string No;

    /// <summary>
    /// 用于哪个代码模块
    /// </summary>
    public string Module;

    /// <summary>
    /// 运行类 代码执行的
    /// </summary>
    public int Type;

    /// <summary>
    /// 具体使用的子运行类  
    /// </summary>
    public int SubType;

    /// <summary>
    /// 技能名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 技能图标
    /// </summary>
    public string Icon;

    /// <summary>
    /// 路径 飞行到目的地
    /// </summary>
    public string Path1;

    /// <summary>
    /// 路径 子弹打中
    /// </summary>
    public string Path2;

    /// <summary>
    /// 路径 大招
    /// </summary>
    public string Path3;

    /// <summary>
    /// 飘字
    /// </summary>
    public string BuffPath;

    /// <summary>
    /// 声音1
    /// </summary>
    public string Sound1;

    /// <summary>
    /// 声音2
    /// </summary>
    public string Sound2;

    /// <summary>
    /// 声音3
    /// </summary>
    public string Sound3;

    /// <summary>
    /// 技能描述
    /// </summary>
    public string Description;

    /// <summary>
    /// 是否是大招
    /// </summary>
    public int IsActive;

    /// <summary>
    /// part1粒子
    /// </summary>
    public int IsParticle1;

    /// <summary>
    /// part2粒子
    /// </summary>
    public int IsParticle2;

    /// <summary>
    /// 随机数量
    /// </summary>
    public int RanNum;

    /// <summary>
    /// 影响的范围
    /// </summary>
    public string Range;

    /// <summary>
    /// 初始伤害Hp 技能
    /// </summary>
    public int StartHurtHp;

    /// <summary>
    /// HP伤害显示延续时间 技能
    /// </summary>
    public int ContinueTime;

    /// <summary>
    /// 持续伤害显示次数 技能
    /// </summary>
    public int TimeHurtHp;

    /// <summary>
    /// 初始回复Hp 技能
    /// </summary>
    public int StartAddHp;

    /// <summary>
    /// 恢复HP次数  技能
    /// </summary>
    public int TimeAddHp;

    /// <summary>
    /// 停顿时间  技能
    /// </summary>
    public int StopTime;

    /// <summary>
    /// 提升士兵攻击   技能
    /// </summary>
    public float AddSoldierAttack;

    /// <summary>
    /// 削弱敌方攻击    技能
    /// </summary>
    public float DelEnemyAttack;

    /// <summary>
    /// 检测条件百分比时 生效
    /// </summary>
    public float BingoHp;

    /// <summary>
    /// 范围伤害时 伤害分散数量
    /// </summary>
    public int DisperseNum;

    /// <summary>
    /// 飘字大小  技能
    /// </summary>
    public float LittleHurt;

    /// <summary>
    /// 初始Hp 计算使用  技能 
    /// </summary>
    public float HurtHpMul;

    /// <summary>
    /// 持续Hp 计算使用  技能
    /// </summary>
    public float TimeHurtHpMul;

    /// <summary>
    /// 初始Hp 计算使用  技能 
    /// </summary>
    public float AddHpMul;

    /// <summary>
    /// 持续Hp 计算使用  技能 
    /// </summary>
    public float TimeAddHpMul;

    /// <summary>
    /// 偏移量X  技能
    /// </summary>
    public int OffSetX;

    /// <summary>
    /// 偏移量Y  技能
    /// </summary>
    public int OffSetY;

    /// <summary>
    /// 伤害数字到延迟时间
    /// </summary>
    public float BloodDelay;

    /// <summary>
    /// 检测震动 1震动 0 不震动
    /// </summary>
    public int IsShake;

    /// <summary>
    /// 检测条件类型 0 血量  1Buff 
    /// </summary>
    public int ValueType;

    /// <summary>
    /// 是否选中目标
    /// </summary>
    public int IsSelectTarget;

    /// <summary>
    /// 数值缩放比例
    /// </summary>
    public float Scale;

    /// <summary>
    /// bubble
    /// </summary>
    public Vector3 BubblePoint;

    /// <summary>
    /// 敌人站位信息 i 第i个位置 目标相对位置
    /// </summary>
    public string EnmeyGridInfo;

    /// <summary>
    /// 技能攻击系数乘
    /// </summary>
    public float ClearSkillAttackMul;

    /// <summary>
    /// 目标BUFF颜色 
    /// </summary>
    public string Rgba = string.Empty;

    /// <summary>
    /// 目标BUFF名称 颜色
    /// </summary>
    public string TargetBuffInfo;

}
