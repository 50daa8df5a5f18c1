/*
 * Turns the charge-item XML held in Data into a table of ChargeItemVo objects, keyed by each
 * Property element's No attribute, and answers lookups from that table. Data must be assigned
 * before the first GetText or Config call. Parsing runs lazily on the first lookup and runs only
 * once while Configed is set.
 */
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 充值领取配置表
/// </summary>
public class ChargeItemXmlVO : BaseXmlVO
{
    /// <summary>
    /// The name of the xml.
    /// </summary>
    public string XmlName = "ChargeItem";

    /// <summary>
    /// The data of the xml.
    /// </summary>
    private string mData;
	

    /// <summary>
    /// Replaced by a new dictionary at the start of each parse. Add throws if two Property elements
    /// share the same No.
    /// </summary>
    private Dictionary<int, ChargeItemVo> mDicText = new Dictionary<int, ChargeItemVo>();
	
	public string Data
	{
		set
		{
			mData = value;
		}
	}
	
	public override void Config()
	{
		if (!Configed)
		{
			mDicText = new Dictionary<int, ChargeItemVo>();
			
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml( mData );
            XmlNodeList nodeList = doc.SelectNodes( XmlName + "/Property" );

			foreach (XmlNode subNode in nodeList )
			{
                ChargeItemVo data = new ChargeItemVo();
				// Every listed attribute must exist. A missing attribute makes GetNamedItem return
				// null, and reading Value then throws; a non-numeric No, Price or Type makes
				// int.Parse throw.
				int no = int.Parse(  subNode.Attributes.GetNamedItem( "No" ).Value );
				string name = subNode.Attributes.GetNamedItem( "Name" ).Value;
				string detail = subNode.Attributes.GetNamedItem( "Detail" ).Value;
				string firstDetail = subNode.Attributes.GetNamedItem( "FirstDetail" ).Value;
				int price = int.Parse(  subNode.Attributes.GetNamedItem( "Price" ).Value );
				int type = int.Parse(  subNode.Attributes.GetNamedItem( "Type" ).Value );
				string icon = subNode.Attributes.GetNamedItem( "Icon" ).Value;
				data.no = no;
				data.name = name;
				data.detail = detail;
				data.firstDetail = firstDetail;
				data.price = price;
				data.type = type;
				data.icon = icon;
				mDicText.Add(no, data);
			}
			Configed = true;
		}
	}

	/// <summary>
	/// Configed is left unchanged, so a GetText call after Clear does not reparse and returns null
	/// for any number.
	/// </summary>
	public void Clear()
	{
		mDicText.Clear();
	}

	public ChargeItemVo GetText( int no )
	{
		if (!Configed)
		{
			this.Config();
		}
		if ( mDicText.ContainsKey( no ) )
		{
			return mDicText[ no ];
		}
		return null;
	}
}
public class ChargeItemVo
{
    /// <summary>
    /// ID
    /// </summary>
    public int no;
    /// <summary>
    /// 名字
    /// </summary>
    public string name;
    /// <summary>
    /// 价格
    /// </summary>
    public int price;
    //商品充值
    public int type;
    /// <summary>
    /// 描述
    /// </summary>
    public string detail;
    /// <summary>
    /// 初充描述
    /// </summary>
    public string firstDetail;
    public string icon;
}
