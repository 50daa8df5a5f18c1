/*
 * Data carried by one flying reward sprite: its type and price, which FlySprites reads on arrival,
 * plus source and target points and a FlySprites host set by FromAToB.
 */
using UnityEngine;

public class FlySprite : MonoBehaviour 
{
    private Vector3 Target;
    private Vector3 Source;
    private Vector3 Factor;

    private FlySprites HOST;

    public int type;
    public int price;

    public void FromAToB(Vector3 va, Vector3 vb, FlySprites host)
    {
        HOST = host;
        Target = vb;
        Source = va;
    }

    public void Recycle()
    {
        this.gameObject.SetActive(false);
        Target = Vector3.zero;
        Source = Vector3.zero;
        Factor = Vector3.zero;
        this.transform.localPosition = Vector3.zero;
    }
}
