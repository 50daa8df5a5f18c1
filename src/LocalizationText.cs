/// <summary>
/// One localized string with its composite numeric key, built by LocalizationTextXmlVO.
/// </summary>
public class LocalizationText
{
    public int No;
    public string Value;
}
