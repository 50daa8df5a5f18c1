/*
 * Flies a reward icon from a local position to ENDPOINT with iTween over 0.8 s, then credits its
 * price to InfiniteBattleUI as coin when the type is 1 and as gold otherwise, and destroys the
 * icon.
 */
using UnityEngine;

public class FlySprites : MonoBehaviour 
{
    public GameObject SOURCE;
    public Transform ENDPOINT;
    public Transform OFFSET;

    public Vector3 TargetPos;

    private InfiniteBattleUI IBUI;

    public void Init()
    {
        TargetPos = ENDPOINT.localPosition + OFFSET.localPosition;
        IBUI = Client.Instance().Data.InfiniteBattleUI;
    }

    public void ShowAt(int type, int price, Vector3 localPos)
    {
        // Lets ShowAt work even when Init was never called.
        if(IBUI == null)
        {
            IBUI = Client.Instance().Data.InfiniteBattleUI;
            TargetPos = ENDPOINT.localPosition + OFFSET.localPosition;
        }

        FlySprite fs = GetOneReady();
        fs.transform.parent = this.transform;
        fs.transform.localPosition = localPos;
        fs.type = type;
        fs.price = price;
        fs.gameObject.SetActive(true);

        iTween.MoveTo(fs.gameObject, iTween.Hash("time", 0.8f, "position", ENDPOINT.transform.position, "oncomplete", "OnFlyToThePoint", "oncompletetarget", this.gameObject, "oncompleteparams", fs, "easeType", iTween.EaseType.easeInOutSine));
    }

    void OnFlyToThePoint(FlySprite fs)
    {
        if(fs.type == 1)
        {
            IBUI.CoinPlus(fs.price);
        }
        else
        {
            IBUI.GoldPlus(fs.price);
        }

        Destroy(fs.gameObject);
    }

    FlySprite GetOneReady()
    {
        // Each call instantiates a fresh clone of SOURCE; nothing is pooled, and OnFlyToThePoint
        // destroys the clone.
        GameObject goh = Instantiate(SOURCE) as GameObject;
        return goh.GetComponent<FlySprite>();
    }
}
