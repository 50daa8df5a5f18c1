/// <summary>
/// A slot of the hero formation (HFHeroFormationInfo): a drag-and-swap slot whose item is a hero
/// icon named after the hero's id; hero icons swap only with other hero slots.
/// </summary>
public class DAS_HeroSlot : DAS_BaseSlot
{
}
