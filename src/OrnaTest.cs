/*
 * Lays out and captures decorative sprites under a container. The Im button builds sprites from a
 * comma-separated list of records. The Om button writes the container's sprites back into the same
 * record form in the log, so the logged text can be fed back as input.
 */
using UnityEngine;

//用于摆放美术提供的ona资源
public class OrnaTest : MonoBehaviour {
	
    public GameObject contrainer;      //存放创建ornament的父节点
    public UISprite Or;
    public GameObject Im;          //输入数据
    public GameObject Om;           //输出数据
    public UILabel lbl;
    
    //输入数据
    string strO = "orna2_-284_425_6_0_0_0_203_186_1_-17,orna2_281_420_6_0_180_0_203_186_1_-17,orna3_323_332_6_0_0_0_179_148_1_-17,orna1_-345_-81_6_0_0_-90.00001_328_64_1_-17,orna1_358_-87_6_0_0_-90.00002_328_64_1_-17";
    

    void Awake()
    {
        UIEventListener.Get(Im).onClick = OnClickIm;
        UIEventListener.Get(Om).onClick = OnClickOm;
        
    }

    //点击输入
    void OnClickIm(GameObject go)
    {
        Import(strO);
    }
    //点击输出
    void OnClickOm(GameObject go)
    {
        Export();
    }


    //进入数据
    void Import(string strO)
    {

        // Each record holds eleven underscore-separated fields: sprite name, local position x y z,
        // euler angles x y z, scale x y z, and depth. The first stored record yields sprite orna2
        // at (-284, 425, 6) with scale (203, 186, 1) and depth -17.
        string[] strOs = strO.Split(',');
        for (int i = 0; i < strOs.Length; i++)
        {
            string name = strOs[i].Split('_')[0];
            // A record with fewer than eleven fields throws IndexOutOfRangeException.
            float x = System.Convert.ToSingle(strOs[i].Split('_')[1]);
            float y = System.Convert.ToSingle(strOs[i].Split('_')[2]);
            float z = System.Convert.ToSingle(strOs[i].Split('_')[3]);
            float rx = System.Convert.ToSingle(strOs[i].Split('_')[4]);
            float ry = System.Convert.ToSingle(strOs[i].Split('_')[5]);
            float rz = System.Convert.ToSingle(strOs[i].Split('_')[6]);
            float sx = System.Convert.ToSingle(strOs[i].Split('_')[7]);
            float sy = System.Convert.ToSingle(strOs[i].Split('_')[8]);
            float sz = System.Convert.ToSingle(strOs[i].Split('_')[9]);
            int depth = System.Convert.ToInt32(strOs[i].Split('_')[10]);
            GameObject orna = NGUITools.AddChild(contrainer);
            orna.transform.localPosition = new Vector3(x, y, z);
            orna.transform.localScale = new Vector3(sx, sy, sz);
            orna.transform.localEulerAngles = new Vector3(rx, ry, rz);
            UISprite sp = orna.AddComponent<UISprite>();
            // New sprites use the Or sprite's atlas and look up their names in it.
            sp.atlas = Or.atlas;
            sp.spriteName = name;
            sp.depth = depth;
            

        }

    }

    //输出数据
    void Export()
    {
        UISprite[] orna = contrainer.GetComponentsInChildren<UISprite>();
        string strOrn = string.Empty;
        for (int i = 0; i < orna.Length; i++)
        {
            // Objects named BackScene are left out of the output.
            if (orna[i].gameObject.name != "BackScene")
            {
                // Fields are written in the same order Import reads them, with floats in their
                // default string form.
                strOrn += orna[i].spriteName + "_" +
               orna[i].gameObject.transform.localPosition.x + "_" +
               orna[i].gameObject.transform.localPosition.y + "_" +
               orna[i].gameObject.transform.localPosition.z + "_" +
               orna[i].gameObject.transform.localEulerAngles.x + "_" +
               orna[i].gameObject.transform.localEulerAngles.y + "_" +
               orna[i].gameObject.transform.localEulerAngles.z + "_" +
               orna[i].gameObject.transform.localScale.x + "_" +
               orna[i].gameObject.transform.localScale.y + "_" +
               orna[i].gameObject.transform.localScale.z + "_" +
               orna[i].depth;
                if (i < orna.Length - 1)
                {
                    strOrn += ",";
                }
            }
           
        }

        // The result appears only in the log.
        Debug.Log(strOrn);
    }


}
