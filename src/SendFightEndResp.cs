/*
 * A response body that reports how a fight ended. It holds the result and fight result codes, drop
 * amounts with a list of DropItemInfoRe items, and the fightAgainStatus and fightNextStatus
 * values. It also holds rank, score and star figures, plus before and after pairs for role level,
 * force, hero max level, experience percent and stage. setSequnce declares all thirty-seven fields
 * to ProtocolSequence in the order they are declared, with the drop item list right after its
 * count. Callers read the values back through the get methods; no method here computes or checks
 * anything.
 */
using System.Collections.Generic;

/// <summary>
/// There is no constructor logic, so every field starts at its default (0, 0.0f, or null for the
/// list) until a setter runs.
/// </summary>
public class SendFightEndResp : MessageBody
{
    private int result;
    private int fightResult;
    private int fightType;
    private int upgradeFlag;
    private int dropGold;
    private int dropForce;
    /// <summary>
    /// dropCoin, dropInfiniteCoin and dropExp are long, the only 64-bit fields here, yet setSequnce
    /// registers them with the same add call as the ints.
    /// </summary>
    private long dropCoin;
    private long dropInfiniteCoin;
    private long dropExp;
    /// <summary>
    /// This is named dropItemListCount rather than after dropItemReList; only the third argument of
    /// addObjectArray connects the two.
    /// </summary>
    private int dropItemListCount;
    /// <summary>
    /// Holds DropItemInfoRe entries as plain objects. The element type exists only as the string in
    /// setSequnce, and SweepRewardRe uses the same pair of names.
    /// </summary>
    private List<object> dropItemReList;
    private int fightAgainStatus;
    private int fightNextStatus;
    private int infiniteScore;
    private int currRank;
    /// <summary>
    /// currMaxRank and pastMaxRank sit beside currRank and pastRank; no code here relates a rank to
    /// its maximum.
    /// </summary>
    private int currMaxRank;
    private int pastRank;
    private int pastMaxRank;
    /// <summary>
    /// currTopFlag and pastTopFlag are bytes, so each holds 0 to 255.
    /// </summary>
    private byte currTopFlag;
    private byte pastTopFlag;
    private int maxScore;
    private int currentFightStar;
    private int historyMaxFightStar;
    private int roleLevelBeforeFight;
    private int roleLevelAfterFight;
    private int forceBeforeUpgrade;
    private int forceAfterUpgrade;
    private int forceMaxBeforeUpgrade;
    private int forceMaxAfterUpgrade;
    private int heroMaxLevelBeforeUpgrade;
    private int heroMaxLevelAfterUpgrade;
    /// <summary>
    /// The two experience percentages are the only float fields; add is called for them exactly as
    /// for the integer fields.
    /// </summary>
    private float roleExpPercentBeforeFight;
    private float roleExpPercentAfterFight;
    /// <summary>
    /// beforestageRank is spelled with a lowercase s, and the string in setSequnce and the getter
    /// and setter names all keep that spelling.
    /// </summary>
    private byte beforeStage;
    private int beforestageRank;
    private byte currStage;
    private int currStageRank;
    public SendFightEndResp()
    {
    }
    /// <summary>
    /// Calls run in field declaration order. Inserting a field means adding its call at the
    /// matching place, and its string must equal the field name.
    /// </summary>
    public override void setSequnce(ProtocolSequence ps)
    {
        ps.add("result", 0);
        ps.add("fightResult", 0);
        ps.add("fightType", 0);
        ps.add("upgradeFlag", 0);
        ps.add("dropGold", 0);
        ps.add("dropForce", 0);
        ps.add("dropCoin", 0);
        ps.add("dropInfiniteCoin", 0);
        ps.add("dropExp", 0);
        // The count is registered on the line before the list, and addObjectArray names it as its
        // third argument along with the element type "DropItemInfoRe".
        ps.add("dropItemListCount", 0);
        ps.addObjectArray("dropItemReList", "DropItemInfoRe", "dropItemListCount");
        // fightAgainStatus through currStageRank are registered after the drop list, so their
        // position in the sequence depends on where the list is registered.
        ps.add("fightAgainStatus", 0);
        ps.add("fightNextStatus", 0);
        ps.add("infiniteScore", 0);
        ps.add("currRank", 0);
        ps.add("currMaxRank", 0);
        ps.add("pastRank", 0);
        ps.add("pastMaxRank", 0);
        ps.add("currTopFlag", 0);
        ps.add("pastTopFlag", 0);
        ps.add("maxScore", 0);
        ps.add("currentFightStar", 0);
        ps.add("historyMaxFightStar", 0);
        // Before and after values are registered as adjacent pairs, before first, for role level,
        // force, force max, hero max level and experience percent.
        ps.add("roleLevelBeforeFight", 0);
        ps.add("roleLevelAfterFight", 0);
        ps.add("forceBeforeUpgrade", 0);
        ps.add("forceAfterUpgrade", 0);
        ps.add("forceMaxBeforeUpgrade", 0);
        ps.add("forceMaxAfterUpgrade", 0);
        ps.add("heroMaxLevelBeforeUpgrade", 0);
        ps.add("heroMaxLevelAfterUpgrade", 0);
        ps.add("roleExpPercentBeforeFight", 0);
        ps.add("roleExpPercentAfterFight", 0);
        // Each stage byte is followed by its int rank: the before-fight pair first, then the
        // current pair.
        ps.add("beforeStage", 0);
        ps.add("beforestageRank", 0);
        ps.add("currStage", 0);
        ps.add("currStageRank", 0);
    }

