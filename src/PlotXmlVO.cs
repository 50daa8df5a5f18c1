/*
 * Parses the plot animation XML into PlotData groups, each holding an ordered list of PlotItem
 * frames, plus one text speed read from the root. Data must be set before the first
 * GetPlotItemFromNo call, which configures lazily and then serves lookups from the same
 * dictionary. Offsets and scales are built from attribute strings through
 * CommonHelper.GetVector2FromString. Each item's title text is taken from the role name current at
 * parse time.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 剧情动画配置文件
/// </summary>
public class PlotXmlVO:BaseXmlVO
{
	public string XmlName = "Plot";
	private string mData;
	
	private float mTextSpeed;
	
	public float MTextSpeed{
		get{return mTextSpeed;}
	}
	
	/// <summary>
	/// Keyed by the joined plot number; built once by ConfigPlotData and null before it.
	/// </summary>
	private Dictionary<int,PlotData> mPlotDic;
	
	public PlotXmlVO()
	{
		
	}
	
	public string Data{set{mData = value;}}//设置xml文档剧情动画的数据
	
	public override void Config() {
		if (!Configed)
		{
			ConfigPlotData();
			Configed = true;
		}
	}
	
	private void ConfigPlotData()
	{
		mPlotDic=new Dictionary<int, PlotData>();
		
		XmlDocument xml=new XmlDocument();
		xml.LoadXml(mData);
		XmlNode root=xml.SelectSingleNode(XmlName);
		
		XmlElement xmlItem=(XmlElement)root;
		
		// The root element must carry TextAppearSpeed. float.Parse uses the invariant culture,
		// and an empty value throws before any group is read.
		string textAppearSpeedStr=xmlItem.GetAttribute("TextAppearSpeed");
		mTextSpeed=float.Parse(textAppearSpeedStr, CultureInfo.InvariantCulture);
		
		XmlNodeList soundNodes=root.SelectNodes("Property");
		foreach(XmlNode node in soundNodes)
		{
			//解析每一项
			XmlElement element = node as XmlElement;
			
			string plotTypeStr=element.GetAttribute("No");//这个PlotType
			int plotType=int.Parse(plotTypeStr);
			
			XmlNodeList soundNodes2=node.SelectNodes("PlotGroup");
			
			foreach(XmlNode soundNode in soundNodes2)
			{
				element=soundNode as XmlElement;
				
				string indexStr = element.GetAttribute("No");
				
				// The key joins the Property No and the PlotGroup No as text before parsing, so
				// type "2" with group "05" gives "205", which is 205.
				string plotNoStr=plotTypeStr+indexStr;
				int plotNo=int.Parse(plotNoStr);
				
				List<PlotItem> mPlotItemList=new List<PlotItem>();
				
				XmlNodeList childNodes=soundNode.ChildNodes;

				PlotData plotData=new PlotData();
				plotData.mPlotNo=plotNo;
				plotData.mGroupType=plotType;
				
				// A group with no children still gets an entry, with an empty item list.
				if(childNodes!=null&&childNodes.Count>0)
				{
					
					foreach(XmlNode childNode in childNodes)
					{
						// Every child is cast directly to an element, so any other node kind under
						// a PlotGroup, such as a comment, throws here.
						element = (XmlElement)childNode;
						
						//每一项数据
						string index=element.GetAttribute("Index");
						int intIndex=int.Parse(index);
						
						string plotSound=element.GetAttribute("PlotSound");
						
						string imgUrl=element.GetAttribute("ImageUrl");
						string imgOffset=element.GetAttribute("ImageOffset");
						string imgScale=element.GetAttribute("ImageScale");
						string textId=element.GetAttribute("TextId");
						string textOffset=element.GetAttribute("TextOffset");
						string dialogueImgUrl=element.GetAttribute("DialogueImageUrl");
						
						string plotTypesString=element.GetAttribute("PlotType");
						// PlotType is parsed as an int, so each item needs this attribute;
						// GetAttribute returns an empty string when it is absent, and int.Parse
						// throws on that.
						int plotTypes=int.Parse(plotTypesString);
						
						string titleTextId=element.GetAttribute("TitleTextId");
						string titleTextOffset=element.GetAttribute("TitleTextOffset");
						string upOffset=element.GetAttribute("UpOffset");
						string rgba=element.GetAttribute("Rgba");
						
						
						PlotItem plotItem=new PlotItem();
						plotItem.mIndex=intIndex;
						plotItem.mPlotSound=plotSound;
						plotItem.mImgUrl=imgUrl;
						
						plotItem.mImgOffset=CommonHelper.Instance.GetVector2FromString(imgOffset);
						
						plotItem.mImgScale=CommonHelper.Instance.GetVector2FromString(imgScale);
						plotItem.mTextId=textId;
						
						plotItem.mTextOffset=CommonHelper.Instance.GetVector2FromString(textOffset);
						
						plotItem.mDialogueImgUrl=dialogueImgUrl;
						plotItem.mPlotType=plotTypes;
						plotItem.mTitleId=titleTextId;
						plotItem.mUpOffset=CommonHelper.Instance.GetVector2FromString(upOffset);
						plotItem.mTitleOffset=CommonHelper.Instance.GetVector2FromString(titleTextOffset);
						plotItem.mRgba=rgba;
						
						// The role name is copied at parse time, so every item holds the name as
						// it was when Config ran; a name set later does not reach these items.
						if(RoleDataService.Instance.M_RoleData.m_RoleName != null)
						{
							plotItem.mTitleString=RoleDataService.Instance.M_RoleData.m_RoleName;
						}
						else
						{
							plotItem.mTitleString=string.Empty;
						}
						
						mPlotItemList.Add(plotItem);
					}
				}
				
				plotData.mPlotItemList=mPlotItemList;
				
				// Add throws when two groups join to the same plot number.
				mPlotDic.Add(plotNo,plotData);
			}
		}
	}
	
	/// <summary>
	/// 客户端自己设置的ID
	/// </summary>
	public PlotData GetPlotItemFromNo(int plotNo)
	{
		if (!Configed)
		{
			Config();
		}
		
		PlotData plotData=null;
		
		// An unknown number yields null rather than throwing.
		if(mPlotDic.ContainsKey(plotNo))
		{
			plotData=mPlotDic[plotNo];
		}
		
		return plotData;
	}
}

/// <summary>
/// Groups the items of one PlotGroup; ConfigPlotData fills mPlotNo, mGroupType and mPlotItemList.
/// </summary>
public class PlotData
{
	//剧情编号，策划自己定制的
	public int mPlotNo;
	
	//副本的类型：1前进  2后退
	public int mPlotType;
	
	//组播放副本
	public int mGroupType;
	
	public List<PlotItem> mPlotItemList;
}

/// <summary>
/// One frame of a plot group; ConfigPlotData fills every field except mTextString.
/// </summary>
public class PlotItem
{
	//剧情动画编号
	public int mIndex;
	public string mPlotSound;
	public string mImgUrl;//资源地址
	public Vector2 mImgOffset;//剧情图片的相对标准位置偏移
	public Vector2 mImgScale;//缩放比例
	public string mTextId;//text.xml中的文字索引
	public Vector2 mTextOffset;//台词的文字偏移
	public string mDialogueImgUrl;
	public int mPlotType;//淡入淡出1  跑动图进图消失 2
	public string mTitleId;//剧情名称
	public Vector2 mTitleOffset;//剧情名称位置
	public Vector2 mUpOffset;//黑屏部分上部的偏移
	public string mTitleString;//角色的名字可能为空的时候显示错误
	public string mTextString;//要显示的文本
	public string mRgba;
}
