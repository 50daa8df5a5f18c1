/// <summary>
/// A request body of two ints, duplicateNo and stepNo, and a byte, sweepType, each declared to
/// ProtocolSequence through add in field order.
/// </summary>
public class SweepReq : MessageBody
{
	private int duplicateNo;
	private int stepNo;
	/// <summary>
	/// This is a byte, so its values are limited to 0 to 255.
	/// </summary>
	private byte sweepType;
	public SweepReq()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("duplicateNo", 0);
		ps.add("stepNo", 0);
		ps.add("sweepType", 0);
	}
	public int getDuplicateNo()
	{
		return this.duplicateNo;
	}

	public void setDuplicateNo(int duplicateNo)
	{
		this.duplicateNo = duplicateNo;
	}
	public int getStepNo()
	{
		return this.stepNo;
	}

	public void setStepNo(int stepNo)
	{
		this.stepNo = stepNo;
	}
	public byte getSweepType()
	{
		return this.sweepType;
	}

	public void setSweepType(byte sweepType)
	{
		this.sweepType = sweepType;
	}
}
