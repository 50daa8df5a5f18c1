/*
 * Loads color settings for each quality from Property elements under a HeroColorConfig root, keyed
 * by No, and turns them into sprite names and Unity colors. Each record keeps four raw strings.
 * The label string doubles as an "r,g,b,a" color, which GetColorRGB and SetColorLable parse on
 * each call. Every lookup builds the table on first use; an unknown number gives an empty string,
 * white, or no change to the sprite.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class HeroColorConfigXmlVO : BaseXmlVO
{
    // 文件名
    public string XmlName = "HeroColorConfig";

    // XML文件内容
    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    // 配置XML
    private Dictionary<string, HeroColorConfigData> mDicText;

    /// <summary>
    /// Returns the live dictionary after building it once.
    /// </summary>
    public Dictionary<string, HeroColorConfigData> mHeroColorConfigDict
    {
        get
        {
            if (!Configed)
            {
                Config();
            }

            return mDicText;
        }
    }



    public override void Config()
    {
        if (!Configed)
        {
            mDicText = new Dictionary<string, HeroColorConfigData>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(mData);
            XmlNodeList mXmlNodeList = xmlDoc.SelectNodes(XmlName + "/Property");
            foreach (XmlNode xmlNode in mXmlNodeList)
            {
                string no = xmlNode.Attributes.GetNamedItem("No").Value;
                string name = xmlNode.Attributes.GetNamedItem("Name").Value;
                string star = xmlNode.Attributes.GetNamedItem("ColorStarSPN").Value;
                string label = xmlNode.Attributes.GetNamedItem("ColorLableSPN").Value;
                string frame = xmlNode.Attributes.GetNamedItem("ColorFrameSPN").Value;
                // All four attributes must exist; a missing one throws on .Value.
                string branch = xmlNode.Attributes.GetNamedItem("ColorBranchSPN").Value;

                HeroColorConfigData _HeroColorConfigData = new HeroColorConfigData();
                _HeroColorConfigData.no = no;
                _HeroColorConfigData.name = name;
                _HeroColorConfigData.star = star;
                _HeroColorConfigData.label = label;
                _HeroColorConfigData.frame = frame;
                _HeroColorConfigData.branch = branch;


                // A repeated No throws.
                mDicText.Add(no, _HeroColorConfigData);
            }

            Configed = true;
        }
    }

    /// <summary>
    /// 根据指定id，颜色品质，获取图集颜色资源名称
    /// </summary>
    /// <param name="no"></param>
    /// <param name="type">1：label，2：star，3：frame，4：branch</param>
    /// <returns></returns>
    public string GetSpriteName(string no, int type)
    {
        if (!Configed)
        {
            Config();
        }
        if (mDicText.ContainsKey(no))
        {
            // Type 1 maps to label, 2 to star, 3 to frame and 4 to branch; any other type, such as
            // 0 or 5, falls through to the empty string.
            if (type == 1)
            {
                return mDicText[no].label;
            }
            else if (type == 2)
            {
                return mDicText[no].star;
            }
            else if (type == 3)
            {
                return mDicText[no].frame;
            }
            else if (type ==4)
            {
                return mDicText[no].branch;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 根据指定id，颜色品质，获取指定颜色
    /// </summary>
    /// <param name="no"></param>
    /// <returns></returns>
    public Color GetColorRGB(string no)
    {
        // White is returned unless the record exists and its label splits into exactly four parts.
        Color result = Color.white;
        if (!Configed)
        {
            Config();
        }
        if (mDicText.ContainsKey(no))
        {
            string[] strColor = mDicText[no].label.Split(',');
            // "1,0.5,0,1" gives four parts and the color (1, 0.5, 0, 1), while "1,0.5,0" gives
            // three and the result stays white. A part that is not a number makes float.Parse
            // throw.
            if (strColor.Length == 4)
            {
                // float.Parse uses the invariant culture and allows spaces around each part, so
                // "1, 0.5, 0, 1" also parses.
                result = new Color(float.Parse(strColor[0], CultureInfo.InvariantCulture), float.Parse(strColor[1], CultureInfo.InvariantCulture), float.Parse(strColor[2], CultureInfo.InvariantCulture), float.Parse(strColor[3], CultureInfo.InvariantCulture));
            }

        }
        return result;
    }

    /// <summary>
    /// 根据品质获取指定颜色，设置UISprite的图片和颜色值
    /// </summary>
    /// <param name="no"></param>
    /// <returns></returns>
    public void SetColorLable(string no,ref UISprite sp)
    {

        if (!Configed)
        {
            Config();
        }
        if (mDicText.ContainsKey(no))
        {
            // The fixed sprite name is applied before the label is checked, so a label that does
            // not split into four parts still changes the sprite but leaves its old color.
            string filePath = "yingxiongmingzi-hui";
            // A null sprite is skipped; sp is never reassigned here, so the caller's variable
            // keeps the same object.
            if (sp != null)
            {
                sp.spriteName = filePath;
                string[] strColor = mDicText[no].label.Split(',');
                if (strColor.Length == 4)
                {
                    Color tmpColor = new Color(float.Parse(strColor[0], CultureInfo.InvariantCulture), float.Parse(strColor[1], CultureInfo.InvariantCulture), float.Parse(strColor[2], CultureInfo.InvariantCulture), float.Parse(strColor[3], CultureInfo.InvariantCulture));
                    sp.color = tmpColor;
                }
            }
        }
    }
}

/// <summary>
/// star, label, frame and branch hold the attribute text as read, and GetSpriteName returns them
/// unchanged.
/// </summary>
public class HeroColorConfigData
{
    public string no;
    public string name;
    public string star;
    public string label;
    public string frame; 
    public string branch;
}
