/// <summary>
/// The main city's screen as the props screen (PropDataSet) reads it through
/// MainCityGameState.UIManager: the entities it shows, where entry 2 is the hero whose attribute
/// picks the equipment listed first (none: the team's first hero is used).
/// </summary>
public class MainCityUI
{
	public class Entity
	{
		public EntityInfo EntityData;
	}

	public class EntityInfo
	{
		public int EntityNo;
	}

	public Entity[] EntityList = new Entity[3];
}