    public int getResult()
    {
        return this.result;
    }

    public void setResult(int result)
    {
        this.result = result;
    }
    public int getFightResult()
    {
        return this.fightResult;
    }

    public void setFightResult(int fightResult)
    {
        this.fightResult = fightResult;
    }
    public int getFightType()
    {
        return this.fightType;
    }

    public void setFightType(int fightType)
    {
        this.fightType = fightType;
    }
    public int getUpgradeFlag()
    {
        return this.upgradeFlag;
    }

    public void setUpgradeFlag(int upgradeFlag)
    {
        this.upgradeFlag = upgradeFlag;
    }
    public int getDropGold()
    {
        return this.dropGold;
    }

    public void setDropGold(int dropGold)
    {
        this.dropGold = dropGold;
    }
    public int getDropForce()
    {
        return this.dropForce;
    }

    public void setDropForce(int dropForce)
    {
        this.dropForce = dropForce;
    }
    public long getDropCoin()
    {
        return this.dropCoin;
    }

    /// <summary>
    /// Takes a long; an int argument widens to it implicitly.
    /// </summary>
    public void setDropCoin(long dropCoin)
    {
        this.dropCoin = dropCoin;
    }
    public long getDropInfiniteCoin()
    {
        return this.dropInfiniteCoin;
    }

    public void setDropInfiniteCoin(long dropInfiniteCoin)
    {
        this.dropInfiniteCoin = dropInfiniteCoin;
    }
    public long getDropExp()
    {
        return this.dropExp;
    }

    public void setDropExp(long dropExp)
    {
        this.dropExp = dropExp;
    }
    public int getDropItemListCount()
    {
        return this.dropItemListCount;
    }

    public void setDropItemListCount(int dropItemListCount)
    {
        this.dropItemListCount = dropItemListCount;
    }
    public List<object> getDropItemReList()
    {
        return this.dropItemReList;
    }

    /// <summary>
    /// Keeps the caller's list reference and leaves dropItemListCount untouched, so both setters
    /// are needed when the drop list changes.
    /// </summary>
    public void setDropItemReList(List<object> list)
    {
        this.dropItemReList = list;
    }
    public int getFightAgainStatus()
    {
        return this.fightAgainStatus;
    }

    public void setFightAgainStatus(int fightAgainStatus)
    {
        this.fightAgainStatus = fightAgainStatus;
    }
    public int getFightNextStatus()
    {
        return this.fightNextStatus;
    }

    public void setFightNextStatus(int fightNextStatus)
    {
        this.fightNextStatus = fightNextStatus;
    }
    public int getInfiniteScore()
    {
        return this.infiniteScore;
    }

    public void setInfiniteScore(int infiniteScore)
    {
        this.infiniteScore = infiniteScore;
    }
    public int getCurrRank()
    {
        return this.currRank;
    }

    public void setCurrRank(int currRank)
    {
        this.currRank = currRank;
    }
    public int getCurrMaxRank()
    {
        return this.currMaxRank;
    }

    public void setCurrMaxRank(int currMaxRank)
    {
        this.currMaxRank = currMaxRank;
    }
    public int getPastRank()
    {
        return this.pastRank;
    }

    public void setPastRank(int pastRank)
    {
        this.pastRank = pastRank;
    }
    public int getPastMaxRank()
    {
        return this.pastMaxRank;
    }

    public void setPastMaxRank(int pastMaxRank)
    {
        this.pastMaxRank = pastMaxRank;
    }
    public byte getCurrTopFlag()
    {
        return this.currTopFlag;
    }

    /// <summary>
    /// An int variable needs an explicit (byte) cast to pass here. A constant such as 1 converts
    /// implicitly because it fits in 0 to 255.
    /// </summary>
    public void setCurrTopFlag(byte currTopFlag)
    {
        this.currTopFlag = currTopFlag;
    }
    public byte getPastTopFlag()
    {
        return this.pastTopFlag;
    }

