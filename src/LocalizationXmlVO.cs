/*
 * Holds a LocalizationTextXmlVO instance and a current-language string. It exposes
 * LocalizationDict, which calls Config when Configed is false and then returns the stored
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationXmlVO : BaseXmlVO
{
    public string XmlName = "Localization";

    /// <summary>
    /// Created together with its owner, so the text parser exists before any Data is assigned to
    /// it.
    /// </summary>
    public LocalizationTextXmlVO LocalizationText = new LocalizationTextXmlVO();

    public string CurrentLOC = "XXX";

    private string mData;

    //KEY:No
    private Dictionary<string, LocalizationItem> m_Dictionary;
    public string Data
    {
        set { mData = value; }
    }

    public Dictionary<string, LocalizationItem> LocalizationDict
    {
        get
        {
            if (this.Configed == false)
            {
                this.Config();
            }
            return m_Dictionary;
        }
    }

    public void SetLocalization(string no)
    {
    }

    public override void Config()
    {
        if (this.Configed == false)
        {
        }
    }

}
