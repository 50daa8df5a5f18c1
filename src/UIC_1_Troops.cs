/// <summary>
/// Screen controller with no members of its own; everything comes from UIC.
/// </summary>
public class UIC_1_Troops : UIC
{

}
