/// <summary>
/// A ball of the match board as a model of its own. The board keeps its balls as SoldierItemModel
/// and FightBallRe, so this only stands for the field DDPLogic declares with it.
/// </summary>
public class BallModel
{
}
