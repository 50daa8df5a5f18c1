/*
 * Plays one-shot sprite-sheet effects in battle: a hit effect over an enemy, an away effect at a
 * target object that can call back when it ends, and an enemy entrance effect. Each method reuses
 * a pooled object when ObjectPool has one under the lookup name. Otherwise it builds a child of
 * gamePar with a Soldier2D driven by a single FrameVO. It then positions the effect, plays it and
 * subscribes a completion handler. The handlers unsubscribe, then hand the object back to the
 * pool, or destroy it when no pool instance exists; entrance effects are always destroyed. m_This
 * holds the first instance that wakes and is cleared on destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackEffect : MonoBehaviour
{

    /// <summary>
    /// Callback type for awayEffect; it receives the caller's list, or null when no list was given.
    /// </summary>
    public delegate void EventHandler(ArrayList arrList = null);
    public static AttackEffect m_This;
    Soldier2D _animation2D;
    GameObject _attackEffect;
    GameObject _awayEffect;
    bool _attackBool = true;
    bool _awayBool = true;

    void Awake()
    {
        // Only the first instance to wake claims the static reference; later instances leave it
        // unchanged.
        if (m_This == null)
        {
            m_This = this;
        }
    }

    //攻击效果
    public void attackEffect(string url, GameObject gamePar, EnemyItemModel enemy, int fps = 15)
    {
        // On device level 1 no hit effect is shown at all.
        if (GameConfig.Instance.DeviceLevel == 1)    //手机设备判断 低级手机禁用
        {
            return;
        }
        //汇集两种情况的触发(攻击时触发和非战斗时候触发)
        if (enemy.m_Model == null)
            return;


        GameObject effect = null;
        Soldier2D effectSoldier = null;
        // The url is a key into the hit-effect XML table; the entry's name is then used as the
        // pool lookup, the atlas lookup and the new object's name.
        HitEffectInfo vo = XMLManager.getInstance().HitEffectXmlClass.GetText(url);
        if (ObjectPool.Instance.InPool(vo.name))
        {
            effect = ObjectPool.Instance.GetPool(vo.name);
            effectSoldier = effect.GetComponent<Soldier2D>();
        }
        else
        {
            UIAtlas _animationAtlas = FightPreloadManager.Instance.GetAnimationAtlas(vo.name);
            effect = NGUITools.AddChild(gamePar);
            effect.name = vo.name;
            effectSoldier = effect.AddComponent<Soldier2D>();
            FrameVO frameVO = new FrameVO();
            // A newly built effect gets one clip named "attack" over 4 frames; the pooled branch
            // skips this setup and plays the clip the object already has.
            frameVO.FrameName = "attack";
            frameVO.FramePlayNum = -1;
            frameVO.FrameTotalNum = 4;
            List<FrameVO> frameVO2DList = new List<FrameVO>();
            frameVO2DList.Add(frameVO);
            effectSoldier.Init(_animationAtlas, frameVO2DList, fps, false);
        }

        effect.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
        // Worked example: OffsetY 10 at screen scale 1.5 places the effect 45 + 15 = 60 units
        // above the enemy, and one unit along negative z.
        effect.transform.position = enemy.m_Model.transform.position + new Vector3(0, 45 + enemy.enemyItemvo.OffsetY * ScreenAutoManager.Instance.GetScale(), -1);
        effectSoldier.Play("attack");
        // The listener is added on every play and removed by the handler, so a finished effect
        // carries no subscription into its next use.
        effectSoldier.AddEventListener(Soldier2D.SoldierComplete, AttackEffectHandler);
    }

    /// <summary>
    /// 攻击结束移除动画（目前动画序列帧全部使用，下同2015.4.21）
    /// </summary>
    private void AttackEffectHandler(object obj, ClientEventArgs ca)
    {
        Soldier2D mSoldier2D = obj as Soldier2D;
        mSoldier2D.RemoveEventListener(Soldier2D.SoldierComplete, AttackEffectHandler);
        // With no pool instance the effect is destroyed instead of kept.
        if (ObjectPool.Instance != null)
        {
            ObjectPool.Instance.AddPool(mSoldier2D.gameObject);
        }
        else
        {
            Destroy(mSoldier2D.gameObject);
        }
    }


    //离开效果
    public void awayEffect(string url, GameObject gamePar, GameObject gamePoint, int type = 0, ArrayList parList = null, EventHandler eventFun = null)
    {
        // At device level 1 no effect plays, but the callback still fires at once under the same
        // rules as the completion handler: with no list it is always called with null, with a list
        // only while the fight has not been exited.
        if (GameConfig.Instance.DeviceLevel == 1)    //手机设备判断 低级手机禁用
        {
            if (eventFun != null)
            {
                if (parList == null)
                {
                    eventFun(null);
                }
                else
                {
                    if (DDPLogic.s_Instance._ExitFight)
                    {
                        return;
                    }
                    eventFun(parList);
                }

            }
            return;    //手机禁用跳转
        }
        // At other device levels a missing target returns without invoking eventFun, so the caller
        // gets no completion call in that case.
        if (gamePoint == null)
        {
            return;
        }

        GameObject effect = null;
        Soldier2D effectSoldier = null;
        ParamManager param;
        if (ObjectPool.Instance.InPool(url))
        {
            effect = ObjectPool.Instance.GetPool(url);
            effectSoldier = effect.GetComponent<Soldier2D>();
            // The pivot is set again on each reuse, since a pooled object may still carry the
            // pivot of its last use: Bottom by default, Center when type is 1.
            effect.GetComponent<UISprite>().pivot = UIWidget.Pivot.Bottom;
            if (type == 1)
            {
                effect.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
            }
            // The object's ParamManager is reused, or added if absent, because the completion
            // handler reads the callback from it.
            param = effect.GetComponent<ParamManager>();
            if (param == null)
            {
                param = effect.AddComponent<ParamManager>();
            }

        }
        else
        {
            // Every away effect uses the shared death atlas from FightPreloadManager, with an
            // 8-frame "attack" clip at 30 fps, whatever the url.
            UIAtlas _animationAtlas = FightPreloadManager.Instance.GetEffect_Die().GetComponent<UIAtlas>();
            effect = NGUITools.AddChild(gamePar);
            param = effect.AddComponent<ParamManager>();
            effect.name = url;
            effectSoldier = effect.AddComponent<Soldier2D>();
            FrameVO frameVO = new FrameVO();
            frameVO.FrameName = "attack";
            frameVO.FramePlayNum = -1;
            frameVO.FrameTotalNum = 8;
            List<FrameVO> frameVO2DList = new List<FrameVO>();
            frameVO2DList.Add(frameVO);
            effectSoldier.Init(_animationAtlas, frameVO2DList, 30, false);
            effect.GetComponent<UISprite>().pivot = UIWidget.Pivot.Bottom;
            if (type == 1)
            {
                effect.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
            }
        }

        // The callback and list ride on the effect object because AwayEffectHandler only receives
        // the Soldier2D sender; both are overwritten on each reuse.
        param.eventHandlerFun = eventFun;
        param.arrList = parList;
        effect.transform.position = gamePoint.transform.position + new Vector3(0, 0, -1);
        effectSoldier.Play("attack");
        effectSoldier.AddEventListener(Soldier2D.SoldierComplete, AwayEffectHandler);
    }

    /// <summary>
    /// 离开结束移除动画（目前动画序列帧全部使用，下同2015.4.21）
    /// </summary>
    private void AwayEffectHandler(object obj, ClientEventArgs ca)
    {
        Soldier2D mSoldier2D = obj as Soldier2D;
        mSoldier2D.RemoveEventListener(Soldier2D.SoldierComplete, AwayEffectHandler);
        GameObject effect = mSoldier2D.gameObject;
        // ParamManager is fetched before the object goes back to the pool or is destroyed; Unity
        // defers Destroy to the end of the frame, so the callback below still runs after the
        // effect is released.
        ParamManager param = effect.GetComponent<ParamManager>();
        if (ObjectPool.Instance != null)
        {
            ObjectPool.Instance.AddPool(mSoldier2D.gameObject);
        }
        else
        {
            Destroy(mSoldier2D.gameObject);

        }
        if (param.eventHandlerFun != null)
        {
            if (param.arrList == null)
            {
                param.eventHandlerFun(null);
            }
            else
            {
                // A non-null list is dropped once DDPLogic reports the fight exited; a callback
                // with a null list runs regardless.
                if (DDPLogic.s_Instance._ExitFight)
                {
                    return;
                }
                param.eventHandlerFun(param.arrList);
            }
        }
    }

    /// <summary>
    /// Enemy 出场特效
    /// </summary>
    public void enemyIniEffect(string url, GameObject gamePar, Vector3 point, string frame, int fps = 15, int FramePlayNum = 1)
    {
        GameObject effect = null;
        Soldier2D effectSoldier = null;
        if (ObjectPool.Instance.InPool(url))
        {
            effect = ObjectPool.Instance.GetPool(url);
            effectSoldier = effect.GetComponent<Soldier2D>();
        }

        else
        {
            UIAtlas _animationAtlas = FightPreloadManager.Instance.GetAnimationAtlas(url);
            effect = NGUITools.AddChild(gamePar);
            effect.name = url;
            effectSoldier = effect.AddComponent<Soldier2D>();
            effect.transform.localScale = Vector3.one;
            // Only a newly built effect gets its scale reset to one; the clip name, play count and
            // fps come from the caller.
            FrameVO frameVO = new FrameVO();
            frameVO.FrameName = frame;
            frameVO.FramePlayNum = FramePlayNum;
            frameVO.FrameTotalNum = 4;
            List<FrameVO> frameVO2DList = new List<FrameVO>();
            frameVO2DList.Add(frameVO);
            effectSoldier.Init(_animationAtlas, frameVO2DList, fps, false);
        }

        // Unlike the hit effect, the effect sits at the given point, unshifted apart from one unit
        // along negative z, and its pivot is always Center.
        effect.transform.position = point + new Vector3(0, 0, -1);
        effect.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
        effectSoldier.Play(frame);
        effectSoldier.AddEventListener(Soldier2D.SoldierComplete, enemyIniHandler);
    }

    /// <summary>
    /// EnemyObj出场移除动画
    /// </summary>
    private void enemyIniHandler(object obj, ClientEventArgs ca)
    {
        Soldier2D mSoldier2D = obj as Soldier2D;
        mSoldier2D.RemoveEventListener(Soldier2D.SoldierComplete, enemyIniHandler);
        // Entrance effects are destroyed, never returned to the pool.
        Destroy(mSoldier2D.gameObject);
    }

    void OnDestroy()
    {
        Destroy(_attackEffect);
        Destroy(_awayEffect);
        Destroy(_animation2D);
        _attackEffect = null;
        _awayEffect = null;
        _animation2D = null;

        // Clears the static reference so later users of m_This see null rather than a destroyed
        // component.
        m_This = null;
    }
}
