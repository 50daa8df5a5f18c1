/*
 * Base for platform SDK bridges: subclasses supply init, login, logout and pay, while
 * PlatformCallback turns callback strings of the form kind_value into a return code and records
 * init and login success in public flags.
 */
using UnityEngine;

public abstract class IPlatform
{
	public string m_strSessionId;
	public string m_strUin;

	public bool m_bInitSuccess;
	public bool m_bLoginSuccess;

	public string[] returnCodes = new string[]{"InitCode", "LoginCode", "PayCode"};

	/// <summary>
	/// Only the part before the first underscore picks the case and the part after it must parse as
	/// an int, so "LoginCode_1" sets m_bLoginSuccess and returns LoginSuccess, "LoginCode" alone
	/// throws IndexOutOfRangeException, and a failure code leaves an earlier true flag set.
	/// </summary>
	public PlatformReturnCode PlatformCallback(string returnCode)
	{		
		string strCode = returnCode.Split('_')[0];
		Debug.Log("PlatformCallback() - returnCode = " + returnCode);
		int ret = 0;
		if(strCode == "InitCode") 
		{
			ret = int.Parse(returnCode.Split('_')[1]);
			if(ret==1) 
			{
				m_bInitSuccess = true;
				Debug.Log("PlatformCallback() - PlatformInitSuccess");
				return PlatformReturnCode.PlatformReturnCode_InitSuccess;
			}
			else 
			{
				return PlatformReturnCode.PlatformReturnCode_InitFailed;
			}               
		}
		else if(strCode == "LoginCode")
		{
            ret = int.Parse(returnCode.Split('_')[1]);
			if(ret == 1) 
			{
				m_bLoginSuccess = true;
				Debug.Log("PlatformCallback() - PlatformLoginSuccess");
				return PlatformReturnCode.PlatformReturnCode_LoginSuccess;
			}
			else 
			{
				return PlatformReturnCode.PlatformReturnCode_LoginFailed;
			}
		}
		else if(strCode == "PayCode") 
		{
			ret = int.Parse(returnCode.Split('_')[1]);
		}
		
		return PlatformReturnCode.PlatformReturnCode_Unknown;
	}

    public abstract void PlatformInit();

    public abstract void PlatformLogin();

    public abstract void PlatformLogout();

    public abstract void PlatformPay(string serial, string productId, string productName, double productPrice, string productDes);
}
