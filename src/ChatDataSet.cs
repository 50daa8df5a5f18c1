using System.Collections.Generic;

/// <summary>
/// The stored chat records of one message type (ChatMsgType as int), oldest first; once
/// maxCount are held, each new record drops the oldest.
/// </summary>
public class ChatDataSet
{
	public int _type;
	private int mMaxCount;
	private List<object> mRecords = new List<object> ();

	public ChatDataSet (int type, int maxCount)
	{
		_type = type;
		mMaxCount = maxCount;
	}

	public int DataCount {
		get { return mRecords.Count; }
	}

	public void AddRecord (object record)
	{
		mRecords.Add (record);
		if (mRecords.Count > mMaxCount) {
			mRecords.RemoveAt (0);
		}
	}

	public object GetObjectAt (int index)
	{
		return mRecords [index];
	}

	public void Clear ()
	{
		mRecords.Clear ();
	}
}
