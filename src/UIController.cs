/*
 * Base class for UI panels. InitEvent routes click and select events from every child box collider
 * to the overridable ClickEvent and SelectEvent. The Require, Show and End methods toggle the
 * panel's GameObject and call the appear and disappear hooks in a fixed order. The child lookup
 * helpers log instead of throwing when something is missing.
 */
using UnityEngine;

/// <summary>
/// 继承自该類的對象 都会接受关于该Panel自身的uiEvent消息
/// </summary>
public class UIController : MonoBehaviour
{

    /// <summary>
    /// 收集當前代理對象下所有boxCollider的uiEvent
    /// </summary>
    protected void InitEvent()
    {
        // The true argument includes inactive children, so colliders under hidden objects are
        // wired as well.
        BoxCollider[] colliders = GetComponentsInChildren<BoxCollider>(true);

        for (int i = 0; i < colliders.Length; i++)
        {
            UIEventListener eventItem = colliders[i].gameObject.GetComponent<UIEventListener>();
            if (eventItem == null)
            {
                eventItem = colliders[i].gameObject.AddComponent<UIEventListener>();
            }

            // Handlers are added with +=, so calling InitEvent twice delivers each event twice.
            eventItem.onClick += ClickEvent;
            eventItem.onSelect += SelectEvent;
        }

        colliders = null;
    }

    /// <summary>
    /// 默認的事件 可不实现該方法
    /// </summary>
    /// <param name="sender"></param>
    protected virtual void ClickEvent(GameObject sender)
    {
    }

    protected virtual void SelectEvent(GameObject sender , bool secected)
    {
    }

    /// <summary>
    /// 在UIManager 创建Controller时 调用
    /// </summary>
    public virtual void Init()
    {

    }

    /// <summary>
    /// 查找子物体&&返回相应脚本
    /// oo不可用于查找孙子物体()
    /// 建议只是查找子类物体
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    protected T GetChild<T>( string name) where T : MonoBehaviour
    {
        
        // FindChild looks only at direct children unless the name holds a path. A missing child
        // and a missing component both log an error and return null.
        Transform t = transform.FindChild(name);
        GameObject g = t != null ? t.gameObject : null;

        if (g == null)
        {
            Debug.LogError("child not Found:" + name);
            return null;
        }

        T o = g.GetComponent<T>();

        if (o == null)
        {
            Debug.LogError(name + " has no such element");
            return null;
        }

        return o;
    }

    /// <summary>
    /// Controller在销毁前，应清除挂在自己身上的UI引用。该方法会在UIController销毁之前被UIManager调用。
    /// </summary>
    public virtual void ClearUIReferences() 
    {

    }

    /// <summary>
    /// 快速查找游戏物体。模式类似this.transform.FindChild(ChildName).gameObject，但本功能做了额外Null判定。
    /// </summary>
    /// <param name="name">Name.</param>
    protected GameObject GetChild(string name)
    {
        Transform t = transform.FindChild(name);
        GameObject g = t != null ? t.gameObject : null;

        if (g == null)
        {
           Debug.Log("not find child of " + name);
        }
        return g;
    }


   //======================== Callback Handlers ===============================

    /// <summary>
    /// 缓存资源之前调用
    /// </summary>
    public virtual void ViewWillAppear()
    {

    }

    /// <summary>
    /// 当UI图片缓存完成后调用
    /// </summary>
    public virtual void ViewDidAppear()
    {

    }

    /// <summary>
    /// 当隐藏一个Controller前调用
    /// </summary>
    public virtual void ViewWillDisAppear()
    {

    }

    /// <summary>
    /// 当一个Controller被隐藏后调用
    /// </summary>
    public virtual void ViewDidDisAppear()
    {

    }

    void OnDestroy()
    {
        ClearUIReferences();
        DestroyObject(this);
    }

    /// <summary>
    /// Order: ViewWillAppear, activate, then ViewDidAppear. RequireEndView mirrors this with
    /// ViewWillDisAppear, deactivation, then ViewDidDisAppear.
    /// </summary>
    public void RequireShowView()
    {
        ViewWillAppear();
        ShowView();
    }

    public void ShowView()
    {
        this.gameObject.SetActive(true);
        ViewDidAppear();
    }

    public void RequireEndView()
    {
        ViewWillDisAppear();
        EndView();
    }

    public void EndView()
    {
        this.gameObject.SetActive(false);
        ViewDidDisAppear();
    }
}
