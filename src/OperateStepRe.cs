/// <summary>
/// Wraps a single string, disappearBallIds, which is declared with addString and printed through
/// ToString.
/// </summary>
public class OperateStepRe : MessageBody
{
    private string disappearBallIds;
    public OperateStepRe()
    {
    }
    public override void setSequnce(ProtocolSequence ps)
    {
        ps.addString("disappearBallIds", "flashCode", 0);
    }
    public string getDisappearBallIds()
    {
        return this.disappearBallIds;
    }

    public void setDisappearBallIds(string disappearBallIds)
    {
        this.disappearBallIds = disappearBallIds;
    }

    /// <summary>
    /// Returns the field unchanged, so the result is null when setDisappearBallIds was never
    /// called.
    /// </summary>
    public override string ToString()
    {
	string content = string.Empty;
	
	content = disappearBallIds;
	return content;        
    }

}
