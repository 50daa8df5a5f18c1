/// <summary>
/// One entry of LocalizationXmlVO's dictionary, keyed by No. That table is never filled (its
/// Config reads nothing) and no caller reads an entry, so it holds no fields.
/// </summary>
public class LocalizationItem
{
}
