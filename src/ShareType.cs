/// <summary>
/// Where the invite share panel posts to.
/// </summary>
public enum ShareType
{
	faceBook,
	twitter,
}
