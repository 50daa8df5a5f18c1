/*
 * Reads fight settings from Property elements under a FightConfig root: two raw cancel strings and
 * a ComboTime table of time and attack values for each combo. Parsing happens once, on the first
 * getter call, after Data has been set. The cancel getters split their stored string on '_' each
 * time they are called. When a combo is not in the table, the combo getters return the last value
 * they found.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Xml;

public class FightConfigXmlVO : BaseXmlVO
{

    // 文件名
    public string XmlName = "FightConfig";

    // 4连击取消
    private string mFourCancel = string.Empty;

    // 5连击取消
    private string mFiveCancel = string.Empty;

    // XML文件内容
    private string mData;

    public string Data
    {
        set { mData = value; }
    }


    /// <summary>
    /// 连招时间
    /// </summary>
    private Dictionary<int, float> mDicTime;

    /// <summary>
    /// 连招伤害
    /// </summary>
    private Dictionary<int, float> mDicAttack;

    /// <summary>
    /// These hold the last values returned by GetComboTime and GetComboAttack; both start at 0 and
    /// carry over between calls.
    /// </summary>
    private float lastTime;
    private float lastAttack;

    // 配置XML
    public override void Config()
    {
        if (!Configed)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList mXmlNodeList = xmlDoc.SelectNodes("FightConfig/Property");
            foreach (XmlNode xmlNode in mXmlNodeList)
            {
                // Names other than the three checked below are ignored.
                string name = xmlNode.Attributes.GetNamedItem("Name").Value;
                if (name == "FourCancel")
                {
                    mFourCancel = xmlNode.Attributes.GetNamedItem("Value").Value;
                }

                if (name == "FiveCancel")
                {
                    mFiveCancel = xmlNode.Attributes.GetNamedItem("Value").Value;
                }

                if (name == "ComboTime")
                {
                    // A later ComboTime property replaces these tables; without any ComboTime
                    // property they stay null, and the combo getters can't be used.
                    mDicTime = new Dictionary<int, float>();
                    mDicAttack = new Dictionary<int, float>();
                    string tempStr = xmlNode.Attributes.GetNamedItem("Value").Value;
                    // The value is a ';'-separated list of combo_time_attack entries:
                    // "3_0.5_1.2;4_0.4_1.5" gives time 0.5 and attack 1.2 for combo 3. An empty
                    // entry, such as one after a trailing ';', fails int.Parse.
                    string[] arrStr = tempStr.Split(';');
                    for (int i = 0; i < arrStr.Length; i++)
                    {
                        // A repeated combo number throws on Add. float.Parse uses the invariant
                        // culture, so '.' is the decimal separator.
                        mDicTime.Add(int.Parse(arrStr[i].Split('_')[0]), float.Parse(arrStr[i].Split('_')[1], CultureInfo.InvariantCulture));
                        mDicAttack.Add(int.Parse(arrStr[i].Split('_')[0]), float.Parse(arrStr[i].Split('_')[2], CultureInfo.InvariantCulture));
                    }
                }
            }
            Configed = true;
        }
    }

    /// <summary>
    /// 4连击取消
    /// </summary>
    public string[] GetFourCancel()
    {
        if (!Configed)
        {
            Config();
        }
        // Without a FourCancel property the field is empty and the result is a one-element array
        // holding ""; "2_5" gives {"2","5"}.
        string[] arrStr = this.mFourCancel.Split('_');
        return arrStr;
    }

    /// <summary>
    /// 5连击取消
    /// </summary>
    public string[] GetFiveCancel()
    {
        if (!Configed)
        {
            Config();
        }

        string[] arrStr = this.mFiveCancel.Split('_');
        return arrStr;
    }

    /// <summary>
    /// 连击时间
    /// </summary>
    /// <param name="combo"></param>
    /// <returns></returns>
    public float GetComboTime(int combo)
    {
        if (!Configed)
        {
            Config();
        }
        // If combos 3 and 4 are listed, GetComboTime(4) returns and stores 0.4, and a later
        // GetComboTime(9) also returns 0.4, so the result for a missing combo depends on the order
        // of calls.
        if (mDicTime.ContainsKey(combo))
        {
            lastTime = mDicTime[combo];
            return mDicTime[combo];
        }
        else
            return lastTime;
    }

    /// <summary>
    /// 连击伤害
    /// </summary>
    /// <param name="combo"></param>
    /// <returns></returns>
    public float GetComboAttack(int combo)
    {

        if (!Configed)
        {
            Config();
        }
        if (mDicAttack.ContainsKey(combo))
        {
            lastAttack = mDicAttack[combo];
            return mDicAttack[combo];
        }
        return lastAttack;
    }
}
