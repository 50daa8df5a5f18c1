/// <summary>
/// Keys of ActivityDataService's activity lists (and of ActivityPromptInfoResp's promptType): the
/// everyday activities feed the activity dot, the achievements the mission dot.
/// </summary>
public class ActivityConst
{
    public static class ActivityType
    {
        public const int EveryDayType = 1;
        public const int AchievementType = 2;
    }
}
