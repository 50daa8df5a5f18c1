/*
 * Loads numbered audio resource paths from XML text and plays a sound by its number. InitDict must
 * run before any lookup and rebuilds the dictionary each time it is called. PlayOnShotClipByNo
 * resolves the path through LocalizationManager.Instance.AUDIOCONFIG, not through the instance it
 * is called on. It loads that path from Resources and plays it at the player's sound volume.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class AudioResConfig : MonoBehaviour
{
    public LocalizationManager Manager;
    public Dictionary<int, AudioResItem> AudioResDict;
    public void InitDict(LocalizationManager lm,string text) 
    {
        Manager = lm;
        AudioResDict= new Dictionary<int, AudioResItem>();
        //++++++++++读XML但和字体无关+++++++++
        XmlDocument mXmlDoc = new XmlDocument();
        // With no resolver, the parser does not fetch any external DTD or entity that the text
        // references.
        mXmlDoc.XmlResolver = null;
        mXmlDoc.LoadXml(text);
        XmlNodeList mObjectList = mXmlDoc.SelectNodes("AudioResConfig/Property");
        
        foreach (XmlNode node in mObjectList)
        {
            AudioResItem item = new AudioResItem();
            // Each Property node needs an integer "No" and a "Value" attribute. A bad number makes
            // int.Parse throw, and the nodes after it are not loaded.
            int no = int.Parse(node.Attributes.GetNamedItem("No").Value);
            item.No = no;
            XmlNode value = node.Attributes.GetNamedItem("Value");
            item.Value = value.Value;

            // For a repeated number the first entry is kept, and each later one is only reported
            // on screen.
            if (AudioResDict.ContainsKey(item.No))
            {
                PromptManager.Instance.ShowText("AudioResConfig,又重复了！\r\n" + item.No);
            }
            else
            {
                AudioResDict.Add(item.No, item);
            }
        }
        return;
    }

    public string GetKeyValue(string no)
    {
        string keyValue=string.Empty;
        int getKeyValue;
        // A string that is not a number is looked up as entry 0.
        if (!int.TryParse(no, out getKeyValue))
        {
            getKeyValue = 0;
        }
        AudioResItem obj = null;
        AudioResDict.TryGetValue(getKeyValue, out obj);
        if (obj != null)
        {
            keyValue = obj.Value;
        }
        else
        {
            AudioResDict.TryGetValue(0, out obj);
        }
        // Returns an empty string when the number has no entry. For example, "abc" maps to 0 and
        // returns entry 0's path only if an entry 0 exists.
        return keyValue;

    }


    public void PlayOnShotClipByNo(string KeyNo="0")
    {
        AudioClip mAudioClip=null;
        string key = LocalizationManager.Instance.AUDIOCONFIG.GetKeyValue(KeyNo);
        if (!string.IsNullOrEmpty(key))
        {
            // The stored value is used as a Resources path. An empty value or a failed load leaves
            // the clip null, and no sound plays.
            mAudioClip = Resources.Load(key) as AudioClip;
        }
        if (mAudioClip != null)
        {
            NGUITools.PlaySound(mAudioClip, PlayerPrefsManager.Instance.GetSoundVoume(),1.0f);
        }
    }
}

public class AudioResItem 
{
    public int No;
    public string Value;
}
