/*
 * Holds one instance of each XML-backed configuration class and fills them from a dictionary of
 * raw XML strings keyed by each class's XmlName. Awake publishes the component through the static
 * _self, which getInstance and Instance both read. Init then stores the string dictionary and
 * starts a coroutine that creates the classes one per frame and hands each its text through the
 * Data setter. No Config call is made here, so classes with lazy parsing, such as ArenaFightXmlVO,
 * parse on their first lookup. After the last class is set up, the coroutine calls
 * SwitchLevel.Instance.Switch with "Login".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class XMLManager : MonoBehaviour
{
    /// <summary>
    /// The caller's dictionary itself is stored, not a copy, and it must hold an entry for every
    /// XmlName read in InitConfigClass.
    /// </summary>
    private Dictionary<string, string> mDataDic;
    public static bool isDebugMode = false;

    /// <summary>
    /// These fields stay null until InitConfigClass reaches them, so code that reads them through
    /// Instance before loading ends gets null.
    /// </summary>
    public TextXmlVO TextXmlClass;
    public CarbonXmlVO CarbonXmlClass;
    public SoldierInfoXmlVO SoldierInfoXmlClass;
    public ItemXmlVO ItemXmlClass;
    public TroopsXmlVO TroopsXmlClass;
    public SkillConfigXmlVO SkillConfigXmlClass;
    public SpecialSkillConfigXmlVO SpecialSkillConfigXmlClass;
    public UpdateRequirementsXmlVO UpdateRequirementsXmlClass;
    public TroopConfigXmlVO TroopConfigXmlClass;
    public CityRequireLevelXmlVO CityRequireLevelClass;
    public HeroXmlVO HeroXmlVOClass;
    public HeroSkillXmlVO HeroSkillXmlClass;
    public ErrorCodeXmlVO ErrorCodeXmlClass;
    public PromptCodeXmlVO PromptCodeXmlClass;
    public HitEffectXmlVO HitEffectXmlClass;
    public EnemyItemXmlVO EnemyItemXmlClass;
    public HeroUpgradeXmlVO HeroUpgradeXmlClass;
    public FightProXmlVO FightProXmlClass;
    /// <summary>
    /// Created in Init rather than in InitConfigClass, and given no XML text here.
    /// </summary>
    public RandomNameLoader FightLoadXml;
    public TroopResConfigXmlVO TroopResConfigXmlClass;
    public MonsterXmlVO MonsterXmlClass;
    public MixFormulaXmlVO MixFormulaXmlClass;
    public RandomNameXmlVO RandomNameXmlClass;
    public HeroExcludeXmlVO HeroExcludeXmlClass;
    public SettingsXmlVO SettingsXmlClass;
    public HeroResConfigXmlVO HeroResXmlClass;
    public ObjectPoolXmlVO ObjectPoolXmlClass;
    public ChargeItemXmlVO ChargeItemXMLClass;
    public LocalizationXmlVO LocalizationXmlClass;
    public PatchResConfigXmlVO PatchResConfigXmlClass;
    public HeroBuffSkillXmlVO HeroBuffSkillClass;
    public HeroSkillConfigXmlVO HeroSkillConfigClass;
    public HeroColorConfigXmlVO HeroColorConfigClass;
    public RandomNameSettingXmlVO RandomNameSettingsClass;
    public TipsXmlVO TipsClass;
    public EnemyInitiativeXmlVO EnemyInitiativeClass;
    public MesteryBlessXmlVO MesteryBlessClass;
    public InfiniteItemXmlVO InfiniteItemClass;
    public PlotXmlVO PlotXmlClass;
    public PlotTriggerXmlVO PlotTriggerXmlClass;
    public BossSkillConfigXmlVO BossSkillConfigXmlClass;
    public VersionXmlVO VersionXmlClass;
    public EquipXmlVO EquipXmlClass;
    public PropXmlVO PropXmlClass;
    public CarbonStarExchangeXmlVO CarbonStarExchangeXmlClass;
    public ProtocolContentXmlVO ProtocolContentXmlClass;
    public InfiniteFightXmlVO InfiniteFightXmlClass;
    public InitBallXmlVO InitBallXmlClass;
    public FragmentXmlVO FragmentXmlClass;
    public DragonFightXmlVO DragonFightXmlClass;
    public EquipMixFormulaXmlVO EquipMixFormulaXmlClass;
    public InfiniteRankRewardXmlVO InfiniteRankRewardXmlClass;
    public FightConfigXmlVO FightConfigXmlClass;
    public UserGuideXmlVO UserGuideXmlClass;
    public UserGuideTriggerXmlVO UserGuideTriggerXmlClass;
    public ArenaFightXmlVO ArenaFightXmlClass;
    public ArenaGymRankRewardXmlVO ArenaGymRankRewardXmlClass;
    public RobotFightXmlVO RobotFightXmlClass;
    public GymScoreStageXmlVO GymScoreStageClass;

    /// <summary>
    /// 单例
    /// </summary>
    public static XMLManager _self = null;
    /// <summary>
    /// Each Awake overwrites _self, so with more than one XMLManager the last one to wake is
    /// returned. Before any Awake, Instance and getInstance return null.
    /// </summary>
    void Awake()
    {
        _self = this;
    }
    /// <summary>
    /// Returns the same _self as Instance; both are plain reads that neither find nor create a
    /// component.
    /// </summary>
    public static XMLManager getInstance()
    {
        return _self;
    }

    public static XMLManager Instance
    {
        get
        {
            return _self;
        }
    }


    /// <summary>
    /// Calling Init again replaces mDataDic and starts another coroutine that recreates every class
    /// from the new data, while the first may still be running.
    /// </summary>
    public void Init(Dictionary<string, string> data)
    {
        FightLoadXml = new RandomNameLoader();
        mDataDic = data;
        // StartCoroutine ties the loading to this component, so deactivating or destroying its
        // GameObject stops it part way.
        StartCoroutine(InitConfigClass());
    }
    /// <summary>
    /// Each yield return null pauses until the next frame, so setup is spread over one frame per
    /// class instead of blocking a single frame. The order here is the order in which the fields
    /// become non-null.
    /// </summary>
    IEnumerator InitConfigClass()
    {
        // This first pause means nothing is created in the frame in which Init was called.
        yield return null;
        CarbonXmlClass = new CarbonXmlVO();
        // A missing key throws KeyNotFoundException, which ends the coroutine: later fields stay
        // null and the Login switch at the end never runs.
        CarbonXmlClass.Data = mDataDic[CarbonXmlClass.XmlName];
        yield return null;
        TextXmlClass = new TextXmlVO();
        TextXmlClass.Data = mDataDic[TextXmlClass.XmlName];
        yield return null;
        SoldierInfoXmlClass = new SoldierInfoXmlVO();
        SoldierInfoXmlClass.Data = mDataDic[SoldierInfoXmlClass.XmlName];
        yield return null;
        ItemXmlClass = new ItemXmlVO();
        ItemXmlClass.Data = mDataDic[ItemXmlClass.XmlName];
        yield return null;
        TroopsXmlClass = new TroopsXmlVO();
        TroopsXmlClass.Data = mDataDic[TroopsXmlClass.XmlName];
        yield return null;
        SkillConfigXmlClass = new SkillConfigXmlVO();
        SkillConfigXmlClass.Data = mDataDic[SkillConfigXmlClass.XmlName];
        yield return null;
        SpecialSkillConfigXmlClass = new SpecialSkillConfigXmlVO();
        SpecialSkillConfigXmlClass.Data = mDataDic[SpecialSkillConfigXmlClass.XmlName];
        yield return null;
        UpdateRequirementsXmlClass = new UpdateRequirementsXmlVO();
        UpdateRequirementsXmlClass.Data = mDataDic[UpdateRequirementsXmlClass.XmlName];
        yield return null;
        TroopConfigXmlClass = new TroopConfigXmlVO();
        TroopConfigXmlClass.Data = mDataDic[TroopConfigXmlClass.XmlName];
        yield return null;
        CityRequireLevelClass = new CityRequireLevelXmlVO();
        CityRequireLevelClass.Data = mDataDic[CityRequireLevelClass.XmlName];
        yield return null;
        HeroXmlVOClass = new HeroXmlVO();
        HeroXmlVOClass.Data = mDataDic[HeroXmlVOClass.XmlName];
        yield return null;
        HeroSkillXmlClass = new HeroSkillXmlVO();
        HeroSkillXmlClass.Data = mDataDic[HeroSkillXmlClass.XmlName];
        yield return null;
        ErrorCodeXmlClass = new ErrorCodeXmlVO();
        ErrorCodeXmlClass.Data = mDataDic[ErrorCodeXmlClass.XmlName];
        yield return null;
        PromptCodeXmlClass = new PromptCodeXmlVO();
        PromptCodeXmlClass.Data = mDataDic[PromptCodeXmlClass.XmlName];
        yield return null;
        HitEffectXmlClass = new HitEffectXmlVO();
        HitEffectXmlClass.Data = mDataDic[HitEffectXmlClass.XmlName];
        yield return null;
        EnemyItemXmlClass = new EnemyItemXmlVO();
        EnemyItemXmlClass.Data = mDataDic[EnemyItemXmlClass.XmlName];
        yield return null;
        HeroUpgradeXmlClass = new HeroUpgradeXmlVO();
        HeroUpgradeXmlClass.Data = mDataDic[HeroUpgradeXmlClass.XmlName];
        yield return null;
        FightProXmlClass = new FightProXmlVO();
        FightProXmlClass.Data = mDataDic[FightProXmlClass.XmlName];
        yield return null;
        TroopResConfigXmlClass = new TroopResConfigXmlVO();
        TroopResConfigXmlClass.Data = mDataDic[TroopResConfigXmlClass.XmlName];
        yield return null;
        MonsterXmlClass = new MonsterXmlVO();
        MonsterXmlClass.Data = mDataDic[MonsterXmlClass.XmlName];
        yield return null;
        MixFormulaXmlClass = new MixFormulaXmlVO();
        MixFormulaXmlClass.Data = mDataDic[MixFormulaXmlClass.XmlName];
        yield return null;
        HeroExcludeXmlClass = new HeroExcludeXmlVO();
        HeroExcludeXmlClass.Data = mDataDic[HeroExcludeXmlClass.XmlName];
        yield return null;
        SettingsXmlClass = new SettingsXmlVO();
        SettingsXmlClass.Data = mDataDic[SettingsXmlClass.XmlName];
        yield return null;
        HeroResXmlClass = new HeroResConfigXmlVO();
        HeroResXmlClass.Data = mDataDic[HeroResXmlClass.XmlName];
        yield return null;
        ObjectPoolXmlClass = new ObjectPoolXmlVO();
        ObjectPoolXmlClass.Data = mDataDic[ObjectPoolXmlClass.XmlName];
        yield return null;
        ChargeItemXMLClass = new ChargeItemXmlVO();
        ChargeItemXMLClass.Data = mDataDic[ChargeItemXMLClass.XmlName];
        yield return null;
        PatchResConfigXmlClass = new PatchResConfigXmlVO();
        PatchResConfigXmlClass.Data = mDataDic[PatchResConfigXmlClass.XmlName];
        yield return null;
        // No text from mDataDic is assigned to this one, so it needs no entry in the dictionary.
        LocalizationXmlClass = new LocalizationXmlVO();//需要提前加载
        yield return null;
        HeroBuffSkillClass = new HeroBuffSkillXmlVO();
        HeroBuffSkillClass.Data = mDataDic[HeroBuffSkillClass.XmlName];
        yield return null;
        HeroSkillConfigClass = new HeroSkillConfigXmlVO();
        HeroSkillConfigClass.Data = mDataDic[HeroSkillConfigClass.XmlName];
        yield return null;
        HeroColorConfigClass = new HeroColorConfigXmlVO();
        HeroColorConfigClass.Data = mDataDic[HeroColorConfigClass.XmlName];
        yield return null;
        RandomNameSettingsClass = new RandomNameSettingXmlVO();
        RandomNameSettingsClass.Data = mDataDic[RandomNameSettingsClass.XmlName];
        yield return null;
        EnemyInitiativeClass = new EnemyInitiativeXmlVO();
        EnemyInitiativeClass.Data = mDataDic[EnemyInitiativeClass.XmlName];
        yield return null;
        TipsClass = new TipsXmlVO();
        TipsClass.Data = mDataDic[TipsClass.XmlName];
        yield return null;
        MesteryBlessClass = new MesteryBlessXmlVO();
        MesteryBlessClass.Data = mDataDic[MesteryBlessClass.XmlName];
        yield return null;
        InfiniteItemClass = new InfiniteItemXmlVO();
        InfiniteItemClass.Data = mDataDic[InfiniteItemClass.XmlName];
        yield return null;
        PlotXmlClass = new PlotXmlVO();
        PlotXmlClass.Data = mDataDic[PlotXmlClass.XmlName];
        yield return null;
        PlotTriggerXmlClass = new PlotTriggerXmlVO();
        PlotTriggerXmlClass.Data = mDataDic[PlotTriggerXmlClass.XmlName];
        yield return null;
        // Fetched under XmlName "BossSkillConfig", which matches the literal root that
        // BossSkillConfigXmlVO's Config queries.
        BossSkillConfigXmlClass = new BossSkillConfigXmlVO();
        BossSkillConfigXmlClass.Data = mDataDic[BossSkillConfigXmlClass.XmlName];
        yield return null;
        VersionXmlClass = new VersionXmlVO();
        VersionXmlClass.Data = mDataDic[VersionXmlClass.XmlName];
        yield return null;
        EquipXmlClass = new EquipXmlVO();
        EquipXmlClass.Data = mDataDic[EquipXmlClass.XmlName];
        yield return null;
        PropXmlClass = new PropXmlVO();
        PropXmlClass.Data = mDataDic[PropXmlClass.XmlName];
        yield return null;
        CarbonStarExchangeXmlClass = new CarbonStarExchangeXmlVO();
        // XmlName is read from the instance just created, so the key is its initializer value
        // "CarbonStarExchange". That class's Config queries a CarbonStarExchangeHero root, so this
        // entry's XML must use that root element.
        CarbonStarExchangeXmlClass.Data = mDataDic[CarbonStarExchangeXmlClass.XmlName];
        yield return null;
        ProtocolContentXmlClass = new ProtocolContentXmlVO();
        ProtocolContentXmlClass.Data = mDataDic[ProtocolContentXmlClass.XmlName];
        yield return null;
        InfiniteFightXmlClass = new InfiniteFightXmlVO();
        InfiniteFightXmlClass.Data = mDataDic[InfiniteFightXmlClass.XmlName];
        yield return null;
        InitBallXmlClass = new InitBallXmlVO();
        InitBallXmlClass.Data = mDataDic[InitBallXmlClass.XmlName];
        yield return null;
        FragmentXmlClass = new FragmentXmlVO();
        FragmentXmlClass.Data = mDataDic[FragmentXmlClass.XmlName];
        yield return null;
        DragonFightXmlClass = new DragonFightXmlVO();
        DragonFightXmlClass.Data = mDataDic[DragonFightXmlClass.XmlName];
        yield return null;
        EquipMixFormulaXmlClass = new EquipMixFormulaXmlVO();
        EquipMixFormulaXmlClass.Data = mDataDic[EquipMixFormulaXmlClass.XmlName];
        yield return null;
        InfiniteRankRewardXmlClass = new InfiniteRankRewardXmlVO();
        InfiniteRankRewardXmlClass.Data = mDataDic[InfiniteRankRewardXmlClass.XmlName];
        yield return null;
        FightConfigXmlClass = new FightConfigXmlVO();
        FightConfigXmlClass.Data = mDataDic[FightConfigXmlClass.XmlName];
        yield return null;
        UserGuideXmlClass = new UserGuideXmlVO();
        UserGuideXmlClass.Data = mDataDic[UserGuideXmlClass.XmlName];
        yield return null;
        UserGuideTriggerXmlClass = new UserGuideTriggerXmlVO();
        UserGuideTriggerXmlClass.Data = mDataDic[UserGuideTriggerXmlClass.XmlName];
        yield return null;
        ArenaGymRankRewardXmlClass = new ArenaGymRankRewardXmlVO();
        // ArenaGymRankRewardXmlVO is fetched under its XmlName "ArenaLevelRankReward", not under
        // its class name, so the data dictionary must use that key.
        ArenaGymRankRewardXmlClass.Data = mDataDic[ArenaGymRankRewardXmlClass.XmlName];
        yield return null;
        RobotFightXmlClass = new RobotFightXmlVO();
        RobotFightXmlClass.Data = mDataDic[RobotFightXmlClass.XmlName];
        yield return null;
        ArenaFightXmlClass = new ArenaFightXmlVO();
        // ArenaFightXmlVO's Data setter only stores the string, so malformed XML or a missing
        // attribute in this entry throws later, from Config on the first GetArenaWaveInfo call,
        // not in this coroutine.
        ArenaFightXmlClass.Data = mDataDic[ArenaFightXmlClass.XmlName];
        yield return null;
        // No pause follows the last class, so the scene switch runs in the same frame this class
        // is created.
        GymScoreStageClass = new GymScoreStageXmlVO();
        GymScoreStageClass.Data = mDataDic[GymScoreStageClass.XmlName];
        // Reached only when every mDataDic lookup above has succeeded, so by the time Login is
        // requested every class given Data above holds its text.
        SwitchLevel.Instance.Switch("Login");
    }
}
