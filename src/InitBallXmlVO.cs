/*
 * Loads initial ball layouts, each a 4 by 7 grid of integers keyed by No. It picks one at random,
 * or layout 1 while the first-fight guide step still needs showing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class InitBallXmlVO : BaseXmlVO
{
    public string XmlName = "InitBall";

    private string mData;

    public string Data
    {
        set { mData = value; }
    }

    private Dictionary<int, List<List<int>>> mDic;
    
    public override void Config()
    {
        if (this.Configed == false)
        {
            mDic = new Dictionary<int, List<List<int>>>();

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(mData);
            XmlNodeList xnl = xml.SelectNodes(XmlName + "/Property");
            foreach (XmlNode node in xnl)
            {
                int no = int.Parse(node.Attributes.GetNamedItem("No").Value);
                string balsInfo = node.Attributes.GetNamedItem("Balls").Value;
                // Balls must hold at least 28 comma-separated integers. Fewer throw
                // IndexOutOfRangeException, and any extras are ignored.
                string[] infos = balsInfo.Split(',');
                List<List<int>> list = new List<List<int>>();
                for (int i = 0; i < 4; i++)
                {
                    List<int> tmpList = new List<int>();
                    for (int j = 0; j < 7; j++)
                    {
                        // Fills the grid row by row: row i, column j reads infos[i * 7 + j], so
                        // row 2, column 3 is entry 17.
                        tmpList.Add(int.Parse(infos[i * 7 + j]));
                    }
                    list.Add(tmpList);
                }
                mDic.Add(no, list);
            }
            this.Configed = true;
        }
    }

    public List<List<int>> GetRandomBall()
    {
        if (Configed == false)
        {
            Config();
        }

        // The lookup needs the keys to be 1 through Count. Random.Range with int arguments
        // excludes its upper bound, so with 5 layouts it yields 1 to 5, and a gap in the keys
        // throws KeyNotFoundException.
        int maxCount = mDic.Count;

        int index = 1;
        if (UserGuide.Instance.NeedShowOut(UserGuide.STEP.S02_FirstFight) == false)
        {
            index = Random.Range(1, maxCount + 1);
        }

        return mDic[index];
    }
}
