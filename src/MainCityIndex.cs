
//城镇主界面控制栏标签枚举
public enum MainCityIndex
{
    /// <summary>
    /// Town is pinned to 0 and later tabs count up from it, so Install is 4.
    /// </summary>
    Town = 0,
    Plot,
    Fight,
    Shop,
    Install,
}
