/// <summary>
/// The kind of a reward item (ActivityCommonItemInfoRe.getIsResolving): a hero, a hero patch that
/// goes into the knapsack, or a monster.
/// </summary>
public enum SmallItemType
{
	HERO_TYPE = 1,
	KNAPSACK_ITEM = 2,
	MONSTER_TYPE = 3
}