    public void setPastTopFlag(byte pastTopFlag)
    {
        this.pastTopFlag = pastTopFlag;
    }
    public int getMaxScore()
    {
        return this.maxScore;
    }

    public void setMaxScore(int maxScore)
    {
        this.maxScore = maxScore;
    }
    public int getCurrentFightStar()
    {
        return this.currentFightStar;
    }

    public void setCurrentFightStar(int currentFightStar)
    {
        this.currentFightStar = currentFightStar;
    }
    public int getHistoryMaxFightStar()
    {
        return this.historyMaxFightStar;
    }

    public void setHistoryMaxFightStar(int historyMaxFightStar)
    {
        this.historyMaxFightStar = historyMaxFightStar;
    }
    public int getRoleLevelBeforeFight()
    {
        return this.roleLevelBeforeFight;
    }

    public void setRoleLevelBeforeFight(int roleLevelBeforeFight)
    {
        this.roleLevelBeforeFight = roleLevelBeforeFight;
    }
    public int getRoleLevelAfterFight()
    {
        return this.roleLevelAfterFight;
    }

    public void setRoleLevelAfterFight(int roleLevelAfterFight)
    {
        this.roleLevelAfterFight = roleLevelAfterFight;
    }
    public int getForceBeforeUpgrade()
    {
        return this.forceBeforeUpgrade;
    }

    public void setForceBeforeUpgrade(int forceBeforeUpgrade)
    {
        this.forceBeforeUpgrade = forceBeforeUpgrade;
    }
    public int getForceAfterUpgrade()
    {
        return this.forceAfterUpgrade;
    }

    public void setForceAfterUpgrade(int forceAfterUpgrade)
    {
        this.forceAfterUpgrade = forceAfterUpgrade;
    }
    public int getForceMaxBeforeUpgrade()
    {
        return this.forceMaxBeforeUpgrade;
    }

    public void setForceMaxBeforeUpgrade(int forceMaxBeforeUpgrade)
    {
        this.forceMaxBeforeUpgrade = forceMaxBeforeUpgrade;
    }
    public int getForceMaxAfterUpgrade()
    {
        return this.forceMaxAfterUpgrade;
    }

    public void setForceMaxAfterUpgrade(int forceMaxAfterUpgrade)
    {
        this.forceMaxAfterUpgrade = forceMaxAfterUpgrade;
    }
    public int getHeroMaxLevelBeforeUpgrade()
    {
        return this.heroMaxLevelBeforeUpgrade;
    }

    public void setHeroMaxLevelBeforeUpgrade(int heroMaxLevelBeforeUpgrade)
    {
        this.heroMaxLevelBeforeUpgrade = heroMaxLevelBeforeUpgrade;
    }
    public int getHeroMaxLevelAfterUpgrade()
    {
        return this.heroMaxLevelAfterUpgrade;
    }

    public void setHeroMaxLevelAfterUpgrade(int heroMaxLevelAfterUpgrade)
    {
        this.heroMaxLevelAfterUpgrade = heroMaxLevelAfterUpgrade;
    }
    public float getRoleExpPercentBeforeFight()
    {
        return this.roleExpPercentBeforeFight;
    }

    /// <summary>
    /// A float parameter accepts int and long arguments implicitly, but a double needs an explicit
    /// cast, for example setRoleExpPercentBeforeFight((float)0.5) or passing 0.5f.
    /// </summary>
    public void setRoleExpPercentBeforeFight(float roleExpPercentBeforeFight)
    {
        this.roleExpPercentBeforeFight = roleExpPercentBeforeFight;
    }
    public float getRoleExpPercentAfterFight()
    {
        return this.roleExpPercentAfterFight;
    }

    public void setRoleExpPercentAfterFight(float roleExpPercentAfterFight)
    {
        this.roleExpPercentAfterFight = roleExpPercentAfterFight;
    }
    public byte getBeforeStage()
    {
        return this.beforeStage;
    }

    public void setBeforeStage(byte beforeStage)
    {
        this.beforeStage = beforeStage;
    }
    public int getBeforestageRank()
    {
        return this.beforestageRank;
    }

    public void setBeforestageRank(int beforestageRank)
    {
        this.beforestageRank = beforestageRank;
    }
    public byte getCurrStage()
    {
        return this.currStage;
    }

    public void setCurrStage(byte currStage)
    {
        this.currStage = currStage;
    }
    public int getCurrStageRank()
    {
        return this.currStageRank;
    }

    public void setCurrStageRank(int currStageRank)
    {
        this.currStageRank = currStageRank;
    }
}
