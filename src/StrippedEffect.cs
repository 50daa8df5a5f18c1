/*
 * Draws a strip between two transforms using one material and a grid-UV mesh. InitData picks the
 * shader, looking one up by name when none is assigned, then builds a material from it, puts it on
 * the MeshRenderer and stores the endpoints; it must run before Update, which reads mat, start and
 * end every frame. Each Update first rebuilds the mesh if the endpoints moved. It then places this
 * object midway between the raised start and the end and pushes direction, length, width,
 * textures, scroll speed and intensities into the material. The mesh holds only UVs over a meshRow
 * by meshCol grid.
 */
using UnityEngine;

//条状效果制作器
//该脚本自动将UV平铺成网格
//meshRow(行) meshCol(列) 分别为UV切割成的行数列数
/// <summary>
/// 调用流程：util.AddComponen 绑定开始与结束物体
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class StrippedEffect : MonoBehaviour {
    /// <summary>
    /// Threshold on the summed squared movement of both endpoints: moving one endpoint by less than
    /// 0.1 (squared 0.01) does not trigger a rebuild.
    /// </summary>
    private static float EPSILON = 0.01f;
    public Transform start;//将开始点的transform拖入start
    public Transform end;//将结束点的transform拖入end
    public Texture2D mainTex;//将贴图图片拖入mainTex
    public Texture2D subTex;//将贴图图片拖入subTex
    public Texture2D bumpMap;//bumpMap:凹凸贴图
    public float lineWidth = 1;//默认线宽为1

    public Shader shader;
    public Vector4 speed = new Vector4(0, 1, 0, 1);//默认速度为（0，1，0，1）
    public Vector2 bumpMapScale = new Vector2(1, 3);//默认凹凸贴图缩放

    protected Material mat;
    protected MeshFilter mf;
    protected MeshRenderer mr;

    /// <summary>
    /// Private, and changed only by the clamp in ConstructStripMeshPro, so the grid stays 1 by 1.
    /// </summary>
    private int meshRow = 1;//默认初始行数
    private int meshCol = 1;//默认初始列数
    public float bumpAmt = 3.0f;
    public float IntensityMain = 4.8f;
    public float IntensitySub = 0.7f;

    /// <summary>
    /// Endpoint positions at the last rebuild; both start at zero, so endpoints that are still that
    /// close to the origin on the first frame build no mesh until they move.
    /// </summary>
    Vector3 preStartPos = Vector3.zero;
    Vector3 preEndPos = Vector3.zero;

    /// <summary>
    /// 模型上抬高度差
    /// </summary>
    private Vector3 deltaVecotr = new Vector3(0, 40.0f, 10.0f);

    /// <summary>
    /// 绑定开始与结束物体
    /// </summary>
    /// <param name="startTrans">开始物体</param>
    /// <param name="endTrans">结束物体</param>
    public void InitData(Transform startTrans, Transform endTrans)
    {
        if (!shader)
        {
            shader = Shader.Find("RenveNo/Effect UVAnim Billboard For Orthographic");//绑定shader
        }


        // Each call creates a fresh material and replaces the renderer's material with it.
        mat = new Material(shader);
        mr = GetComponent<MeshRenderer>();
        mr.material = mat;//设置它的材质

        start = startTrans;
        end = endTrans;
    }

    void Update()
    {
        // Runs first and returns early on a null endpoint or on movement below EPSILON.
        ConstructStripMeshPro();//调用主要函数

        //下面的操作都是为了shader（材质着色器）传输显示需要相应效果的定值
        transform.position = 0.5f * (start.position + deltaVecotr + end.position);
        // Example: start (0,0,0) and end (0,40,40) give a raised start of (0,40,10), position
        // (0,40,25), dir (0,0,30) and length 30.
        Vector3 dir = end.position - (start.position + deltaVecotr);
        float length = dir.magnitude;
        // When the length is zero, Vector3.Normalize yields the zero vector, so _AllowedRotDir
        // becomes all zeros.
        dir = Vector3.Normalize(dir);

        mat.SetVector("_AllowedRotDir", new Vector4(dir.x, dir.y, dir.z, 0));//设置旋转方向
        mat.SetTexture("_MainTex", mainTex);//传输主贴图
        mat.SetTexture("_SubTex", subTex);
        mat.SetTexture("_BumpMap", bumpMap);//传输bumpMap贴图
        mat.SetTextureScale("_BumpMap", bumpMapScale);//传输缩放值
        mat.SetFloat("_Width", lineWidth);
        mat.SetFloat("_Length", length);
        mat.SetVector("_ScrollSpeed", speed);//传输速度值
        mat.SetFloat("_BumpAmt", bumpAmt);
        mat.SetFloat("_IntensityMain", IntensityMain);
        mat.SetFloat("_IntensitySub", IntensitySub);
        // Components stay 0 for a missing texture; a 256 by 128 mainTex gives x = 1/256 =
        // 0.00390625 and y = 1/128 = 0.0078125.
        Vector4 texelSize = Vector4.zero;
        if (mainTex)
        {
            texelSize.x = 1.0f / mainTex.width;
            texelSize.y = 1.0f / mainTex.height;
        }
        if (subTex)
        {
            texelSize.z = 1.0f / subTex.width;
            texelSize.w = 1.0f / subTex.height;
        }
        mat.SetVector("_TexelSize", texelSize);
    }

    void ConstructStripMeshPro()//平铺网格函数
    {
        if (start == null || end == null)
        {
            return;
        }

        // Example: both ends moving 0.05 give 0.0025 + 0.0025 = 0.005, which is below 0.01, so the
        // old mesh is kept.
        if (((preStartPos - start.position).sqrMagnitude + (preEndPos - end.position).sqrMagnitude) < EPSILON)
        {
            return;
        }


        preStartPos = start.position;
        preEndPos = end.position;

        // Clamping to 1..10 keeps the 1f / meshCol and 1f / meshRow divisions finite and caps the
        // buffers at 121 vertices and 600 indices.
        meshRow = Mathf.Clamp(meshRow, 1, 10);
        meshCol = Mathf.Clamp(meshCol, 1, 10);

        mf = GetComponent<MeshFilter>();

        // The default 1 by 1 grid gives 4 vertices and 6 indices, which makes two triangles.
        int vertsNum = (meshRow + 1) * (meshCol + 1);
        int indexNum = 6 * meshRow * meshCol;

        Vector3[] verts = new Vector3[vertsNum];
        Vector2[] texs = new Vector2[vertsNum];
        int[] indices = new int[indexNum];

        // vert never changes, so every vertex sits at the local origin and only the UVs differ.
        Vector3 vert = Vector3.zero;
        float colOffest = 1f / meshCol;
        float RewOffest = 1f / meshRow;

        for (int r = 0; r != meshRow + 1; ++r)
        {
            for (int c = 0; c != meshCol + 1; ++c)
            {
                // Row-major, with meshCol + 1 vertices per row; for a 1 by 1 grid, indices 0 to 3
                // get UVs (0,0), (1,0), (0,1) and (1,1).
                int index = r * (meshCol + 1) + c;
                verts[index] = vert;
                texs[index] = new Vector2(colOffest * c, RewOffest * r);
            }
        }

        for (int r = 0; r != meshRow; ++r)
        {
            for (int c = 0; c != meshCol; ++c)
            {
                // Each cell writes six indices starting at 6 times its cell number; for a 1 by 1
                // grid, LT 0, RT 1, LB 2 and RB 3 give triangles (0,1,2) and (1,3,2).
                int curIndex = 6 * (r * meshCol + c);
                int indicesLeftTop = (meshCol + 1) * (r) + (c);
                int indicesLeftBottom = (meshCol + 1) * (r + 1) + (c);
                int indicesRightTop = (meshCol + 1) * (r) + (c + 1);
                int indicesRightBottom = (meshCol + 1) * (r + 1) + (c + 1);
                indices[curIndex] = indicesLeftTop;
                indices[curIndex + 1] = indicesRightTop;
                indices[curIndex + 2] = indicesLeftBottom;
                indices[curIndex + 3] = indicesRightTop;
                indices[curIndex + 4] = indicesRightBottom;
                indices[curIndex + 5] = indicesLeftBottom;
            }
        }
        // Clearing drops the old triangles first, so the new vertex array can be assigned without
        // leaving stale indices out of range.
        mf.mesh.Clear();
        mf.mesh.vertices = verts;
        mf.mesh.uv = texs;
        mf.mesh.triangles = indices;
    }
}
