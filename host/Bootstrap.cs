using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The boot step the game's first scene runs: the texts first, because the Login screen reads them
/// at once, then every config table through ResourcesManager into XMLManager.Init, which ends in the
/// switch to Login. It also adds FightProxy to the persistent boot object. In bundle mode it first
/// moves the packaged bundles (Bundles/ beside the program) into persistent storage, where
/// DownloadManager reads them, loads the module list (LoadAsset) and the tables' module "Config".
/// </summary>
public class Bootstrap : MonoBehaviour
{
    /// <summary>The XmlName of each table XMLManager.Init reads.</summary>
    static readonly string[] Tables =
    {
        "Carbon", "Text", "SoldierSkill", "Item", "Troops", "SkillConfig", "SpecialSkillConfig", "UpdateRequirements",
        "TroopConfig", "CityRequireLevel", "Hero", "HeroSkill", "ErrorCode", "PromptCode", "HitEffect", "EnemyItem",
        "HeroUpgrade", "FightPro", "TroopResConfig", "Monster", "MixFormula", "HeroExclude", "Settings", "HeroResConfig",
        "ObjectPool", "ChargeItem", "HeroPatch", "HeroBuffSkill", "HeroSkillConfig", "HeroColorConfig",
        "RandomNameSettings", "enemyInitiativeSkill", "Tips", "MysteryBless", "InfiniteItem", "Plot", "PlotTrigger",
        "BossSkillConfig", "Versions", "Equip", "Props", "CarbonStarExchange", "ProtocolContent", "InfiniteFight",
        "InitBall", "Fragment", "DragonFight", "EquipMixFormula", "InfiniteRankReward", "FightConfig", "UserGuide",
        "UserGuideTrigger", "ArenaLevelRankReward", "RobotFight", "ArenaFight", "GymScoreStage",
    };

    void Start()
    {
        // FightProxy stays with GameConfig's object; added at run time, so that the stage screen it
        // points at (SCU) stays unset until that scene sets it.
        gameObject.AddComponent<FightProxy>();
        if (COMMDEF.IS_ASSETBUNDLE_LOAD)
        {
            MoveBundles(Path.Combine(AppContext.BaseDirectory, "Bundles"), Application.persistentDataPath);
            DownloadManager.Instance.LoadAssetData(delegate
            {
                DownloadManager.Instance.LoadMoudleAsset("Config", LoadTables);
            });
        }
        else
        {
            LoadTables();
        }
    }

    static void MoveBundles(string from, string to)
    {
        foreach (string file in Directory.GetFiles(from, "*.unity3d", SearchOption.AllDirectories))
        {
            string target = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }

    void LoadTables(params object[] args)
    {
        LocalizationManager.Instance.Init();
        Dictionary<string, string> data = new Dictionary<string, string>();
        foreach (string name in Tables)
        {
            data[name] = ResourcesManager.Instance.LoadConfigXML(name).text;
        }
        XMLManager.Instance.Init(data);
    }
}
