/*
 * Maps message codes, held as text keys, to display strings read from prompt/item nodes, and turns
 * a numeric code into its message on request.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 消息代码配置文件
/// </summary>
public class PromptCodeXmlVO:BaseXmlVO
{
	public string XmlName = "PromptCode";
	private string mData;
	
	private Dictionary<string,string> mDicPrompt;//带头文件的存放消息代理的词典
	
	/// <summary>
	/// 构造函数
	/// </summary>
	public PromptCodeXmlVO()
	{
		
	}
	
	/// <summary>
	/// 消息代理的数据表XMl
	/// </summary>
	public string Data{set{mData = value;}}
	
	public override void Config() {
		if (!Configed)
		{
			mDicPrompt = new Dictionary<string, string>();
			
			XmlDocument xml = new XmlDocument();
			xml.LoadXml(mData);

			// The path uses the fixed root "prompt", not XmlName; each item needs both a code and
			// a value attribute, and a repeated code makes Add throw.
			XmlNodeList xnl = xml.SelectNodes("prompt/item");
			
			foreach (XmlNode xnode in xnl)
			{
				string codeValue=xnode.Attributes.GetNamedItem("code").Value;
				string value=xnode.Attributes.GetNamedItem("value").Value;
				
				mDicPrompt.Add(codeValue,value);
			}
			Configed = true;
		}
	}
	
	/// <summary>
	/// 1001  输入字母
	/// -- 这是头文件，就是key值。1001  这种消息代码都是client  和server共有的。服务器也发送的，所以要查找相应的数据表来匹配
	/// </summary>
	public string GetPromptCode(int code)
	{
		if (!Configed)
		{
			Config();
		}
		
		if(mDicPrompt.ContainsKey(code.ToString()))
		{
			return mDicPrompt[code.ToString()];
		}
		// An unknown code falls back to its own digits, so 1001 with no entry returns "1001".
		return code.ToString();
	}
}
