/*
 * Plays the fight's skill and mana-orb visuals from one scene component that other code reaches
 * through Instance. Most effects follow one cycle. The method looks up the skill's
 * HeroSkillConfigData by heroSkillData.No and takes an object from ObjectPool by its path string,
 * or builds a root with a HeroSkill child that carries a Soldier2D. It places the object with
 * config offsets multiplied by ScreenAutoManager's scale, then plays it in place or flies it with
 * iTween. Completion methods are named in iTween hashes or registered on Soldier2D and EffectN
 * components; they return roots to the pool and re-dispatch the EffectN events under the same
 * names from this dispatcher. The boss chain in the last region builds fresh objects for each
 * stage, keeps its state in a CommonDataHost list and destroys its objects instead of pooling
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from ClientEventDispatcher so that events from many short-lived pooled EffectN
/// components are re-dispatched from one object. Subscribers register once on Instance instead of
/// on each effect.
/// </summary>
public class FightEffectManager : ClientEventDispatcher
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy. If two managers wake, the one that wakes last
    /// replaces the first.
    /// </summary>
    private static FightEffectManager _instance = null;
    /// <summary>
    /// Resource path of the mana orb. New orbs are given this string as their name, and it is the
    /// key both PlayMPEffect overloads pass to InPool and GetPool, so the two overloads share one
    /// set of pooled orbs.
    /// </summary>
    public const string EffectMP = "Fight/HeroSkill/AddMp_1";
    /// <summary>
    /// Scene node under which NGUITools.AddChild builds every new effect root. Many methods also
    /// re-parent instantiated particles and pooled roots here, so it must be assigned before any
    /// Play method runs. OnDestroy sets it to null.
    /// </summary>
    public GameObject parent;

    /// <summary>
    /// 静态实例对象
    /// </summary>
    internal static FightEffectManager Instance
    {
        // Returns null until Awake has run and again after OnDestroy, so a caller in another Awake
        // can see null depending on script execution order.
        get { return _instance; }
    }

    /// <summary>
    /// 覆盖类的Awake方法
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 方向
    /// </summary>
    public Vector3 GetAngles(Vector3 p1, Vector3 p2)
    {
        // Gives a rotation about z only, built from the vector that points from p2 back to p1,
        // with 90 degrees added to the Atan2 angle. Callers pass (start, end). For a start at
        // (0,0) and an end at (100,0): dx is -100 and dy is 0, Atan2 gives 180 degrees, and the
        // result is (0,0,270). The z values of the points are never read.
        float _x = p1.x - p2.x;
        float _y = p1.y - p2.y;
        float _z = Mathf.Atan2(_y, _x);
        Vector3 v = new Vector3(0, 0, _z * Mathf.Rad2Deg + 90);
        return v;
    }

    /// <summary>
    /// Flies one mana orb from startPoints to endPoints in 0.5 seconds and credits addMp energy to
    /// heroId through a separate timer instead of the tween callback. The orb is reused from the
    /// EffectMP pool, or instantiated from the asset FightPreloadManager has preloaded.
    /// </summary>
    public void PlayMPEffect(long heroId, Vector3 startPoints, Vector3 endPoints, int addMp)
    {
        GameObject go = null;
        if (ObjectPool.Instance.InPool(EffectMP))
        {
            go = ObjectPool.Instance.GetPool(EffectMP);
        }
        else
        {
            GameObject res = FightPreloadManager.Instance.GetMp();
            // With an empty pool and no preloaded orb, the method returns before the coroutine
            // starts, so the hero gets no energy either.
            if (res == null) return;
            go = Instantiate(res) as GameObject;
            go.name = EffectMP;
        }
        // Both ends of the flight are pinned to z -100, so only x and y of the caller's points
        // matter and every orb travels at the same depth.
        go.transform.position = new Vector3(startPoints.x, startPoints.y, -100);
        Dictionary<string, object> data = new Dictionary<string, object>();
        // onMoveComplete reads the orb back under the key gameObject; the key here and the key
        // there must match.
        data.Add("gameObject", go);
        Vector3 position = new Vector3(endPoints.x, endPoints.y, -100);

        // iTween finds onMoveComplete by name on this.gameObject and passes it the data
        // dictionary. Renaming that method stops orbs from returning to the pool, and the compiler
        // does not catch it.
        iTween.MoveTo(go, iTween.Hash(
           "time", 0.5f,
           "position", position,
           "oncomplete", "onMoveComplete",
           "oncompletetarget", this.gameObject,
           "oncompleteparams", data,
           "easeType", iTween.EaseType.linear));

        // The energy is credited after 0.6 seconds, just after the 0.5 second flight. It runs on
        // its own timer, independently of the tween's completion callback.
        StartCoroutine(EndFlyMp(heroId, addMp));
    }

    IEnumerator EndFlyMp(long heroId, int count)
    {
        yield return new WaitForSeconds(0.6f);
        FightDataService.Instance.HeroAddEnergy(heroId, count);
    }

    /// <summary>
    /// Same orb flight as the first overload, without the energy step. The parameters come in a
    /// different order, with mp between the two points.
    /// </summary>
    public void PlayMPEffect(Vector3 startPoint, int mp, Vector3 endPoint)
    {
        GameObject go = null;
        if (ObjectPool.Instance.InPool(EffectMP))
        {
            go = ObjectPool.Instance.GetPool(EffectMP);
        }
        else
        {
            GameObject res = FightPreloadManager.Instance.GetMp();
            if (res == null) return;
            go = Instantiate(res) as GameObject;
            go.name = EffectMP;
        }
        go.transform.position = new Vector3(startPoint.x, startPoint.y, -100);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("gameObject", go);
        data.Add("mp", mp);
        Vector3 position = new Vector3(endPoint.x, endPoint.y, -100);

        iTween.MoveTo(go, iTween.Hash(
           "time", 0.5f,
           "position", position,
           "oncomplete", "onMoveComplete",
           "oncompletetarget", this.gameObject,
           "oncompleteparams", data,
           "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Shared tween completion for both orb overloads. It returns the orb to the pool, so the next
    /// PlayMPEffect takes the pooled orb instead of instantiating a new one.
    /// </summary>
    void onMoveComplete(Dictionary<string, object> p)
    {
        GameObject go = p["gameObject"] as GameObject;
        ObjectPool.Instance.AddPool(go);
    }

    #region PlayHeroSkill
    /// <summary>
    /// Chooses the cast stage by ezp.subType. Subtype 2 plays one Path1 cast animation at ezp.pos
    /// and subtype 3 plays three side by side; both start the hit stage after 0.2 seconds. Subtypes
    /// 0 and 1 skip the cast and start the hit stage after 0.01 seconds. Any other subtype plays
    /// nothing at all, not even a sound.
    /// </summary>
    public void PlayHeroSkill0(HeroSkillData heroSkillData, EffectParam0 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);
        int subType = ezp.subType;

        #region subType==2/3
        if (subType == 2)
        {
            string path = heroSkillData.Path1;
            string sound = heroSkillData.Sound1;
            FightSoundManager.Instance.PlaySound(sound, hscd.Sound1Delay);

            UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path);
            GameObject go = null;
            Soldier2D soldier2D = null;
            // A pooled root is expected to have the layout this method builds: the Soldier2D sits
            // on its first child, the HeroSkill node. The same layout is assumed wherever
            // GetChild(0) is used below.
            if (ObjectPool.Instance.InPool(path))
            {
                go = ObjectPool.Instance.GetPool(path);
                go.transform.position = ezp.pos;
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
            }
            else
            {
                // New roots get a HeroSkill child that carries the animation. The completion
                // handler can then pool the whole root by taking the Soldier2D's parent.
                go = NGUITools.AddChild(parent);
                go.name = path;
                GameObject heroSkill = NGUITools.AddChild(go);
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                // Offsets are config values multiplied by ScreenAutoManager's scale, so they keep
                // their proportion on other screens. For example, OffSet1X 40 at scale 1.5 moves
                // the effect 60 units right.
                go.transform.position = ezp.pos + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
                soldier2D = heroSkill.AddComponent<Soldier2D>();

                // One frame set named skill, with play count -1 (the count
                // GetHeroSkill60_PathX_Ready uses for its looping case) and ten total frames. The
                // Play call below must name this set.
                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
            }
            soldier2D.Play("skill");
            // Removing before adding means a pooled animation that is reused again holds the
            // handler only once. Without the remove, each reuse could register it again.
            soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete0);
            soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete0);

            StartCoroutine(IEffect0(0.2f, heroSkillData, ezp));
        }
        else if (subType == 3)
        {
            string path = heroSkillData.Path1;
            string sound = heroSkillData.Sound1;
            FightSoundManager.Instance.PlaySound(sound, hscd.Sound1Delay);

            // The three copies sit at (i - 1) times the scaled OffSet1X. With scale 1 and OffSet1X
            // 80, the x offsets around ezp.pos are -80, 0 and 80, and all three are raised by
            // OffSet1Y.
            for (int i = 0; i < 3; i++)
            {
                UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path);
                GameObject go = null;
                Soldier2D soldier2D = null;
                if (ObjectPool.Instance.InPool(path))
                {
                    go = ObjectPool.Instance.GetPool(path);
                    go.transform.position = new Vector3(ezp.pos.x + ScreenAutoManager.Instance.GetScale() * (i - 1) * hscd.OffSet1X, ezp.pos.y + ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, ezp.pos.z);
                    go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                    soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
                }
                else
                {
                    go = NGUITools.AddChild(parent);
                    go.name = path;
                    go.transform.position = new Vector3(ezp.pos.x + ScreenAutoManager.Instance.GetScale() * (i - 1) * hscd.OffSet1X, ezp.pos.y + ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, ezp.pos.z);
                    GameObject heroSkill = NGUITools.AddChild(go);
                    heroSkill.name = "HeroSkill";
                    go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                    soldier2D = heroSkill.AddComponent<Soldier2D>();

                    FrameVO fVO_Skill = new FrameVO();
                    fVO_Skill.FrameName = "skill";
                    fVO_Skill.FramePlayNum = -1;
                    fVO_Skill.FrameTotalNum = 10;
                    List<FrameVO> frames = new List<FrameVO>();
                    frames.Add(fVO_Skill);

                    soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                }
                soldier2D.Play("skill");
                soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete0);
                soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete0);
            }

            // All three casts share a single hit stage, started once after the loop.
            StartCoroutine(IEffect0(0.2f, heroSkillData, ezp));
        }
        #endregion
        //当前法术释放
        else if (subType == 0 || subType == 1)
        {
            StartCoroutine(IEffect0(0.01f, heroSkillData, ezp));
        }
    }
    /// <summary>
    /// Hit stage of type 0. After the delay it plays Sound2 once and spawns one Path2 animation per
    /// entry of ezp.tileList, at the matching ezp.posList entry, so posList must be at least as
    /// long as tileList. Only the first target gets an Effect0 holding ezp, so Event_0 is relayed
    /// once per cast, not once per tile. An empty tileList still plays the sound and the optional
    /// shake.
    /// </summary>
    IEnumerator IEffect0(float delay, HeroSkillData heroSkillData, EffectParam0 ezp)
    {
        yield return new WaitForSeconds(delay);

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);

        UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);
        for (int i = 0; i < ezp.tileList.Count; i++)
        {
            GameObject go = null;
            Soldier2D soldier2D = null;
            Effect0 eff0 = null;
            if (ObjectPool.Instance.InPool(path2))
            {
                go = ObjectPool.Instance.GetPool(path2);
                go.transform.position = ezp.posList[i] + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
                // Roots built for targets after the first get no Effect0, so a pooled root may
                // lack one. The component is added here when it is missing.
                if (i == 0)
                {
                    eff0 = go.GetComponent<Effect0>();
                    if (eff0 == null)
                    {
                        eff0 = go.AddComponent<Effect0>();
                    }
                }
            }
            else
            {
                go = NGUITools.AddChild(parent);
                go.name = path2;
                go.transform.position = ezp.posList[i] + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                GameObject heroSkill = NGUITools.AddChild(go);
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path2Frame, false);
                if (i == 0)
                {
                    eff0 = go.AddComponent<Effect0>();
                }
            }
            soldier2D.Play("skill");
            soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete0);
            soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete0);

            // eff0 is assigned only on the first pass, so the wiring must stay inside this index
            // check; on later passes eff0 is still null.
            if (i == 0)
            {
                eff0.SetEffectInfo(ezp);
                eff0.RemoveEventListener("Event_0", OnEffectDispatch0);
                eff0.AddEventListener("Event_0", OnEffectDispatch0);
            }
        }

        // One camera shake per cast when the skill data's IsShake is 1. The same check ends most
        // of the Play methods below.
        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Relays Event_0 from the Effect0 to subscribers on this manager. It unsubscribes first, so
    /// each SetEffectInfo on a reused Effect0 produces one relay.
    /// </summary>
    void OnEffectDispatch0(object sender, ClientEventArgs ca)
    {
        (sender as Effect0).RemoveEventListener("Event_0", OnEffectDispatch0);
        Instance.DispatchEvent("Event_0", ca);
    }

    /// <summary>
    /// End handler shared by the type-0 cast and hit animations. It unsubscribes and returns the
    /// root, the Soldier2D's parent, to the pool.
    /// </summary>
    void OnEffectComplete0(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete0);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    /// <summary>
    /// Projectile skill. It plays Sound1 and flies a Path1 animation from ezp.startPosition to
    /// ezp.endPosition over the config's FlyTime; OnFlyComplete1 then spawns the impact. When Path1
    /// is the empty string there is no projectile, and OnFlyComplete1 runs at once with null in the
    /// third slot.
    /// </summary>
    public void PlayHeroSkill1(HeroSkillData heroSkillData, EffectParam1 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path1 = heroSkillData.Path1;
        string sound1 = heroSkillData.Sound1;
        int isParticle1 = heroSkillData.IsParticle1;
        Vector3 point0 = ezp.startPosition;
        Vector3 point1 = ezp.endPosition;

        GameObject go = null;
        // The list layout is skill data, effect parameter, projectile. OnFlyComplete1 reads it
        // back by index, so order and count must stay in step with it.
        List<object> param = new List<object>();
        param.Add(heroSkillData);
        param.Add(ezp);
        // Only the empty string is tested, so a null Path1 still takes the flight branch.
        if (path1 != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);

            if (ObjectPool.Instance.InPool(path1))
            {
                go = ObjectPool.Instance.GetPool(path1);
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            else
            {
                UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                go = NGUITools.AddChild(parent);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = go.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                Soldier2D soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                soldier2D.Play("skill");

                go.name = path1;
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            param.Add(go);
            // Turns the projectile along its flight before it moves, using GetAngles from start to
            // end.
            Vector3 angles = GetAngles(point0, point1);
            go.transform.localEulerAngles = angles;
            // When the linear flight ends, iTween calls OnFlyComplete1 by name on this.gameObject
            // with the param list.
            iTween.MoveTo(go, iTween.Hash(
                "time", hscd.FlyTime,
                "position", point1,
                "oncomplete", "OnFlyComplete1",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", param,
                "easeType", iTween.EaseType.linear));
        }
        else
        {
            param.Add(go);
            // Goes straight to the impact stage with no flight, so the impact is built in one
            // place whether or not a projectile exists.
            OnFlyComplete1(param);
        }
    }

    /// <summary>
    /// Impact stage of type 1. It pools the projectile if there was one, places a Path2 animation
    /// at the end position plus the scaled OffSet2, reuses or adds an Effect1, and gives it ezp and
    /// Sound2. OnEffectDispatch1 relays Event_1 and later pools this impact.
    /// </summary>
    void OnFlyComplete1(List<object> param)
    {
        HeroSkillData heroSkillData = param[0] as HeroSkillData;
        EffectParam1 ezp = param[1] as EffectParam1;
        GameObject go = param[2] as GameObject;

        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        if (go != null)
        {
            ObjectPool.Instance.AddPool(go);
        }

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;
        int isParticle2 = heroSkillData.IsParticle2;
        Vector3 point0 = ezp.startPosition;
        Vector3 point1 = ezp.endPosition;

        GameObject effect1 = null;
        Effect1 eff1 = null;
        if (ObjectPool.Instance.InPool(path2))
        {
            effect1 = ObjectPool.Instance.GetPool(path2);
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            eff1 = effect1.GetComponent<Effect1>();
            if (eff1 == null)
            {
                eff1 = effect1.AddComponent<Effect1>();
            }
        }
        else
        {
            UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);

            effect1 = NGUITools.AddChild(parent);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = effect1.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            effect1.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            Soldier2D soldier2D = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill = new FrameVO();
            fVO_Skill.FrameName = "skill";
            fVO_Skill.FramePlayNum = -1;
            fVO_Skill.FrameTotalNum = 10;
            List<FrameVO> frames = new List<FrameVO>();
            frames.Add(fVO_Skill);

            soldier2D.Init(atlas, frames, hscd.Path2Frame, false);
            soldier2D.Play("skill");

            effect1.name = path2;
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            eff1 = effect1.AddComponent<Effect1>();
        }
        // Pooled objects keep their last transform, so the rotation is cleared here; the impact is
        // shown unrotated whatever direction the projectile came from.
        effect1.transform.localEulerAngles = Vector3.zero;
        // In this skill the impact sound is handed to Effect1 along with the parameter, instead of
        // being played by this method.
        eff1.SetEffectInfo(ezp, sound2);
        eff1.RemoveEventListener("Event_1", OnEffectDispatch1);
        eff1.AddEventListener("Event_1", OnEffectDispatch1);

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Relays every Event_1 and keeps listening while the parameter's continueTime is above zero.
    /// Once it is zero or less, the handler unsubscribes and returns the impact root to the pool.
    /// With continueTime 2 the listener stays; with 0 the first event is also the last one.
    /// </summary>
    void OnEffectDispatch1(object sender, ClientEventArgs ca)
    {
        EffectParam1 ep = ca.data as EffectParam1;
        Instance.DispatchEvent("Event_1", ca);
        if (ep.continueTime <= 0)
        {
            (sender as Effect1).RemoveEventListener("Event_1", OnEffectDispatch1);
            ObjectPool.Instance.AddPool((sender as Effect1).gameObject);
        }
    }

    /// <summary>
    /// Fires one Path1 projectile per entry of ezp.heros, each from ezp.startPosition to the
    /// matching ezp.endPositions entry, so endPositions must be at least as long as heros. Sound1
    /// plays only on the first pass. Each flight carries its own param list, whose fourth slot
    /// holds the hero for that projectile.
    /// </summary>
    public void PlayHeroSkill2(HeroSkillData heroSkillData, EffectParam2 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path1 = heroSkillData.Path1;
        string sound1 = heroSkillData.Sound1;
        int isParticle1 = heroSkillData.IsParticle1;
        Vector3 point0 = ezp.startPosition;
        List<Vector3> points = ezp.endPositions;
        int subType = ezp.subType;

        for (int i = 0; i < ezp.heros.Count; i++)
        {
            GameObject go = null;
            List<object> param = new List<object>();
            param.Add(heroSkillData);
            param.Add(ezp);
            if (i == 0)
            {
                FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);
            }
            if (ObjectPool.Instance.InPool(path1))
            {
                go = ObjectPool.Instance.GetPool(path1);
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            else
            {
                UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                go = NGUITools.AddChild(parent);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = go.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                Soldier2D soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                soldier2D.Play("skill");

                go.name = path1;
                go.transform.parent = parent.transform;
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            param.Add(go);
            // OnFlyComplete2 unboxes this entry with (int), so it must be a boxed int. A long or
            // any other type would throw InvalidCastException there.
            param.Add(ezp.heros[i]);
            Vector3 angles = GetAngles(point0, ezp.endPositions[i]);
            go.transform.localEulerAngles = angles;
            iTween.MoveTo(go, iTween.Hash(
                "time", hscd.FlyTime,
                "position", ezp.endPositions[i],
                "oncomplete", "OnFlyComplete2",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", param,
                "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Impact stage for each type-2 projectile. It pools the projectile, spawns Path2 at the
    /// landing point moved 100 units along -z, applies an optional tint and wires events by
    /// ezp.subType. Subtypes 1 and 5 also show a marker at the landing point and give the hero a
    /// timed buff through FightDataService.
    /// </summary>
    void OnFlyComplete2(List<object> param)
    {
        // The other impact stages add 0 to z; this one moves its effect 100 units along -z from
        // the landing point.
        float OFFSET_Z = -100.0f;
        HeroSkillData heroSkillData = param[0] as HeroSkillData;
        EffectParam2 ezp = param[1] as EffectParam2;
        int subType = ezp.subType;

        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);


        GameObject go = param[2] as GameObject;
        int heroid = (int)param[3];
        if (go != null)
        {
            ObjectPool.Instance.AddPool(go);
        }

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;
        int isParticle2 = heroSkillData.IsParticle2;
        int continueTime = heroSkillData.ContinueTime;
        string rgba = heroSkillData.Rgba;
        // The landing point is read from the projectile's transform, where the tween left it,
        // because each projectile had its own end position in ezp.
        Vector3 point1 = go.transform.position;

        GameObject effect1 = null;
        Effect2 eff2 = null;
        Soldier2D effect1Soldier2D = null;

        if (ObjectPool.Instance.InPool(path2))
        {
            effect1 = ObjectPool.Instance.GetPool(path2);
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, OFFSET_Z);
            eff2 = effect1.GetComponent<Effect2>();
            if (eff2 == null)
            {
                eff2 = effect1.AddComponent<Effect2>();
            }
            effect1Soldier2D = effect1.transform.GetChild(0).GetComponent<Soldier2D>();
        }
        else
        {
            UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);

            effect1 = NGUITools.AddChild(parent);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = effect1.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            effect1.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            effect1Soldier2D = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill = new FrameVO();
            fVO_Skill.FrameName = "skill";
            fVO_Skill.FramePlayNum = -1;
            fVO_Skill.FrameTotalNum = 10;
            List<FrameVO> frames = new List<FrameVO>();
            frames.Add(fVO_Skill);

            effect1Soldier2D.Init(atlas, frames, hscd.Path2Frame, false);
            effect1Soldier2D.Play("skill");

            effect1.name = path2;
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, OFFSET_Z);
            eff2 = effect1.AddComponent<Effect2>();
        }

        // Rgba sets the tint of the animation's UISprite. Null leaves the current colour, and an
        // empty string resets it to opaque white, since a pooled sprite keeps any earlier tint.
        // Anything else is split on commas and read as r,g,b,a bytes: 255,128,0,200 gives orange
        // at about 78 percent alpha. Fewer than four parts, or a value above 255, throws.
        if (rgba != null)
        {
            if (rgba == string.Empty)
            {
                effect1Soldier2D.transform.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
            else
            {
                string[] color = rgba.Split(',');
                effect1Soldier2D.transform.GetComponent<UISprite>().color = new Color32(byte.Parse(color[0]), byte.Parse(color[1]), byte.Parse(color[2]), byte.Parse(color[3]));
            }
        }

        // Subtypes 0 and 4 add their Event_2_0 listener without removing it first. They also pool
        // the root when the animation completes.
        if (subType == 0 || subType == 4)
        {
            eff2.SetEffectInfo(ezp, sound2, heroid);
            eff2.AddEventListener("Event_2_0", OnEffectDispatch2_0);
            effect1Soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete2);
        }
        else if (subType == 1 || subType == 5)
        {
            // Same value as heroid above; both are unboxed from the fourth param slot.
            int heroId = (int)param[3];
            eff2.SetEffectInfo(ezp, sound2, heroId);
            eff2.RemoveEventListener("Event_2_1", OnEffectDispatch2_1);
            eff2.AddEventListener("Event_2_1", OnEffectDispatch2_1);

            if (subType == 1)
            {
                // Subtype 1 gives the buff call a third argument of 1 and a fourth of 0; subtype 5
                // gives 2 and the skill's RanNum. In both cases the buff lasts ezp.continueTime.
                HPManager.Instance.ShowWD(point1);
                FightDataService.Instance.SetHeroSuperBuffForSeconds(heroId, ezp.continueTime, 1, 0);
            }
            else if (subType == 5)
            {
                HPManager.Instance.ShowYanYang(point1);
                FightDataService.Instance.SetHeroSuperBuffForSeconds(heroId, ezp.continueTime, 2, heroSkillData.RanNum);
            }
        }
        else if (subType == 2 || subType == 3)
        {
            // Subtypes 2 and 3 listen for two events. OnEffectDispatch2_0 relays Event_2_2_0, and
            // Event_2_2_1 ends the effect through OnEffectDispatch2_1.
            eff2.SetEffectInfo(ezp, sound2, heroid);
            eff2.RemoveEventListener("Event_2_2_0", OnEffectDispatch2_0);
            eff2.AddEventListener("Event_2_2_0", OnEffectDispatch2_0);
            eff2.RemoveEventListener("Event_2_2_1", OnEffectDispatch2_1);
            eff2.AddEventListener("Event_2_2_1", OnEffectDispatch2_1);
        }

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Expects ca.data to be a List&lt;object&gt; whose first item is the EffectParam2. It relays
    /// under Event_2_0 for subtypes 0 and 4, or under Event_2_2_0 for subtypes 2 and 3; any other
    /// subtype is not relayed.
    /// </summary>
    void OnEffectDispatch2_0(object sender, ClientEventArgs ca)
    {
        List<object> param = ca.data as List<object>;
        EffectParam2 ep = param[0] as EffectParam2;
        if (ep.subType == 0 || ep.subType == 4)
        {
            Instance.DispatchEvent("Event_2_0", ca);
        }
        else if (ep.subType == 2 || ep.subType == 3)
        {
            Instance.DispatchEvent("Event_2_2_0", ca);
        }
        (sender as Effect2).RemoveEventListener("Event_2_0", OnEffectDispatch2_0);
    }

    /// <summary>
    /// Ends a type-2 effect. Here ca.data is taken to be the EffectParam2 itself, not the list
    /// Event_2_0 carries. The Effect2 unsubscribes and its root returns to the pool; the event is
    /// not re-dispatched.
    /// </summary>
    void OnEffectDispatch2_1(object sender, ClientEventArgs ca)
    {
        EffectParam2 ep = ca.data as EffectParam2;
        (sender as Effect2).RemoveEventListener("Event_2_1", OnEffectDispatch2_1);
        ObjectPool.Instance.AddPool((sender as Effect2).gameObject);
    }

    /// <summary>
    /// Returns the root to the pool when a subtype 0 or 4 animation finishes; the root is the
    /// Soldier2D's parent.
    /// </summary>
    void OnEffectComplete2(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete2);
        ObjectPool.Instance.AddPool((sender as Soldier2D).gameObject.transform.parent.gameObject);
    }

    /// <summary>
    /// Projectile skill whose Path1 flight is a particle prefab when IsParticle1 is 1 and a sprite
    /// animation otherwise. Its impact in OnFlyComplete3 is always a particle prefab. An empty
    /// Path1 skips the flight and calls OnFlyComplete3 directly.
    /// </summary>
    public void PlayHeroSkill3(HeroSkillData heroSkillData, EffectParam3 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path1 = heroSkillData.Path1;
        string sound1 = heroSkillData.Sound1;
        int isParticle1 = heroSkillData.IsParticle1;
        Vector3 point0 = ezp.startPosition;
        Vector3 point1 = ezp.endPosition;

        GameObject go = null;
        List<object> param = new List<object>();
        param.Add(heroSkillData);
        param.Add(ezp);
        if (path1 != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);
            if (ObjectPool.Instance.InPool(path1))
            {
                go = ObjectPool.Instance.GetPool(path1);
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            else
            {
                // Instantiated particles are not created under parent, so the lines after this
                // branch re-parent them. They also give the new object the same path string the
                // pool check used.
                if (isParticle1 == 1)
                {
                    GameObject prefab = FightPreloadManager.Instance.GetParticle(path1);
                    go = Instantiate(prefab) as GameObject;
                }
                else
                {
                    UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                    go = NGUITools.AddChild(parent);
                    GameObject heroSkill = new GameObject("HeroSkill");
                    heroSkill.transform.parent = go.transform;
                    heroSkill.name = "HeroSkill";
                    heroSkill.transform.localPosition = Vector3.zero;
                    go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                    Soldier2D soldier2D = heroSkill.AddComponent<Soldier2D>();

                    FrameVO fVO_Skill = new FrameVO();
                    fVO_Skill.FrameName = "skill";
                    fVO_Skill.FramePlayNum = -1;
                    fVO_Skill.FrameTotalNum = 10;
                    List<FrameVO> frames = new List<FrameVO>();
                    frames.Add(fVO_Skill);

                    soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                    soldier2D.Play("skill");
                }
                go.name = path1;
                go.transform.parent = parent.transform;
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            param.Add(go);
            Vector3 angles = GetAngles(point0, point1);
            go.transform.localEulerAngles = angles;
            iTween.MoveTo(go, iTween.Hash(
                "time", hscd.FlyTime,
                "position", point1,
                "oncomplete", "OnFlyComplete3",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", param,
                "easeType", iTween.EaseType.linear));
        }
        else
        {
            param.Add(go);
            OnFlyComplete3(param);
        }
    }

    /// <summary>
    /// Impact of type 3. It pools the projectile, then takes a Path2 particle from the pool or
    /// instantiates FightPreloadManager's prefab, and hands it ezp and Sound2 through Effect3.
    /// Subtype 0 also relays Event_3_0. Every subtype listens for Event_3_1, whose handler pools
    /// the particle once the effect's time is over.
    /// </summary>
    void OnFlyComplete3(List<object> param)
    {
        HeroSkillData heroSkillData = param[0] as HeroSkillData;
        EffectParam3 ezp = param[1] as EffectParam3;
        GameObject go = param[2] as GameObject;
        if (go != null)
        {
            ObjectPool.Instance.AddPool(go);
        }

        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;
        int isParticle2 = heroSkillData.IsParticle2;
        Vector3 point0 = ezp.startPosition;
        Vector3 point1 = ezp.endPosition;

        Effect3 eff3 = null;

        GameObject prefab = FightPreloadManager.Instance.GetParticle(path2);
        GameObject effect1 = null;
        if (ObjectPool.Instance.InPool(path2))
        {
            effect1 = ObjectPool.Instance.GetPool(path2);
            // A pooled particle is expected to carry the Effect3 it got when first built, because
            // the GetComponent result is used below without a null check.
            eff3 = effect1.GetComponent<Effect3>();
        }
        else
        {
            effect1 = Instantiate(prefab) as GameObject;
            effect1.name = path2;
            eff3 = effect1.AddComponent<Effect3>();
        }

        // Parent and position are set for both branches, because a freshly instantiated particle
        // starts outside the parent node.
        effect1.transform.parent = parent.transform;
        effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
        eff3.SetEffectInfo(ezp, sound2);
        if (ezp.subType == 0)
        {
            eff3.RemoveEventListener("Event_3_0", OnEffectDispatch3_0);
            eff3.AddEventListener("Event_3_0", OnEffectDispatch3_0);
        }
        eff3.RemoveEventListener("Event_3_1", OnEffectDispatch3_1);
        eff3.AddEventListener("Event_3_1", OnEffectDispatch3_1);
        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Relays the first Event_3_0, then stops listening to that Effect3.
    /// </summary>
    void OnEffectDispatch3_0(object sender, ClientEventArgs ca)
    {
        EffectParam3 ep = ca.data as EffectParam3;
        Instance.DispatchEvent("Event_3_0", ca);
        (sender as Effect3).RemoveEventListener("Event_3_0", OnEffectDispatch3_0);
    }

    /// <summary>
    /// When continueTime is zero or less, this handler unsubscribes and pools before it relays.
    /// Listeners of the final Event_3_1 therefore run after the object is back in the pool; earlier
    /// events are relayed while the effect is still active.
    /// </summary>
    void OnEffectDispatch3_1(object sender, ClientEventArgs ca)
    {
        EffectParam3 ep = ca.data as EffectParam3;
        if (ep.continueTime <= 0)
        {
            (sender as Effect3).RemoveEventListener("Event_3_1", OnEffectDispatch3_1);
            ObjectPool.Instance.AddPool((sender as Effect3).gameObject);
        }
        Instance.DispatchEvent("Event_3_1", ca);
    }

    /// <summary>
    /// Same flight stage as type 3: a particle or sprite projectile, skipped when Path1 is empty.
    /// It hands over to OnFlyComplete4.
    /// </summary>
    public void PlayHeroSkill4(HeroSkillData heroSkillData, EffectParam4 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path1 = heroSkillData.Path1;
        string sound1 = heroSkillData.Sound1;
        int isParticle1 = heroSkillData.IsParticle1;
        Vector3 point0 = ezp.startPosition;
        Vector3 point1 = ezp.endPosition;

        GameObject go = null;
        List<object> param = new List<object>();
        param.Add(heroSkillData);
        param.Add(ezp);
        if (path1 != string.Empty)
        {
            FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);
            if (ObjectPool.Instance.InPool(path1))
            {
                go = ObjectPool.Instance.GetPool(path1);
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            else
            {
                if (isParticle1 == 1)
                {
                    GameObject prefab = FightPreloadManager.Instance.GetParticle(path1);
                    go = Instantiate(prefab) as GameObject;
                }
                else
                {
                    UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                    go = NGUITools.AddChild(parent);
                    GameObject heroSkill = new GameObject("HeroSkill");
                    heroSkill.transform.parent = go.transform;
                    heroSkill.transform.localPosition = Vector3.zero;
                    heroSkill.name = "HeroSkill";
                    go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                    Soldier2D soldier2D = heroSkill.AddComponent<Soldier2D>();

                    FrameVO fVO_Skill = new FrameVO();
                    fVO_Skill.FrameName = "skill";
                    fVO_Skill.FramePlayNum = -1;
                    fVO_Skill.FrameTotalNum = 10;
                    List<FrameVO> frames = new List<FrameVO>();
                    frames.Add(fVO_Skill);

                    soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                    soldier2D.Play("skill");
                }
                go.name = path1;
                go.transform.parent = parent.transform;
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            param.Add(go);
            Vector3 angles = GetAngles(point0, point1);
            go.transform.localEulerAngles = angles;
            iTween.MoveTo(go, iTween.Hash(
                "time", hscd.FlyTime,
                "position", point1,
                "oncomplete", "OnFlyComplete4",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", param,
                "easeType", iTween.EaseType.linear));
        }
        else
        {
            param.Add(go);
            OnFlyComplete4(param);
        }
    }

    /// <summary>
    /// Impact of type 4 is a sprite animation. Effect4 relays Event_4 once, and the animation's end
    /// returns the root to the pool. A pooled Path2 root is expected to carry Effect4, and a
    /// Soldier2D on its first child.
    /// </summary>
    void OnFlyComplete4(List<object> param)
    {
        HeroSkillData heroSkillData = param[0] as HeroSkillData;
        EffectParam4 ezp = param[1] as EffectParam4;
        GameObject go = param[2] as GameObject;
        if (go != null)
        {
            ObjectPool.Instance.AddPool(go);
        }

        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;
        int isParticle2 = heroSkillData.IsParticle2;
        Vector3 point0 = ezp.startPosition;
        Vector3 point1 = ezp.endPosition;

        GameObject effect1 = null;
        Effect4 eff4 = null;
        Soldier2D effSoldier = null;
        // Here the impact sound plays from this method; type 1 hands its impact sound to the
        // effect component instead.
        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);
        if (ObjectPool.Instance.InPool(path2))
        {
            effect1 = ObjectPool.Instance.GetPool(path2);
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            eff4 = effect1.GetComponent<Effect4>();
            effSoldier = effect1.transform.GetChild(0).GetComponent<Soldier2D>();
        }
        else
        {
            UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);

            effect1 = NGUITools.AddChild(parent);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = effect1.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            effect1.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            effSoldier = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill = new FrameVO();
            fVO_Skill.FrameName = "skill";
            fVO_Skill.FramePlayNum = -1;
            fVO_Skill.FrameTotalNum = 10;
            List<FrameVO> frames = new List<FrameVO>();
            frames.Add(fVO_Skill);

            effSoldier.Init(atlas, frames, hscd.Path2Frame, false);
            effSoldier.Play("skill");

            effect1.name = path2;
            effect1.transform.parent = parent.transform;
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            eff4 = effect1.AddComponent<Effect4>();
        }
        eff4.SetEffectInfo(ezp);
        eff4.RemoveEventListener("Event_4", OnEffectDispatch4);
        eff4.AddEventListener("Event_4", OnEffectDispatch4);
        effSoldier.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete4);
        effSoldier.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete4);
        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    void OnEffectDispatch4(object sender, ClientEventArgs ca)
    {
        EffectParam4 ep = ca.data as EffectParam4;
        Instance.DispatchEvent("Event_4", ca);
        (sender as Effect4).RemoveEventListener("Event_4", OnEffectDispatch4);
    }

    void OnEffectComplete4(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete4);
        ObjectPool.Instance.AddPool((sender as Soldier2D).gameObject.transform.parent.gameObject);
    }

    /// <summary>
    /// Two-leg projectile. It always flies Path1, since there is no empty-path shortcut, from
    /// startPosition to endPosition. OnFlyComplete5_0 then turns the same object toward
    /// destroyPosition for a second leg. Sound1 plays at launch.
    /// </summary>
    public void PlayHeroSkill5(HeroSkillData heroSkillData, EffectParam5 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path1 = heroSkillData.Path1;
        string sound1 = heroSkillData.Sound1;
        int isParticle1 = heroSkillData.IsParticle1;
        Vector3 point0 = ezp.startPosition;
        Vector3 point1 = ezp.endPosition;

        GameObject go = null;
        List<object> param = new List<object>();
        param.Add(heroSkillData);
        param.Add(ezp);

        FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);

        if (ObjectPool.Instance.InPool(path1))
        {
            go = ObjectPool.Instance.GetPool(path1);
            go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
        }
        else
        {
            if (isParticle1 == 1)
            {
                GameObject prefab = FightPreloadManager.Instance.GetParticle(path1);
                go = Instantiate(prefab) as GameObject;
            }
            else
            {
                UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                go = NGUITools.AddChild(parent);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = go.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                Soldier2D soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                soldier2D.Play("skill");
            }
            go.name = path1;
            go.transform.parent = parent.transform;
            go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
        }
        param.Add(go);
        Vector3 anglesV = GetAngles(point0, point1);
        go.transform.localEulerAngles = anglesV;
        iTween.MoveTo(go, iTween.Hash(
            "time", hscd.FlyTime,
            "position", point1,
            "oncomplete", "OnFlyComplete5_0",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", param,
            "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Middle of the type-5 flight. The projectile itself gets the Effect5 that relays Event_5, so
    /// the effect travels with it. The second leg takes a fixed 0.6 seconds instead of FlyTime, and
    /// the object is pooled only when that leg ends.
    /// </summary>
    void OnFlyComplete5_0(List<object> param)
    {
        HeroSkillData heroSkillData = param[0] as HeroSkillData;
        EffectParam5 ezp = param[1] as EffectParam5;
        GameObject go = param[2] as GameObject;

        Vector3 point2 = ezp.destroyPosition;
        Effect5 effect5 = go.GetComponent<Effect5>();
        if (effect5 == null)
        {
            effect5 = go.AddComponent<Effect5>();
        }
        effect5.SetEffectInfo(ezp);
        // Added without a remove first. OnEffectDispatch5 drops it after the first Event_5, which
        // keeps it from stacking on a reused projectile as long as that event fires.
        effect5.AddEventListener("Event_5", OnEffectDispatch5);
        // Aims from the first leg's end position, where the object has just arrived, toward the
        // destroy point.
        Vector3 angles = GetAngles(ezp.endPosition, point2);
        go.transform.localEulerAngles = angles;
        iTween.MoveTo(go, iTween.Hash(
            "time", 0.6f,
            "position", point2,
            "oncomplete", "OnFlyComplete5_1",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", param,
            "easeType", iTween.EaseType.linear));

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Second leg done: the projectile goes back to the pool.
    /// </summary>
    void OnFlyComplete5_1(List<object> param)
    {
        HeroSkillData heroSkillData = param[0] as HeroSkillData;
        EffectParam5 ezp = param[1] as EffectParam5;
        GameObject go = param[2] as GameObject;
        ObjectPool.Instance.AddPool(go);
    }

    /// <summary>
    /// Relays the first Event_5 from the projectile's Effect5 and then unsubscribes.
    /// </summary>
    void OnEffectDispatch5(object sender, ClientEventArgs ca)
    {
        EffectParam5 ep = ca.data as EffectParam5;
        Instance.DispatchEvent("Event_5", ca);
        (sender as Effect5).RemoveEventListener("Event_5", OnEffectDispatch5);
    }

    /// <summary>
    /// Subtype 3 plays a Path1 animation at startPosition with no flight. One second later IEffect6
    /// dispatches Event_6_1 and buffs every enemy. All other subtypes use the projectile pattern of
    /// type 3, with OnFlyComplete6 as the impact stage.
    /// </summary>
    public void PlayHeroSkill6(HeroSkillData heroSkillData, EffectParam6 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        int subType = ezp.subType;

        #region subType == 3
        if (subType == 3)
        {
            string path1 = heroSkillData.Path1;
            string sound1 = heroSkillData.Sound1;
            Vector3 point0 = ezp.startPosition;

            FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);

            GameObject go;
            Soldier2D soldier2D = null;
            if (ObjectPool.Instance.InPool(path1))
            {
                go = ObjectPool.Instance.GetPool(path1);
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
                soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
            }
            else
            {
                UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                go = NGUITools.AddChild(parent);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = go.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                // This branch only initialises the animation; the shared Play call after the
                // branch starts it for pooled and new roots alike.
                soldier2D.Init(atlas, frames, hscd.Path1Frame, false);

                go.name = path1;
                go.transform.parent = parent.transform;
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            soldier2D.Play("skill");
            soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete6);
            soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete6);
            if (heroSkillData.IsShake == 1)
            {
                DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
            }

            StartCoroutine(IEffect6(heroSkillData, ezp));
        }
        #endregion

        else
        {
            string path1 = heroSkillData.Path1;
            string sound1 = heroSkillData.Sound1;
            int isParticle1 = heroSkillData.IsParticle1;
            Vector3 point0 = ezp.startPosition;
            Vector3 point1 = ezp.endPosition;

            GameObject go = null;
            List<object> param = new List<object>();
            param.Add(heroSkillData);
            param.Add(ezp);
            if (path1 != string.Empty)
            {
                FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);
                if (ObjectPool.Instance.InPool(path1))
                {
                    go = ObjectPool.Instance.GetPool(path1);
                    go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
                }
                else
                {
                    if (isParticle1 == 1)
                    {
                        GameObject prefab = FightPreloadManager.Instance.GetParticle(path1);
                        go = Instantiate(prefab) as GameObject;
                    }
                    else
                    {
                        UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                        go = NGUITools.AddChild(parent);
                        GameObject heroSkill = new GameObject("HeroSkill");
                        heroSkill.transform.parent = go.transform;
                        heroSkill.transform.localPosition = Vector3.zero;
                        heroSkill.name = "HeroSkill";
                        go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                        Soldier2D soldier2D = heroSkill.AddComponent<Soldier2D>();

                        FrameVO fVO_Skill = new FrameVO();
                        fVO_Skill.FrameName = "skill";
                        fVO_Skill.FramePlayNum = -1;
                        fVO_Skill.FrameTotalNum = 10;
                        List<FrameVO> frames = new List<FrameVO>();
                        frames.Add(fVO_Skill);

                        soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                        soldier2D.Play("skill");
                    }
                    go.name = path1;
                    go.transform.parent = parent.transform;
                    go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
                }
                param.Add(go);
                Vector3 angles = GetAngles(point0, point1);
                go.transform.localEulerAngles = angles;
                iTween.MoveTo(go, iTween.Hash(
                    "time", hscd.FlyTime,
                    "position", point1,
                    "oncomplete", "OnFlyComplete6",
                    "oncompletetarget", this.gameObject,
                    "oncompleteparams", param,
                    "easeType", iTween.EaseType.linear));
            }
            else
            {
                param.Add(go);
                OnFlyComplete6(param);
            }
        }
    }

    /// <summary>
    /// Impact of the projectile form of type 6. It pools the projectile, plays Path2 at the end
    /// position, and passes Effect6 the parameter along with the skill's BuffPath and config.
    /// Event_6 is relayed once. The animation's end pools the root through OnEffectComplete6, the
    /// same handler the subtype-3 cast uses.
    /// </summary>
    void OnFlyComplete6(List<object> param)
    {
        HeroSkillData heroSkillData = param[0] as HeroSkillData;
        EffectParam6 ezp = param[1] as EffectParam6;
        GameObject go = param[2] as GameObject;
        if (go != null)
        {
            ObjectPool.Instance.AddPool(go);
        }

        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path2 = heroSkillData.Path2;
        string buffPath = heroSkillData.BuffPath;
        string sound2 = heroSkillData.Sound2;
        int isParticle2 = heroSkillData.IsParticle2;
        Vector3 point0 = ezp.startPosition;
        Vector3 point1 = ezp.endPosition;

        GameObject effect1 = null;
        Effect6 effect6 = null;
        Soldier2D effect6Soldier2D = null;
        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);
        if (ObjectPool.Instance.InPool(path2))
        {
            effect1 = ObjectPool.Instance.GetPool(path2);
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            effect6 = effect1.GetComponent<Effect6>();
            effect6Soldier2D = effect1.transform.GetChild(0).GetComponent<Soldier2D>();
        }
        else
        {
            UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);

            effect1 = NGUITools.AddChild(parent);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = effect1.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            effect1.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            effect6Soldier2D = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill = new FrameVO();
            fVO_Skill.FrameName = "skill";
            fVO_Skill.FramePlayNum = -1;
            fVO_Skill.FrameTotalNum = 10;
            List<FrameVO> frames = new List<FrameVO>();
            frames.Add(fVO_Skill);

            effect6Soldier2D.Init(atlas, frames, hscd.Path2Frame, false);
            effect6Soldier2D.Play("skill");

            effect1.name = path2;
            effect1.transform.parent = parent.transform;
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            effect6 = effect1.AddComponent<Effect6>();
        }

        // Stored on ezp itself before SetEffectInfo, so Effect6 receives them with the rest of the
        // parameter. Any other holder of the same ezp object sees them too.
        ezp.buffPath = buffPath;
        ezp.hscd = hscd;
        effect6.SetEffectInfo(ezp);
        effect6.RemoveEventListener("Event_6", OnEffectDispatch6);
        effect6.AddEventListener("Event_6", OnEffectDispatch6);
        effect6Soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete6);
        effect6Soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete6);

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    //释放BUFF特效
    public void PlayBuff6(string buffPath, string tile, HeroSkillConfigData hscd, int stopTime)
    {
        // Places one BuffPath animation on the enemy at tile and starts its timer through
        // BuffControl.SetBuffTime with stopTime. Nothing happens when buffPath is empty.
        if (buffPath != string.Empty)
        {
            GameObject goBuff = null;
            Soldier2D buff2D = null;
            BuffControl bc = null;

            // A tile missing from EnemyItemManager's table has no enemy to attach to, so the buff
            // is dropped.
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(tile))
            {
                return;
            }
            EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj[tile];

            // The buff sits at the enemy's position plus the scaled OffSetBuff, with z set to -5
            // times the scale; at scale 2 that gives z -10.
            Vector3 pos = new Vector3(enemy.m_position.x + ScreenAutoManager.Instance.GetScale() * hscd.OffSetBuffX, enemy.m_position.y + ScreenAutoManager.Instance.GetScale() * hscd.OffSetBuffY, -ScreenAutoManager.Instance.GetScale() * 5);
            if (ObjectPool.Instance.InPool(buffPath))
            {
                goBuff = ObjectPool.Instance.GetPool(buffPath);
                goBuff.transform.position = pos;
                buff2D = goBuff.transform.GetChild(0).GetComponent<Soldier2D>();
                bc = goBuff.GetComponent<BuffControl>();
            }
            else
            {
                UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(buffPath);

                goBuff = NGUITools.AddChild(parent);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = goBuff.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                buff2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Buff = new FrameVO();
                fVO_Buff.FrameName = "skill";
                fVO_Buff.FramePlayNum = -1;
                fVO_Buff.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Buff);

                // Buff animations take their frame settings from the config's BuffFrame, not from
                // Path1Frame or Path2Frame.
                buff2D.Init(atlas, frames, hscd.BuffFrame, false);
                buff2D.Play("skill");

                goBuff.name = buffPath;
                goBuff.transform.position = pos;
                bc = goBuff.AddComponent<BuffControl>();
            }
            // A pooled buff root is expected to carry the BuffControl added when it was built; the
            // GetComponent result is used directly.
            bc.SetBuffTime(stopTime, tile, enemy);
        }
    }

    /// <summary>
    /// Coroutine form of PlayBuff6 over all of ezp.tileList. After the delay it places a buff on
    /// each tile that still has an enemy and skips the rest, using ezp.stopTime as the duration.
    /// </summary>
    IEnumerator IBuff6(float delay, string buffPath, EffectParam6 ezp, HeroSkillConfigData hscd)
    {
        yield return new WaitForSeconds(delay);
        if (buffPath != string.Empty)
        {
            List<string> tiles = ezp.tileList;
            for (int i = 0; i < tiles.Count; i++)
            {
                GameObject goBuff = null;
                Soldier2D buff2D = null;
                BuffControl bc = null;

                string tile = tiles[i];

                if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(tile))
                {
                    continue;
                }
                EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj[tile];

                Vector3 pos = new Vector3(enemy.m_position.x + ScreenAutoManager.Instance.GetScale() * hscd.OffSetBuffX, enemy.m_position.y + ScreenAutoManager.Instance.GetScale() * hscd.OffSetBuffY, -ScreenAutoManager.Instance.GetScale() * 5);
                if (ObjectPool.Instance.InPool(buffPath))
                {
                    goBuff = ObjectPool.Instance.GetPool(buffPath);
                    goBuff.transform.position = pos;
                    buff2D = goBuff.transform.GetChild(0).GetComponent<Soldier2D>();
                    bc = goBuff.GetComponent<BuffControl>();
                }
                else
                {
                    UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(buffPath);

                    goBuff = NGUITools.AddChild(parent);
                    GameObject heroSkill = new GameObject("HeroSkill");
                    heroSkill.transform.parent = goBuff.transform;
                    heroSkill.transform.localPosition = Vector3.zero;
                    heroSkill.name = "HeroSkill";
                    buff2D = heroSkill.AddComponent<Soldier2D>();

                    FrameVO fVO_Buff = new FrameVO();
                    fVO_Buff.FrameName = "skill";
                    fVO_Buff.FramePlayNum = -1;
                    fVO_Buff.FrameTotalNum = 10;
                    List<FrameVO> frames = new List<FrameVO>();
                    frames.Add(fVO_Buff);

                    buff2D.Init(atlas, frames, hscd.BuffFrame, false);
                    buff2D.Play("skill");

                    goBuff.name = buffPath;
                    goBuff.transform.position = pos;
                    bc = goBuff.AddComponent<BuffControl>();
                }
                bc.SetBuffTime(ezp.stopTime, tile, enemy);
            }
        }
    }

    /// <summary>
    /// Relays the first Event_6 from an Effect6 and then unsubscribes.
    /// </summary>
    void OnEffectDispatch6(object sender, ClientEventArgs ca)
    {
        EffectParam6 ep = ca.data as EffectParam6;
        Instance.DispatchEvent("Event_6", ca);
        (sender as Effect6).RemoveEventListener("Event_6", OnEffectDispatch6);
    }

    /// <summary>
    /// Pools the root of either the subtype-3 cast animation or the projectile-form impact; both
    /// register this handler.
    /// </summary>
    void OnEffectComplete6(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete6);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    //圣灵祈愈
    IEnumerator IEffect6(HeroSkillData heroSkillData, EffectParam6 ep)
    {
        // Subtype-3 follow-up. After one second it dispatches Event_6_1 with ep. Then, when
        // BuffPath is set, it puts a buff on every enemy present at that moment, one enemy per
        // frame.
        yield return new WaitForSeconds(1f);

        ClientEventArgs cea = new ClientEventArgs();
        cea.data = ep;
        FightEffectManager.Instance.DispatchEvent("Event_6_1", cea);

        string buffPath = heroSkillData.BuffPath;
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);
        if (buffPath != string.Empty)
        {
            // The keys are copied into a list first because the loop below yields between enemies.
            // Enumerating the dictionary itself across those frames would throw if enemies were
            // added or removed in the meantime.
            List<string> tiles = new List<string>();
            foreach (string str in EnemyItemManager.m_Instence._enemyObj.Keys)
            {
                tiles.Add(str);
            }

            for (int i = 0; i < tiles.Count; i++)
            {
                yield return null;

                GameObject goBuff = null;
                Soldier2D buff2D = null;
                BuffControl bc = null;

                string tile = tiles[i];

                // An enemy may have gone in the frames since the snapshot, so each key is checked
                // again.
                if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(tile))
                {
                    continue;
                }
                EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj[tile];

                Vector3 pos = new Vector3(enemy.m_position.x + ScreenAutoManager.Instance.GetScale() * hscd.OffSetBuffX, enemy.m_position.y + ScreenAutoManager.Instance.GetScale() * hscd.OffSetBuffY, -ScreenAutoManager.Instance.GetScale() * 5);
                if (ObjectPool.Instance.InPool(buffPath))
                {
                    goBuff = ObjectPool.Instance.GetPool(buffPath);
                    goBuff.transform.position = pos;
                    buff2D = goBuff.transform.GetChild(0).GetComponent<Soldier2D>();
                    bc = goBuff.GetComponent<BuffControl>();
                }
                else
                {
                    UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(buffPath);

                    goBuff = NGUITools.AddChild(parent);
                    GameObject heroSkill = new GameObject("HeroSkill");
                    heroSkill.transform.parent = goBuff.transform;
                    heroSkill.transform.localPosition = Vector3.zero;
                    heroSkill.name = "HeroSkill";
                    goBuff.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                    buff2D = heroSkill.AddComponent<Soldier2D>();

                    FrameVO fVO_Buff = new FrameVO();
                    fVO_Buff.FrameName = "skill";
                    fVO_Buff.FramePlayNum = -1;
                    fVO_Buff.FrameTotalNum = 10;
                    List<FrameVO> frames = new List<FrameVO>();
                    frames.Add(fVO_Buff);

                    buff2D.Init(atlas, frames, hscd.BuffFrame, false);
                    buff2D.Play("skill");

                    goBuff.name = buffPath;
                    bc = goBuff.AddComponent<BuffControl>();
                    goBuff.transform.position = pos;
                }
                bc.SetBuffTime(ep.stopTime, tile, enemy);
            }
        }
    }

    /// <summary>
    /// Reads its subtype from heroSkillData.SubType, not from the parameters. Subtype 4 plays a
    /// Path1 cast at the first parameter's start position, so ezp must not be empty, and starts the
    /// hit stage after one second. Other subtypes start it after 0.01 seconds with no cast.
    /// </summary>
    public void PlayHeroSkill7(HeroSkillData heroSkillData, List<EffectParam7> ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        int subType = heroSkillData.SubType;

        #region subType == 4
        // Only subtype 4 has a cast animation; its end pools the root through OnEffectComplete7.
        if (subType == 4)
        {
            string path1 = heroSkillData.Path1;
            string sound1 = heroSkillData.Sound1;
            Vector3 point0 = ezp[0].startPosition;

            GameObject go = null;
            Soldier2D soldier2D = null;
            FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);
            if (ObjectPool.Instance.InPool(path1))
            {
                go = ObjectPool.Instance.GetPool(path1);
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
                soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
            }
            else
            {
                UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                go = NGUITools.AddChild(parent);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = go.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                soldier2D.Play("skill");

                go.name = path1;
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete7);
            soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete7);
            StartCoroutine(IEffect7(1f, heroSkillData, ezp));
            if (heroSkillData.IsShake == 1)
            {
                DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
            }
        }
        #endregion
        else
        {
            StartCoroutine(IEffect7(0.01f, heroSkillData, ezp));
        }
    }

    /// <summary>
    /// Hit stage of type 7. It plays Sound2 once, then for each parameter spawns a Path2 animation
    /// that plays skill once and then loops, and wires Effect7 to relay Event_7_0 and Event_7_1.
    /// Targets are filtered by subtype and enemy state first.
    /// </summary>
    IEnumerator IEffect7(float delay, HeroSkillData heroSkillData, List<EffectParam7> ezp)
    {
        yield return new WaitForSeconds(delay);

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);

        UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);
        for (int i = 0; i < ezp.Count; i++)
        {
            EnemyItemModel enemy = null;
            if (EnemyItemManager.m_Instence._enemyObj.ContainsKey(ezp[i].tile))
            {
                enemy = EnemyItemManager.m_Instence._enemyObj[ezp[i].tile];
            }

            //hit
            if (ezp[i].subType == 0 || ezp[i].subType == 2 || ezp[i].subType == 3 || ezp[i].subType == 4)
            {
                // Subtypes 0, 2, 3 and 4 need a live enemy on the tile, and they skip an enemy
                // whose base buff state contains 4. Past this check, enemy is not null for them.
                if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(ezp[i].tile))
                {
                    continue;
                }
                List<int> state = enemy.GetBaseBuffState();
                if (state.Contains(4))
                {
                    continue;
                }
            }

            //upper
            if (ezp[i].subType == 1)
            {
                // Subtype 1 may play on an empty tile and is skipped only when an enemy there has
                // state 4. Subtypes outside 0 to 4 are never skipped.
                if (enemy != null)
                {
                    List<int> state = enemy.GetBaseBuffState();
                    if (state.Contains(4))
                    {
                        continue;
                    }
                }
            }

            GameObject go = null;
            Soldier2D soldier2D = null;
            Effect7 eff = null;
            if (ObjectPool.Instance.InPool(path2))
            {
                go = ObjectPool.Instance.GetPool(path2);
                go.transform.position = ezp[i].pos + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
                eff = go.GetComponent<Effect7>();
            }
            else
            {
                go = NGUITools.AddChild(parent);
                go.name = path2;
                go.transform.position = ezp[i].pos + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = go.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                soldier2D = heroSkill.AddComponent<Soldier2D>();

                // Two frame sets. skill plays once and hands over through NextFrame to loop, which
                // then repeats with play count -1.
                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = 1;
                fVO_Skill.FrameTotalNum = 10;
                fVO_Skill.NextFrame = "loop";

                FrameVO fVO_Loop = new FrameVO();
                fVO_Loop.FrameName = "loop";
                fVO_Loop.FramePlayNum = -1;
                fVO_Loop.FrameTotalNum = 10;

                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);
                frames.Add(fVO_Loop);

                soldier2D.Init(atlas, frames, hscd.Path2Frame, false);

                eff = go.AddComponent<Effect7>();
            }
            soldier2D.Play("skill");

            // A pooled root without Effect7 still plays its animation but wires no events.
            if (eff != null)
            {
                // enemy is null here for a subtype-1 parameter on an empty tile, and for subtypes
                // above 4 on an empty tile.
                eff.SetEffectInfo(ezp[i], enemy);
                eff.RemoveEventListener("Event_7_0", OnEffectDispatch7_0);
                eff.RemoveEventListener("Event_7_1", OnEffectDispatch7_1);
                eff.AddEventListener("Event_7_0", OnEffectDispatch7_0);
                eff.AddEventListener("Event_7_1", OnEffectDispatch7_1);
            }
        }
    }

    /// <summary>
    /// Pools the subtype-4 cast root when its animation ends.
    /// </summary>
    void OnEffectComplete7(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete7);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    /// <summary>
    /// Unsubscribes on the first Event_7_0, but re-dispatches it only for subtypes 0 and 1.
    /// </summary>
    void OnEffectDispatch7_0(object sender, ClientEventArgs ca)
    {
        (sender as Effect7).RemoveEventListener("Event_7_0", OnEffectDispatch7_0);
        EffectParam7 ep = ca.data as EffectParam7;
        if (ep.subType == 0 || ep.subType == 1)
        {
            Instance.DispatchEvent("Event_7_0", ca);
        }
    }

    /// <summary>
    /// Relays every Event_7_1 and unsubscribes once the parameter's continueTime is zero or less.
    /// </summary>
    void OnEffectDispatch7_1(object sender, ClientEventArgs ca)
    {
        EffectParam7 ep = ca.data as EffectParam7;
        Instance.DispatchEvent("Event_7_1", ca);
        if (ep.continueTime <= 0)
        {
            (sender as Effect7).RemoveEventListener("Event_7_1", OnEffectDispatch7_1);
        }
    }

    /// <summary>
    /// Plays a Path1 cast at ezp.pos, which is pooled when it finishes, and starts IEffect8; the
    /// hits appear half a second later.
    /// </summary>
    public void PlayHeroSkill8(HeroSkillData heroSkillData, EffectParam8 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path1 = heroSkillData.Path1;
        string sound1 = heroSkillData.Sound1;
        Vector3 point0 = ezp.pos;

        FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);

        UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);
        GameObject go = null;
        Soldier2D soldier2D = null;
        if (ObjectPool.Instance.InPool(path1))
        {
            go = ObjectPool.Instance.GetPool(path1);
            go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
        }
        else
        {
            go = NGUITools.AddChild(parent);
            go.name = path1;
            go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = go.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            soldier2D = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill = new FrameVO();
            fVO_Skill.FrameName = "skill";
            fVO_Skill.FramePlayNum = -1;
            fVO_Skill.FrameTotalNum = 10;
            List<FrameVO> frames = new List<FrameVO>();
            frames.Add(fVO_Skill);

            soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
        }
        soldier2D.Play("skill");
        soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete8_0);
        soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete8_0);
        StartCoroutine(IEffect8(heroSkillData, ezp));
    }

    /// <summary>
    /// Spawns one Path2 hit per tile at the matching posList entry. Each hit is pooled when its
    /// animation ends and relays Event_8 once through its own Effect8.
    /// </summary>
    IEnumerator IEffect8(HeroSkillData heroSkillData, EffectParam8 ezp)
    {
        yield return new WaitForSeconds(0.5f);

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);

        UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);
        for (int i = 0; i < ezp.tileList.Count; i++)
        {
            GameObject go = null;
            Soldier2D soldier2D = null;
            Effect8 eff = null;
            if (ObjectPool.Instance.InPool(path2))
            {
                go = ObjectPool.Instance.GetPool(path2);
                go.transform.position = ezp.posList[i] + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
                eff = go.GetComponent<Effect8>();
            }
            else
            {
                go = NGUITools.AddChild(parent);
                go.name = path2;
                go.transform.position = ezp.posList[i] + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = go.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path2Frame, false);

                eff = go.AddComponent<Effect8>();
            }
            soldier2D.Play("skill");
            soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete8_1);
            soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete8_1);

            // Each Effect8 gets its own EffectParam8 copy carrying a single tile. If they all
            // shared ezp, every effect would see the tile set last. Fields not copied here keep
            // EffectParam8's defaults.
            EffectParam8 ep8 = new EffectParam8();
            ep8.continueTime = ezp.continueTime;
            ep8.pos = ezp.pos;
            ep8.tile = ezp.tileList[i];
            ep8.offX = ezp.offX;
            ep8.offY = ezp.offY;
            ep8.delay = ezp.delay;

            eff.SetEffectInfo(ep8);
            eff.RemoveEventListener("Event_8", OnEffectDispatch8);
            eff.AddEventListener("Event_8", OnEffectDispatch8);
        }

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Unsubscribes from the Effect8 and then relays its first Event_8.
    /// </summary>
    void OnEffectDispatch8(object sender, ClientEventArgs ca)
    {
        (sender as Effect8).RemoveEventListener("Event_8", OnEffectDispatch8);
        Instance.DispatchEvent("Event_8", ca);
    }

    /// <summary>
    /// Pools the type-8 cast root. The hits use the separate OnEffectComplete8_1, so removing one
    /// handler never detaches the other.
    /// </summary>
    void OnEffectComplete8_0(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete8_0);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    void OnEffectComplete8_1(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete8_1);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    /// <summary>
    /// Single Path2 effect at ezp.pos whose behaviour depends on heroSkillData.SubType. Subtype 0
    /// shows the FKZD marker, relays Event_9_0 and pools on animation end. Subtype 2 relays
    /// Event_9_0 and sends the effect through fixed coordinates for two seconds, after which every
    /// soldier's boss buff is cleared. Other subtypes only play the animation.
    /// </summary>
    public void PlayHeroSkill9(HeroSkillData heroSkillData, EffectParam9 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;
        int isParticle2 = heroSkillData.IsParticle2;
        Vector3 point1 = ezp.pos;

        // The marker appears at the effect position before the effect object is placed.
        if (heroSkillData.SubType == 0)
        {
            HPManager.Instance.ShowFKZD(point1);
        }

        GameObject effect1 = null;
        Soldier2D soldier2D = null;
        Effect9 eff9 = null;
        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);
        if (ObjectPool.Instance.InPool(path2))
        {
            effect1 = ObjectPool.Instance.GetPool(path2);
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            eff9 = effect1.GetComponent<Effect9>();
            soldier2D = effect1.transform.GetChild(0).GetComponent<Soldier2D>();
        }
        else
        {
            UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);

            effect1 = NGUITools.AddChild(parent);
            effect1.transform.position = point1 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = effect1.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            effect1.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            soldier2D = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill = new FrameVO();
            fVO_Skill.FrameName = "skill";
            fVO_Skill.FramePlayNum = -1;
            fVO_Skill.FrameTotalNum = 10;
            List<FrameVO> frames = new List<FrameVO>();
            frames.Add(fVO_Skill);

            soldier2D.Init(atlas, frames, hscd.Path2Frame, false);

            effect1.name = path2;
            eff9 = effect1.AddComponent<Effect9>();
        }
        soldier2D.Play("skill");
        if (heroSkillData.SubType == 0)
        {
            eff9.SetEffectInfo(ezp);
            eff9.RemoveEventListener("Event_9_0", OnEffectDispatch9_0);
            eff9.AddEventListener("Event_9_0", OnEffectDispatch9_0);
            soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete9);
            soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete9);        
        }
        else if(heroSkillData.SubType == 2)
        {
            // Fixed waypoints, not multiplied by ScreenAutoManager's scale, so the route is the
            // same in world units on every screen.
            Vector3[] paths = new Vector3[3];
            paths[0] = new Vector3(-200, -100, -60);
            paths[1] = new Vector3(200, -100, -60);
            paths[2] = new Vector3(200, -350, -60);

            Vector3 position = new Vector3(-200, -350, -60);

            eff9.SetEffectInfo(ezp);
            eff9.RemoveEventListener("Event_9_0", OnEffectDispatch9_0);
            eff9.AddEventListener("Event_9_0", OnEffectDispatch9_0);

            // The effect object itself is the completion parameter, which is why onMoveComplete9
            // takes a GameObject instead of a list.
            iTween.MoveTo(effect1, iTween.Hash(
                "time", 2,
                "position", position,
                "path", paths,
                "oncomplete", "onMoveComplete9",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", effect1,
                "easeType", iTween.EaseType.linear));
        }

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Pools the travelling effect and then starts clearing boss buffs across the soldier grid over
    /// the following frames.
    /// </summary>
    void onMoveComplete9(GameObject go)
    {
        ObjectPool.Instance.AddPool(go);
        StartCoroutine(ClearAllSoldierBuff());
    }

    IEnumerator ClearAllSoldierBuff()
    {
        // Walks DDPLogic's objArray row by row, one soldier per frame, and calls
        // ClearBossBuffSkill on each entry that is not null and has a model. A 3 by 4 grid takes
        // 12 frames. Count is read again at every step, so a row that changes length during the
        // walk is followed as it is.
        for (int i = 0; i < DDPLogic.s_Instance.objArray.Count; i++)
        {
            for (int j = 0; j < DDPLogic.s_Instance.objArray[i].Count; j++)
            {
                yield return null;

                SoldierItemModel _soldier = DDPLogic.s_Instance.objArray[i][j];
                if (_soldier != null && _soldier.m_Model != null)
                {
                    _soldier.ClearBossBuffSkill();
                }
            }
        }
    }

    /// <summary>
    /// Relays every Event_9_0 without unsubscribing; PlayHeroSkill9 removes before adding, so reuse
    /// does not stack the handler.
    /// </summary>
    void OnEffectDispatch9_0(object sender, ClientEventArgs ca)
    {
        EffectParam9 ep = ca.data as EffectParam9;
        Instance.DispatchEvent("Event_9_0", ca);
    }

    void OnEffectComplete9(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete9);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    /// <summary>
    /// Hit-only skill. It plays Sound2 once and one Path2 animation per parameter at that
    /// parameter's pos. Each has an Effect10 that relays Event_10_0 once, and each root is pooled
    /// when its animation ends.
    /// </summary>
    public void PlayHeroSkill10(HeroSkillData heroSkillData, List<EffectParam10> ezps)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;

        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);

        UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);
        for (int i = 0; i < ezps.Count; i++)
        {
            GameObject go = null;
            Soldier2D soldier2D = null;
            Effect10 eff = null;
            if (ObjectPool.Instance.InPool(path2))
            {
                go = ObjectPool.Instance.GetPool(path2);
                go.transform.position = ezps[i].pos + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
                eff = go.GetComponent<Effect10>();
            }
            else
            {
                go = NGUITools.AddChild(parent);
                go.name = path2;
                go.transform.position = ezps[i].pos + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = go.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                // Play count 1 here, where most single-set builders in this class use -1.
                fVO_Skill.FramePlayNum = 1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path2Frame, false);

                eff = go.AddComponent<Effect10>();
            }
            soldier2D.Play("skill");

            eff.SetEffectInfo(ezps[i]);
            eff.RemoveEventListener("Event_10_0", OnEffectDispatch10_0);
            eff.AddEventListener("Event_10_0", OnEffectDispatch10_0);

            soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete10);
            soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete10);
        }

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Unsubscribes from the Effect10, then relays its first Event_10_0.
    /// </summary>
    void OnEffectDispatch10_0(object sender, ClientEventArgs ca)
    {
        (sender as Effect10).RemoveEventListener("Event_10_0", OnEffectDispatch10_0);
        Instance.DispatchEvent("Event_10_0", ca);
    }

    void OnEffectComplete10(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete10);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    /// <summary>
    /// One Path1 projectile per parameter, each from its own start to its own end position, with
    /// Sound1 played for every projectile. Each flight's param list holds its own parameter, so
    /// OnFlyComplete11_0 hits that parameter's tiles.
    /// </summary>
    public void PlayHeroSkill11(HeroSkillData heroSkillData, List<EffectParam11> ezps)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path1 = heroSkillData.Path1;
        string sound1 = heroSkillData.Sound1;
        int isParticle1 = heroSkillData.IsParticle1;

        for (int j = 0; j < ezps.Count; j++)
        {
            Vector3 point0 = ezps[j].startPosition;
            Vector3 point1 = ezps[j].endPosition;
            GameObject go = null;
            List<object> param = new List<object>();
            param.Add(heroSkillData);
            param.Add(ezps[j]);

            FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);

            if (ObjectPool.Instance.InPool(path1))
            {
                go = ObjectPool.Instance.GetPool(path1);
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            else
            {
                if (isParticle1 == 1)
                {
                    GameObject prefab = FightPreloadManager.Instance.GetParticle(path1);
                    go = Instantiate(prefab) as GameObject;
                }
                else
                {
                    UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                    go = NGUITools.AddChild(parent);
                    GameObject heroSkill = new GameObject("HeroSkill");
                    heroSkill.transform.parent = go.transform;
                    heroSkill.transform.localPosition = Vector3.zero;
                    heroSkill.name = "HeroSkill";
                    go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                    Soldier2D soldier2D = heroSkill.AddComponent<Soldier2D>();

                    FrameVO fVO_Skill = new FrameVO();
                    fVO_Skill.FrameName = "skill";
                    fVO_Skill.FramePlayNum = -1;
                    fVO_Skill.FrameTotalNum = 10;
                    List<FrameVO> frames = new List<FrameVO>();
                    frames.Add(fVO_Skill);

                    soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                    soldier2D.Play("skill");
                }
                go.name = path1;
                go.transform.parent = parent.transform;
                go.transform.position = point0 + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            }
            param.Add(go);
            Vector3 angles = GetAngles(point0, point1);
            go.transform.localEulerAngles = angles;
            iTween.MoveTo(go, iTween.Hash(
                "time", hscd.FlyTime,
                "position", point1,
                "oncomplete", "OnFlyComplete11_0",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", param,
                "easeType", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// On arrival, spawns a Path2 impact on each tile that still has an enemy, then sends the
    /// projectile on to destroyPosition for 0.6 seconds before pooling it. Only the first impact
    /// actually spawned gets the parameter, so Event_11 is relayed once per projectile. If no tile
    /// still has an enemy, no Event_11 fires for that projectile.
    /// </summary>
    void OnFlyComplete11_0(List<object> param)
    {
        HeroSkillData heroSkillData = param[0] as HeroSkillData;
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);
        EffectParam11 ezp = param[1] as EffectParam11;
        GameObject go = param[2] as GameObject;

        Vector3 point2 = ezp.destroyPosition;

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;
        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);

        List<string> tile = ezp.tileList;
        List<Vector3> v = ezp.posList;

        bool havaAddEventListener = false;

        for (int i = 0; i < tile.Count; i++)
        {
            // Tiles and positions are paired by index, so posList must be at least as long as
            // tileList.
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(tile[i]))
            {
                continue;
            }
            GameObject effect1 = null;
            Effect11 eff11 = null;
            Soldier2D soldier2D = null;
            if (ObjectPool.Instance.InPool(path2))
            {
                effect1 = ObjectPool.Instance.GetPool(path2);
                effect1.transform.position = v[i] + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                eff11 = effect1.GetComponent<Effect11>();
                soldier2D = effect1.transform.GetChild(0).GetComponent<Soldier2D>();
            }
            else
            {
                UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);

                effect1 = NGUITools.AddChild(parent);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = effect1.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                effect1.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path2Frame, false);
                soldier2D.Play("skill");

                effect1.name = path2;
                effect1.transform.parent = parent.transform;
                effect1.transform.position = v[i] + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
                eff11 = effect1.AddComponent<Effect11>();
            }

            // The flag marks the first impact that is actually spawned, which is not necessarily
            // tile index 0 when earlier tiles were skipped.
            if (!havaAddEventListener)
            {
                eff11.SetEffectInfo(ezp);
                eff11.RemoveEventListener("Event_11", OnEffectDispatch11);
                eff11.AddEventListener("Event_11", OnEffectDispatch11);
                havaAddEventListener = true;
            }

            soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete11);
            soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete11);       
        }

        // Aims from the projectile's current position, the end of its first leg, toward the
        // destroy point.
        Vector3 angles = GetAngles(go.transform.position, point2);
        go.transform.localEulerAngles = angles;
        iTween.MoveTo(go, iTween.Hash(
            "time", 0.6f,
            "position", point2,
            "oncomplete", "OnFlyComplete11_1",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", param,
            "easeType", iTween.EaseType.linear));

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Second leg finished: the projectile goes back to the pool.
    /// </summary>
    void OnFlyComplete11_1(List<object> param)
    {
        HeroSkillData heroSkillData = param[0] as HeroSkillData;
        EffectParam5 ezp = param[1] as EffectParam5;
        GameObject go = param[2] as GameObject;
        ObjectPool.Instance.AddPool(go);
    }

    /// <summary>
    /// Relays the first Event_11 from an Effect11 and then unsubscribes.
    /// </summary>
    void OnEffectDispatch11(object sender, ClientEventArgs ca)
    {
        EffectParam11 ep = ca.data as EffectParam11;
        Instance.DispatchEvent("Event_11", ca);
        (sender as Effect11).RemoveEventListener("Event_11", OnEffectDispatch11);
    }

    void OnEffectComplete11(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete11);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    /// <summary>
    /// Single Path2 effect at ezp.pos. Effect12 relays Event_12_0 once, and the animation's end
    /// pools the root. A pooled root is expected to carry Effect12, and a Soldier2D on its first
    /// child.
    /// </summary>
    public void PlayHeroSkill12(HeroSkillData heroSkillData, EffectParam12 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path2 = heroSkillData.Path2;
        string sound2 = heroSkillData.Sound2;

        Effect12 eff = null;

        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);

        GameObject go = null;
        Soldier2D soldier2D = null;
        if (ObjectPool.Instance.InPool(path2))
        {
            go = ObjectPool.Instance.GetPool(path2);
            eff = go.GetComponent<Effect12>();
            soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
        }
        else
        {
            UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path2);

            go = NGUITools.AddChild(parent);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = go.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            soldier2D = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill = new FrameVO();
            fVO_Skill.FrameName = "skill";
            fVO_Skill.FramePlayNum = -1;
            fVO_Skill.FrameTotalNum = 10;
            List<FrameVO> frames = new List<FrameVO>();
            frames.Add(fVO_Skill);

            // New animations here are initialised with the extra arguments true, 20 and 30, which
            // no other builder in this class passes.
            soldier2D.Init(atlas, frames, hscd.Path2Frame, true, 20, 30);

            go.name = path2;
            eff = go.AddComponent<Effect12>();
        }
        soldier2D.Play("skill");
        // Parent and position are set after the branch, so pooled and new roots are placed the
        // same way.
        go.transform.parent = parent.transform;
        go.transform.position = ezp.pos + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);

        eff.SetEffectInfo(ezp);
        eff.RemoveEventListener("Event_12_0", OnEffectDispatch12_0);
        eff.AddEventListener("Event_12_0", OnEffectDispatch12_0);
        soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete12);
        soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete12);

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    void OnEffectComplete12(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete12);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    void OnEffectDispatch12_0(object sender, ClientEventArgs ca)
    {
        EffectParam12 ep = ca.data as EffectParam12;
        Instance.DispatchEvent("Event_12_0", ca);
        (sender as Effect12).RemoveEventListener("Event_12_0", OnEffectDispatch12_0);
    }

    /// <summary>
    /// Plays a Path1 cast at ezp.startPosition, which is pooled when done. After 0.3 seconds
    /// IEffect13 launches two projectiles.
    /// </summary>
    public void PlayHeroSkill13(HeroSkillData heroSkillData, EffectParam13 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path1 = heroSkillData.Path1;
        string sound1 = heroSkillData.Sound1;

        FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);

        UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

        GameObject go = null;
        Soldier2D soldier2D = null;
        if (ObjectPool.Instance.InPool(path1))
        {
            go = ObjectPool.Instance.GetPool(path1);
            go.transform.position = ezp.startPosition + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
        }
        else
        {
            go = NGUITools.AddChild(parent);
            go.name = path1;
            go.transform.position = ezp.startPosition + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = go.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            soldier2D = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill = new FrameVO();
            fVO_Skill.FrameName = "skill";
            fVO_Skill.FramePlayNum = -1;
            fVO_Skill.FrameTotalNum = 10;
            List<FrameVO> frames = new List<FrameVO>();
            frames.Add(fVO_Skill);

            soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
        }
        soldier2D.Play("skill");
        soldier2D.RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete13);
        soldier2D.AddEventListener(Soldier2D.SoldierComplete, OnEffectComplete13);
        StartCoroutine(IEffect13(0.3f, heroSkillData, ezp));
    }

    /// <summary>
    /// Launches a Path2 projectile toward endPosition0 and a Path3 projectile toward endPosition1.
    /// Both leave from startPosition with their own config offsets and frame settings and fly over
    /// FlyTime. Their arrivals dispatch Event_13_0 and Event_13_1, each carrying its own parameter
    /// object.
    /// </summary>
    IEnumerator IEffect13(float delay, HeroSkillData heroSkillData, EffectParam13 ezp)
    {
        yield return new WaitForSeconds(delay);

        string path0 = heroSkillData.Path2;
        string path1 = heroSkillData.Path3;
        string sound2 = heroSkillData.Sound2;
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        FightSoundManager.Instance.PlaySound(sound2, hscd.Sound2Delay);

        UIAtlas atlas0 = FightPreloadManager.Instance.GetAnimationAtlas(path0);
        UIAtlas atlas1 = FightPreloadManager.Instance.GetAnimationAtlas(path1);

        EffectParam13 ezp0 = ezp;
        // ezp1 is a field-by-field copy, so the two events carry separate objects. A field added
        // to EffectParam13 is not carried over unless it is copied here as well.
        EffectParam13 ezp1 = new EffectParam13();
        ezp1.addSoldierAttack = ezp.addSoldierAttack;
        ezp1.delEnemyAttack = ezp.delEnemyAttack;
        ezp1.startPosition = ezp.startPosition;
        ezp1.endPosition0 = ezp.endPosition0;
        ezp1.endPosition1 = ezp.endPosition1;
        ezp1.delay = ezp.delay;
        ezp1.continueTime = ezp.continueTime;
        ezp1.offX = ezp.offX;
        ezp1.offY = ezp.offY;
        ezp1.heroId = ezp.heroId;
        ezp1.isSupportSkill = ezp.isSupportSkill;
        ezp1.skillNo = ezp.skillNo;

        GameObject go0 = null;
        Soldier2D soldier2D0 = null;
        if (ObjectPool.Instance.InPool(path0))
        {
            go0 = ObjectPool.Instance.GetPool(path0);
            go0.transform.position = ezp0.startPosition + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            soldier2D0 = go0.transform.GetChild(0).GetComponent<Soldier2D>();
        }
        else
        {
            go0 = NGUITools.AddChild(parent);
            go0.name = path0;
            go0.transform.position = ezp0.startPosition + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet2X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet2Y, 0);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = go0.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            go0.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            soldier2D0 = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill0 = new FrameVO();
            fVO_Skill0.FrameName = "skill";
            fVO_Skill0.FramePlayNum = -1;
            fVO_Skill0.FrameTotalNum = 10;
            List<FrameVO> frames0 = new List<FrameVO>();
            frames0.Add(fVO_Skill0);

            soldier2D0.Init(atlas0, frames0, hscd.Path2Frame, false);
        }
        soldier2D0.Play("skill");

        // These lists put the object first and the parameter second, the reverse of the other
        // skills' lists. OnFlyComplete13_0 and OnFlyComplete13_1 read them in this order.
        List<object> param0 = new List<object>();
        param0.Add(go0);      
        param0.Add(ezp0);

        iTween.MoveTo(go0, iTween.Hash(
            "time", hscd.FlyTime,
            "position", ezp0.endPosition0,
            "oncomplete", "OnFlyComplete13_0",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", param0,
            "easeType", iTween.EaseType.linear));

        GameObject go1 = null;
        Soldier2D soldier2D1 = null;
        if (ObjectPool.Instance.InPool(path1))
        {
            go1 = ObjectPool.Instance.GetPool(path1);
            go1.transform.position = ezp1.startPosition + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet3X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet3Y, 0);
            soldier2D1 = go1.transform.GetChild(0).GetComponent<Soldier2D>();
        }
        else
        {
            go1 = NGUITools.AddChild(parent);
            go1.name = path1;
            go1.transform.position = ezp1.startPosition + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet3X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet3Y, 0);
            GameObject heroSkill = new GameObject("HeroSkill");
            heroSkill.transform.parent = go1.transform;
            heroSkill.transform.localPosition = Vector3.zero;
            heroSkill.name = "HeroSkill";
            go1.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
            soldier2D1 = heroSkill.AddComponent<Soldier2D>();

            FrameVO fVO_Skill1 = new FrameVO();
            fVO_Skill1.FrameName = "skill";
            fVO_Skill1.FramePlayNum = -1;
            fVO_Skill1.FrameTotalNum = 10;
            List<FrameVO> frames1 = new List<FrameVO>();
            frames1.Add(fVO_Skill1);

            soldier2D1.Init(atlas1, frames1, hscd.Path3Frame, false);
        }
        soldier2D1.Play("skill");

        List<object> param1 = new List<object>();
        param1.Add(go1);
        param1.Add(ezp1);

        iTween.MoveTo(go1, iTween.Hash(
            "time", hscd.FlyTime,
            "position", ezp1.endPosition1,
            "oncomplete", "OnFlyComplete13_1",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", param1,
            "easeType", iTween.EaseType.linear));

        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeMin);
        }
    }

    /// <summary>
    /// Dispatches Event_13_0 with the first projectile's parameter before pooling the projectile,
    /// so listeners run while it is still out of the pool.
    /// </summary>
    void OnFlyComplete13_0(List<object> param)
    {
        GameObject go0 = param[0] as GameObject;
        EffectParam13 ezp0 = param[1] as EffectParam13;

        ClientEventArgs cea = new ClientEventArgs();
        cea.data = ezp0;
        Instance.DispatchEvent("Event_13_0", cea);

        ObjectPool.Instance.AddPool(go0);
    }

    /// <summary>
    /// Same as OnFlyComplete13_0 for the Path3 projectile and the copied parameter, under
    /// Event_13_1.
    /// </summary>
    void OnFlyComplete13_1(List<object> param)
    {
        GameObject go1 = param[0] as GameObject;
        EffectParam13 ezp1 = param[1] as EffectParam13;

        ClientEventArgs cea = new ClientEventArgs();
        cea.data = ezp1;
        Instance.DispatchEvent("Event_13_1", cea);

        ObjectPool.Instance.AddPool(go1);
    }

    /// <summary>
    /// Pools the cast root when its animation ends.
    /// </summary>
    void OnEffectComplete13(object sender, ClientEventArgs ca)
    {
        (sender as Soldier2D).RemoveEventListener(Soldier2D.SoldierComplete, OnEffectComplete13);
        ObjectPool.Instance.AddPool((sender as Soldier2D).transform.parent.gameObject);
    }

    /// <summary>
    /// Launches seven Path1 projectiles in a horizontal row. Each flies straight from the start
    /// line to the end line over FlyTime and is pooled on arrival. Sound1 plays once per
    /// projectile, and only the first one carries the parameter through Effect14.
    /// </summary>
    public void PlayHeroSkill14(HeroSkillData heroSkillData, EffectParam14 ezp)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(heroSkillData.No);

        string path1 = heroSkillData.Path1;
        string sound1 = heroSkillData.Sound1;
        Vector3 point0 = ezp.startPosition;
        Vector3 point1 = ezp.endPosition;
        for (int i = 0; i < 7; i++)
        {
            GameObject go = null;
            Soldier2D soldier2D = null;
            Effect14 eff = null;

            FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);

            if (ObjectPool.Instance.InPool(path1))
            {
                go = ObjectPool.Instance.GetPool(path1);
                soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
                // The x offset is (3 - i) times 100 scaled units, so i from 0 to 6 gives 300, 200,
                // 100, 0, -100, -200 and -300 at scale 1, centred on point0. z is the start
                // point's z multiplied by the scale.
                go.transform.position = new Vector3(point0.x + ScreenAutoManager.Instance.GetScale() * (3 - i) * 100 + ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, point0.y + ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, ScreenAutoManager.Instance.GetScale() * point0.z);
                eff = go.GetComponent<Effect14>();
            }
            else
            {
                UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);

                go = NGUITools.AddChild(parent);
                GameObject heroSkill = new GameObject("HeroSkill");
                heroSkill.transform.parent = go.transform;
                heroSkill.transform.localPosition = Vector3.zero;
                heroSkill.name = "HeroSkill";
                go.transform.localScale = new Vector3(heroSkillData.Scale, heroSkillData.Scale, 1);
                soldier2D = heroSkill.AddComponent<Soldier2D>();

                FrameVO fVO_Skill = new FrameVO();
                fVO_Skill.FrameName = "skill";
                fVO_Skill.FramePlayNum = -1;
                fVO_Skill.FrameTotalNum = 10;
                List<FrameVO> frames = new List<FrameVO>();
                frames.Add(fVO_Skill);

                soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                soldier2D.Play("skill");

                go.name = path1;
                go.transform.position = new Vector3(point0.x + ScreenAutoManager.Instance.GetScale() * (3 - i) * 100 + ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, point0.y + ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, ScreenAutoManager.Instance.GetScale() * point0.z);
                eff = go.AddComponent<Effect14>();
            }

            // Only the first projectile is wired, so Event_14 comes from one Effect14 per cast.
            if (i == 0)
            {
                eff.SetEffectInfo(ezp);
                eff.RemoveEventListener("Event_14", OnEffectDispatch14);
                eff.AddEventListener("Event_14", OnEffectDispatch14);
            }
            // The target uses the same row offsets applied to the end point, so each projectile
            // stays in its lane and all seven get the same angle.
            Vector3 target = new Vector3(point1.x + ScreenAutoManager.Instance.GetScale() * (3 - i) * 100 + ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, point1.y + ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, ScreenAutoManager.Instance.GetScale() * point1.z);
            Vector3 angles = GetAngles(go.transform.position, target);
            go.transform.localEulerAngles = angles;
            iTween.MoveTo(go, iTween.Hash(
                "time", hscd.FlyTime,
                "position", target,
                "oncomplete", "OnFlyComplete14",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", go,
                "easeType", iTween.EaseType.linear));
        }

        // This skill uses the ShakeCenter shake instead of ShakeMin.
        if (heroSkillData.IsShake == 1)
        {
            DDPLogic.s_Instance.SceneShake.PlayShake(ShakeType.ShakeCenter);
        }
    }

    /// <summary>
    /// Completion target for each of the seven row projectiles; the object itself is the parameter,
    /// and it goes back to the pool.
    /// </summary>
    void OnFlyComplete14(GameObject go)
    {
        ObjectPool.Instance.AddPool(go);
    }

    /// <summary>
    /// Relays every Event_14 without unsubscribing; PlayHeroSkill14 removes before adding.
    /// </summary>
    void OnEffectDispatch14(object sender, ClientEventArgs ca)
    {
        EffectParam14 ep = ca.data as EffectParam14;
        Instance.DispatchEvent("Event_14", ca);
    }

    /// <summary>
    /// Runs the whole type-15 effect as a coroutine on this component, so it stops if the component
    /// is destroyed.
    /// </summary>
    public void PlayHeroSkill15(HeroSkillData skillData, FightPro fp, int attack, int heroId)
    {
        StartCoroutine(IEffect15_0(skillData, fp, attack, heroId));
    }

    /// <summary>
    /// Repeats once per second for ContinueTime rounds. Each round picks target tiles and builds an
    /// EffectParam15 per tile. It then plays Sound1 and spawns a Path1 animation on each target
    /// that is still present and whose base buff state lacks 4. ContinueTime 3 gives rounds at 0, 1
    /// and 2 seconds; 0 or less gives none.
    /// </summary>
    IEnumerator IEffect15_0(HeroSkillData skillData, FightPro fp, int attack, int heroId)
    {
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(skillData.No);
        int continueTime = skillData.ContinueTime;
        while (continueTime > 0)
        {
            continueTime--;
            int subType = skillData.SubType;
            float attackSkillMul = fp.AttackSkillMul;
            float attackSkillDefMul = fp.AttackSkillDefMul;

            List<string> tileList = new List<string>();
            List<Vector3> posList = new List<Vector3>();
            List<EffectParam15> epList = new List<EffectParam15>();
            List<string> allTileList = new List<string>();
            int ranNum = skillData.RanNum;
            int count = EnemyItemManager.m_Instence._enemyObj.Count;
            // When there are no more enemies than RanNum, every enemy is a target. Otherwise the
            // full key list and RanNum go to FightDataService.RandomRange to make the selection.
            // With 2 enemies and RanNum 3, both enemies are targets.
            if (count <= ranNum)
            {
                foreach (KeyValuePair<string, EnemyItemModel> kv in EnemyItemManager.m_Instence._enemyObj)
                {
                    allTileList.Add(kv.Key);
                }
            }
            else
            {
                List<string> tileListSrt = new List<string>();
                foreach (KeyValuePair<string, EnemyItemModel> kv in EnemyItemManager.m_Instence._enemyObj)
                {
                    tileListSrt.Add(kv.Key);
                }
                allTileList = FightDataService.Instance.RandomRange(tileListSrt, ranNum);
            }

            int count1 = allTileList.Count;
            for (int i = 0; i < count1; i++)
            {
                tileList.Add(allTileList[i]);
                // Positions come from the attack scene view, raised by 25 scaled units and set to
                // z -5 times the scale.
                Vector3 v3 = EnemyItemManager.m_Instence._attackSceneView.getEnemyItemPoint(allTileList[i]);
                Vector3 v = new Vector3(v3.x, v3.y + ScreenAutoManager.Instance.GetScale() * 25, -ScreenAutoManager.Instance.GetScale() * 5);
                posList.Add(v);

                EffectParam15 ep = new EffectParam15();
                ep.heroId = heroId;
                ep.attack = attack;
                ep.attackSkillMul = attackSkillMul;
                ep.attackSkillDefMul = attackSkillDefMul;
                ep.continueTime = skillData.ContinueTime;
                ep.stopTime = skillData.StopTime ;
                ep.subType = subType;
                ep.tile = allTileList[i];
                ep.pos = v;
                ep.offX = skillData.OffSetX;
                ep.offY = skillData.OffSetY;
                ep.delay = skillData.BloodDelay;
                // The skill's No is parsed as an integer here, so a No that is not numeric throws
                // and ends the coroutine.
                ep.skillNo = int.Parse(skillData.No);
                epList.Add(ep);
            }

            string path1 = skillData.Path1;
            string sound1 = skillData.Sound1;
            FightSoundManager.Instance.PlaySound(sound1, hscd.Sound1Delay);

            UIAtlas atlas = FightPreloadManager.Instance.GetAnimationAtlas(path1);
            for (int i = 0; i < epList.Count; i++)
            {
                if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(epList[i].tile))
                {
                    continue;
                }
                EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj[epList[i].tile];
                List<int> state = enemy.GetBaseBuffState();
                if (state.Contains(4))
                {
                    continue;
                }
                GameObject go = null;
                Soldier2D soldier2D = null;
                Effect15 eff = null;
                if (ObjectPool.Instance.InPool(path1))
                {
                    go = ObjectPool.Instance.GetPool(path1);
                    go.transform.position = epList[i].pos + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
                    soldier2D = go.transform.GetChild(0).GetComponent<Soldier2D>();
                    eff = go.GetComponent<Effect15>();
                }
                else
                {
                    go = NGUITools.AddChild(parent);
                    go.name = path1;
                    go.transform.position = epList[i].pos + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);
                    GameObject heroSkill = new GameObject("HeroSkill");
                    heroSkill.transform.parent = go.transform;
                    heroSkill.transform.localPosition = Vector3.zero;
                    heroSkill.name = "HeroSkill";
                    // In this builder the z scale also takes the skill's Scale.
                    go.transform.localScale = new Vector3(skillData.Scale, skillData.Scale, skillData.Scale);
                    soldier2D = heroSkill.AddComponent<Soldier2D>();

                    FrameVO fVO_Skill = new FrameVO();
                    fVO_Skill.FrameName = "skill";
                    fVO_Skill.FramePlayNum = 1;
                    fVO_Skill.FrameTotalNum = 10;
                    fVO_Skill.NextFrame = "loop";

                    FrameVO fVO_Loop = new FrameVO();
                    fVO_Loop.FrameName = "loop";
                    fVO_Loop.FramePlayNum = -1;
                    fVO_Loop.FrameTotalNum = 10;

                    List<FrameVO> frames = new List<FrameVO>();
                    frames.Add(fVO_Skill);
                    frames.Add(fVO_Loop);

                    soldier2D.Init(atlas, frames, hscd.Path1Frame, false);
                    eff = go.AddComponent<Effect15>();
                }
                soldier2D.Play("skill");
                eff.SetEffectInfo(epList[i], enemy);
                // Event_15 is relayed once, and Event_15_1 returns the effect root to the pool.
                eff.RemoveEventListener("Event_15", OnEffectDispatch15);
                eff.AddEventListener("Event_15", OnEffectDispatch15);
                eff.RemoveEventListener("Event_15_1", OnEffectDispatch15_1);
                eff.AddEventListener("Event_15_1", OnEffectDispatch15_1);
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Unsubscribes, then relays the first Event_15 from the Effect15.
    /// </summary>
    void OnEffectDispatch15(object sender, ClientEventArgs ca)
    {
        (sender as Effect15).RemoveEventListener("Event_15", OnEffectDispatch15);
        Instance.DispatchEvent("Event_15", ca);
    }

    /// <summary>
    /// Ends a type-15 effect by unsubscribing and pooling its root, without re-dispatching the
    /// event.
    /// </summary>
    void OnEffectDispatch15_1(object sender, ClientEventArgs ca)
    {
        EffectParam15 ep = ca.data as EffectParam15;
        (sender as Effect15).RemoveEventListener("Event_15_1", OnEffectDispatch15_1);
        ObjectPool.Instance.AddPool((sender as Effect15).gameObject);
    }

#region 最终法术BOSS
    /// <summary>
    /// 最终法术Boss相关
    /// </summary>
    public void PlayHeroSkill60(long heroID, HeroSkillData hsd, List<int> buffID, List<Transform> targetList, HeroIconController hic)
    {
        // Boss-only chain that does not use the pool. Stage 1 plays Path1 at the hero icon's
        // anchor. Its end spawns a looping Path2 projectile to each target, and each arrival plays
        // Path3 and then dispels the enemy buffs listed in buffID. A null hic is logged and the
        // method returns.
        if (hic == null)
        {
            Debug.LogError(hic);
            return;
        }
        HeroSkillConfigData hscd = XMLManager.Instance.HeroSkillConfigClass.GetHeroSkill(hsd.No);
        FightSoundManager.Instance.PlaySound(hsd.Sound1, hscd.Sound1Delay);

        Vector3 point0 = hic.HeroAnchor.position + new Vector3(ScreenAutoManager.Instance.GetScale() * hscd.OffSet1X, ScreenAutoManager.Instance.GetScale() * hscd.OffSet1Y, 0);

        GameObject go = null;
        Soldier2D soldier2D = null;
        // Every stage object is built fresh by GetHeroSkill60_PathX_Ready; index 1 selects Path1
        // and false selects a single play.
        GetHeroSkill60_PathX_Ready(1, false, hsd, hscd, out go, out soldier2D);
        if (go != null)
        {
            go.transform.position = point0;
            if (soldier2D != null)
            {
                CommonDataHost host = BramedexTools.GetComponentInObject<CommonDataHost>(ref go);
                // The host list is the chain's only state: six items, in the order hero id, skill
                // data, config, buff ids, targets, icon controller. Each stage handler checks for
                // exactly six items and reads them by index, so the order must not change.
                host.mList.Clear();
                host.mList.Add(heroID);
                host.mList.Add(hsd);
                host.mList.Add(hscd);
                host.mList.Add(buffID);
                host.mList.Add(targetList);
                host.mList.Add(hic);

                // Path1AnimationEndEvent takes over when this one-shot animation completes.
                soldier2D.AddEventListener(Soldier2D.SoldierComplete, Path1AnimationEndEvent);
                soldier2D.Play("skill");
            }
        }
    }
    /// <summary>
    /// 最终法术Boss相关
    /// </summary>
    private void GetHeroSkill60_PathX_Ready(int index, bool loop, HeroSkillData hsd, HeroSkillConfigData hscd, out GameObject go, out Soldier2D soldier2D)
    {
        // Builds a fresh stage object for index 1, 2 or 3 from Path1, Path2 or Path3, and returns
        // both outputs as null for any other index. The atlas comes from Resources, not
        // FightPreloadManager: the third ';'-separated part of the path is appended to
        // AssetBundle/Fight/HeroSkill/. A path such as a;b;c loads AssetBundle/Fight/HeroSkill/c,
        // and a path with fewer than three parts throws.
        go = null;
        soldier2D = null;
        string path = string.Empty;
        switch (index)
        {
            case 1:
                path = hsd.Path1;
                break;
            case 2:
                path = hsd.Path2;
                break;
            case 3:
                path = hsd.Path3;
                break;
            default:
                return;
        }
        ObjectPool.Instance.InPool(path);
        UIAtlas atlas = null;
        string szPath = path.Split(';')[2];
        szPath = "AssetBundle/Fight/HeroSkill/" + szPath;
        GameObject prefabAtlas = Resources.Load(szPath, typeof(GameObject)) as GameObject;
        atlas = prefabAtlas.GetComponent<UIAtlas>();

        go = NGUITools.AddChild(parent);
        GameObject heroSkill = new GameObject("HeroSkill");
        heroSkill.transform.parent = go.transform;
        // The animation child sits 10 units along -z from its root.
        heroSkill.transform.localPosition = new Vector3(0,0,-10);
        heroSkill.name = "HeroSkill";
        go.transform.localScale = new Vector3(hsd.Scale, hsd.Scale, 1);
        soldier2D = heroSkill.AddComponent<Soldier2D>();

        FrameVO fVO_Skill = new FrameVO();
        fVO_Skill.FrameName = "skill";
        // loop gives play count -1, otherwise 1. Stage 2 is the only caller that passes true.
        fVO_Skill.FramePlayNum = loop ? -1 : 1;
        fVO_Skill.FrameTotalNum = 10;
        List<FrameVO> frames = new List<FrameVO>();
        frames.Add(fVO_Skill);

        // Frame settings follow the index: 2 uses Path2Frame, 3 uses Path3Frame, and 1 uses
        // Path1Frame.
        soldier2D.Init(atlas, frames, index == 2 ? hscd.Path2Frame : (index == 3 ? hscd.Path3Frame : hscd.Path1Frame), false);

        go.name = path;
    }

    /// <summary>
    /// End of stage 1. Reads the host list from the root, the Soldier2D's parent, plays Sound2 and
    /// launches one stage-2 projectile from the stage-1 position to each target that is not null,
    /// over FlyTime. Each projectile gets its own copy of the host list, because the stage-1 root
    /// that holds the original is destroyed right after.
    /// </summary>
    private void Path1AnimationEndEvent(object obj, ClientEventArgs ca)
    {
        Soldier2D soldier = obj as Soldier2D;
        if (soldier != null && soldier.gameObject != null)
        {
            CommonDataHost host = soldier.transform.parent.GetComponent<CommonDataHost>();
            // Only a full six-item list continues the chain. Otherwise the stage-1 root is still
            // destroyed and the chain ends here.
            if (host.mList.Count == 6)
            {
                HeroSkillData hsd = host.mList[1] as HeroSkillData;

                HeroSkillConfigData hscd = host.mList[2] as HeroSkillConfigData;

                List<Transform> tList = host.mList[4] as List<Transform>;

                //播放音效
                FightSoundManager.Instance.PlaySound(hsd.Sound2, hscd.Sound2Delay);

                Vector3 point0 = soldier.transform.position;

                for (int i = 0; i < tList.Count; i++)
                {
                    Transform target = tList[i];
                    if (target == null)
                    {
                        continue;
                    }
                    GameObject go = null;
                    Soldier2D soldier2D = null;
                    GetHeroSkill60_PathX_Ready(2, true, hsd, hscd, out go, out soldier2D);
                    if (go != null)
                    {
                        go.transform.position = point0;
                        if (soldier2D != null)
                        {
                            CommonDataHost host2 = BramedexTools.GetComponentInObject<CommonDataHost>(ref go);
                            //复制父级传来数据
                            host2.mList = BramedexTools.DeepCopy<object>(host.mList);

                            soldier2D.Play("skill");
                            // iTween calls Path2AnimationEndEvent by name with the Soldier2D as
                            // its only argument, which is why that handler takes a single object.
                            iTween.MoveTo(go, iTween.Hash(
                                "position", target.position,
                                "time", hscd.FlyTime,
                                "oncomplete", "Path2AnimationEndEvent",
                                "oncompletetarget", this.gameObject,
                                "oncompleteparams", soldier2D));
                        }
                    }
                }
            }

            soldier.RemoveEventListener("Animation_Complete", Path1AnimationEndEvent);
            // The stage-1 root is destroyed, not pooled, since every boss stage is built fresh.
            Destroy(soldier.transform.parent.gameObject);
        }
        else
        {
            Debug.LogError(soldier + "====" + soldier.gameObject);
        }
    }

    /// <summary>
    /// Arrival of one stage-2 projectile. Plays Sound3, builds a one-shot stage-3 animation where
    /// the projectile stopped with another copy of the host list, then destroys the projectile.
    /// With three targets this runs three times, so three stage-3 animations play and three dispels
    /// follow.
    /// </summary>
    private void Path2AnimationEndEvent(object obj)
    {
        Soldier2D soldier = obj as Soldier2D;
        if (soldier != null && soldier.gameObject != null)
        {
            CommonDataHost host = soldier.transform.parent.GetComponent<CommonDataHost>();
            if (host.mList.Count == 6)
            {
                HeroSkillData hsd = host.mList[1] as HeroSkillData;

                HeroSkillConfigData hscd = host.mList[2] as HeroSkillConfigData;

                List<Transform> tList = host.mList[4] as List<Transform>;

                //播放音效
                FightSoundManager.Instance.PlaySound(hsd.Sound3, hscd.Sound3Delay);

                Vector3 point0 = soldier.transform.position;
                GameObject go = null;
                Soldier2D soldier2D = null;
                GetHeroSkill60_PathX_Ready(3, false, hsd, hscd, out go, out soldier2D);
                if (go != null)
                {
                    go.transform.position = point0;
                    if (soldier2D != null)
                    {
                        CommonDataHost host2 = BramedexTools.GetComponentInObject<CommonDataHost>(ref go);
                        //复制父级传来数据
                        host2.mList = BramedexTools.DeepCopy<object>(host.mList);

                        soldier2D.AddEventListener(Soldier2D.SoldierComplete, Path3AnimationEndEvent);
                        soldier2D.Play("skill");
                    }
                }
            }

            Destroy(soldier.transform.parent.gameObject);
        }
        else
        {
            Debug.LogError(soldier + "====" + soldier.gameObject);
        }
    }

    /// <summary>
    /// End of stage 3: passes the buff id list from slot 3 of the host list to
    /// InitiativeEnemySkill's DispelBuff and destroys the stage-3 root.
    /// </summary>
    private void Path3AnimationEndEvent(object obj, ClientEventArgs ca)
    {
        Soldier2D soldier = obj as Soldier2D;
        if (soldier != null && soldier.gameObject != null)
        {
            CommonDataHost host = soldier.transform.parent.GetComponent<CommonDataHost>();
            if (host.mList.Count == 6)
            {
                //解除敌方技能数据
                List<int> buffID = host.mList[3] as List<int>;

                // Runs once per stage-3 animation, so once for each target that a stage-2
                // projectile reached.
                InitiativeEnemySkill._Instance.DispelBuff(buffID);
            }

            soldier.RemoveEventListener("Animation_Complete", Path3AnimationEndEvent);
            Destroy(soldier.transform.parent.gameObject);
        }
        else
        {
            Debug.LogError(soldier + "====" + soldier.gameObject);
        }
    }
#endregion

    void Update()
    {

    }

    /// <summary>
    /// Calls the parameterless Destroy, then clears the static instance and the parent reference,
    /// so Instance reads null once the manager is gone.
    /// </summary>
    void OnDestroy()
    {
        Destroy();

        _instance = null;
        parent = null;
    }
    #endregion
}
