/*
 * Parses star-exchange XML into CarbonStarExchange records keyed by integer No. Each record holds
 * the HeroNo and CostStars of its ExchangeItem children in document order. Parsing is lazy:
 * SettingsDict and GetSettingsDict call Config while Configed is false. GetSettingsDict returns
 * null for an unknown number.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;


public class CarbonStarExchangeXmlVO : BaseXmlVO
{
    public string XmlName = "CarbonStarExchange";

    private string mData;
    public string Data
    {
        set
        {
            mData = value;
        }
    }

    Dictionary<int, CarbonStarExchange> m_Dictionary;
    public Dictionary<int, CarbonStarExchange> SettingsDict
    {
        get
        {
            if (!Configed)
                Config();

            return m_Dictionary;
        }
    }

    public CarbonStarExchange GetSettingsDict(int nLeve)
    {
        if (!Configed)
            Config();

        if (m_Dictionary == null)
            return null;

        if( !m_Dictionary.ContainsKey(nLeve) )
            return null;

        return m_Dictionary[nLeve];
    }

    public override void Config()
    {
        if (!Configed)
        {
		    XmlDocument xml = new XmlDocument();
		    xml.LoadXml(mData);
		
		    // The query's root is CarbonStarExchangeHero, while XmlName, which XMLManager uses to
		    // fetch this text, is CarbonStarExchange. The text must have the
		    // CarbonStarExchangeHero root element, or no Property nodes are found and the
		    // dictionary stays empty.
		    XmlNodeList nodeList = xml.SelectNodes("CarbonStarExchangeHero/Property");
            // If this returns, Configed stays false and m_Dictionary stays null, so SettingsDict
            // yields null and each later call parses again.
            if (nodeList == null)
                return;

            m_Dictionary = new Dictionary<int, CarbonStarExchange>();
            string strCarbonNo;
            string strCostStars;
            string StarExchangHeroNo;
            foreach (XmlNode node in nodeList)
            {
                strCarbonNo = node.Attributes.GetNamedItem("No").Value;
                CarbonStarExchange csChange = new CarbonStarExchange();
                csChange.m_strCarbonNo = strCarbonNo;
                csChange.m_strCarbonName = node.Attributes.GetNamedItem("Name").Value;
                XmlNodeList nodeListExchange = node.SelectNodes("ExchangeItem");
                foreach (XmlNode nodeExchange in nodeListExchange)
                {
                    StarExchangHeroNo = nodeExchange.Attributes.GetNamedItem("HeroNo").Value;
                    strCostStars = nodeExchange.Attributes.GetNamedItem("CostStars").Value;
                    // int.Parse throws on a non-numeric CostStars, as it does on a non-numeric No
                    // below, aborting the parse.
                    csChange.AddStarExchange(int.Parse(strCostStars), StarExchangHeroNo);
                }
                m_Dictionary.Add(int.Parse(strCarbonNo), csChange);
            }

            Configed = true;
        }
    }
}

public class CarbonStarExchange
{
    public string m_strCarbonNo;
    public string m_strCarbonName;
    /// <summary>
    /// Holds each exchange in the order AddStarExchange received it.
    /// </summary>
    List<StarExchangeData> m_Dictionary = new List<StarExchangeData>();

    public CarbonStarExchange()
    {
    }

    public void AddStarExchange(int CostStars, string HeroNo)
    {
        StarExchangeData sED = new StarExchangeData();
        sED.m_CostStars = CostStars;
        sED.m_strStarExchange = HeroNo;
        m_Dictionary.Add(sED);
    }

    /// <summary>
    /// Only the first exchange is returned; later ones are kept but not reachable through this
    /// method, and an empty list gives null.
    /// </summary>
    public StarExchangeData GetStarExchange()
    {
        if( m_Dictionary.Count < 1 )
            return null;

        return m_Dictionary[0];
    }
}

public class StarExchangeData
{
    public int m_CostStars;
    public string m_strStarExchange = string.Empty;
}
