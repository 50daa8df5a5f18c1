/*
 * Maps world positions to cells of a 4-row by 7-column grid of 90-unit cells, and back. The
 * constructor finds the grid's top-left corner from a UI anchor, a reference cube and a line on
 * the screen, then caches each soldier tile's world position by row and column. CheckInEnemyMap
 * and FindTheNearstEnemyGridFromWorldPos both turn a position into a row and column by flooring
 * its distance from that corner, and both read startX and startY, which CheckInEnemyMap may reset
 * from tile 0_0. BossPosition keeps one marker object on an enemy tile until clearObj destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
public class AttackSceneView {
    public const float gridWidth = 90f;
    public const float gridHeight = 90f;

    /// <summary>
    /// Grid size in cells; the lookups build keys as "row_col", with row below gridRow and column
    /// below gridCol.
    /// </summary>
    public static int gridCol = 7;
    public static int gridRow = 4;

    //敌人阵营的currentFullPoints
    public List<List<Vector3>> _enemyPointArr;
    GameObject _postiontXYZ;
    Vector3 pointAim;
    GameObject obj;
    /// <summary>
    /// The constructor overwrites these starting values before any lookup reads them.
    /// </summary>
    public float offsetX = 110f;
    public float offsetY = -165f;
    /// <summary>
    /// Top-left corner of the grid in world space; the column index grows as x increases and the
    /// row index grows as y falls.
    /// </summary>
    float startX = -283f;
    float startY = 412f;
    public Vector3 enemyXY = new Vector3(0f, 0f, -1f);
    List<string> ListPoint = new List<string>();
    /// <summary>
    /// Last world position BossPosition placed for each tile key; a repeated key overwrites its
    /// entry.
    /// </summary>
    public Dictionary<string, Vector3> BossPointList = new Dictionary<string, Vector3>();
    List<string> ridePoint = new List<string>();

    public AttackSceneView(GameObject postiontXYZ) {
        _postiontXYZ = postiontXYZ;
        pointAim = _postiontXYZ.transform.position;

        var c = postiontXYZ.GetComponent<UIAnchor>().uiCamera;
        // Half the screen width minus half the gap between the screen and the 630-unit grid, e.g.
        // 1280 gives 640 - 325 = 315; Screen.width / 2 is integer division.
        float linex = (Screen.width / 2) - Mathf.Abs(Screen.width - gridCol * gridWidth) / 2;
        // Only the world y of this point, taken at 35% of screen height, is used below, as the row
        // offset.
        Vector3 xline = c.ScreenToWorldPoint(new Vector3(linex, Screen.height * 0.35f, 0f));

        var pBegin = StaticPoint.m_self.cube1.transform.position;

        //列方向的偏移
        offsetX = pBegin.x;
        //行方向的偏移
        offsetY = xline.y;

        //格子左下角开始的位置，列和行方向上各自调整方向
        startX = pointAim.x + offsetX - 0.5f * gridWidth;
        // Moves half a cell left and half a cell up, so the reference position sits in the middle
        // of the first cell.
        startY = pointAim.y + offsetY + 0.5f * gridHeight;
        // Fills _enemyPointArr, which FindTheNearstEnemyGridFromWorldPos needs; it reads the
        // anchor stored above.
        initEnemyItemPoint();
    }

    /// <summary>
    /// 通过敌人所站的格子坐标获得坐标
    /// </summary>
    public Vector3 getEnemyItemPoint(string p) {
        // Keys have the form "row_col"; z is forced to -1 so every returned point has the same
        // depth.
        var pos = SoldierGridManager.Instance.mEnemyTileDic[p].transform.position;
        pos.z = -1;
        return pos;
    }

    /// <summary>
    /// 通过我方角色所站的格子坐标获得坐标
    /// </summary>
    public Vector3 getSoldierItemPoint(string p) {
        var pos = SoldierGridManager.Instance.mSoldierTileDic[p].transform.position;
        pos.z = -1;
        return pos;
    }

    /// <summary>
    /// Returns {row, col} of the cell holding v1, or {-1, -1} when v1 lies outside the 630 by 360
    /// rectangle below and to the right of the corner.
    /// </summary>
    public int[] CheckInEnemyMap(Vector3 v1) {
        int[] index = new int[2]{-1,-1};
        var gridSprite0_0 = SoldierGridManager.Instance.mEnemyTileDic["0_0"];
        // When tile 0_0 carries a UISprite, the corner is recomputed from that tile's position and
        // half its scale, and the new startX and startY persist for later calls of both lookups.
        if(gridSprite0_0.GetComponent<UISprite>() != null){
            float halfHeight = gridSprite0_0.GetComponent<UISprite>().transform.localScale.y/2;
            float halfWidth = gridSprite0_0.GetComponent<UISprite>().transform.localScale.x/2;
            startX = gridSprite0_0.transform.position.x - halfHeight;
            startY = gridSprite0_0.transform.position.y + halfWidth;
        }
        
        // Edges are inclusive, so a point exactly on the right or bottom edge passes here and is
        // clamped below; 90f equals gridHeight.
        if (startX > v1.x || startY < v1.y || (startX + gridCol * gridWidth) < v1.x || (startY - 90f * gridRow) > v1.y) {
            return index;
        }
        float widthB = (startX - v1.x);
        float heightB = (startY - v1.y);
        float widthInnerV = Mathf.Abs((widthB) / AttackSceneView.gridWidth);
        float heightInnerV = Mathf.Abs(heightB / AttackSceneView.gridHeight);

        float widthInnerRem = widthInnerV % 1;
        float heigthInnerRem = heightInnerV % 1;


        // Floors the distance from the corner in cells. 130 / 90 = 1.44 gives 1, 140 / 90 = 1.56
        // also gives 1.
        int widthInner = Mathf.FloorToInt(widthInnerV);
        int heigthInner = Mathf.FloorToInt(heightInnerV);
        // Only a point on the bottom edge reaches gridRow, e.g. startY 400 and y 40 give 360 / 90
        // = 4, which becomes row 3; 3 and 6 equal gridRow - 1 and gridCol - 1 at their default
        // values.
        if (heigthInner >= AttackSceneView.gridRow) {
            heigthInner = 3;
        }
        if (heigthInner < 0) {
            heigthInner = 0;
        }

        if (widthInner >= AttackSceneView.gridCol) {
            widthInner = 6;
        }
        if (widthInner < 0) {
            widthInner = 0;
        }
        index[0] = heigthInner;
        index[1] = widthInner;
        return index;
    }

    /// <summary>
    /// 返回世界坐标，行列index
    /// </summary>
    public List<string> FindTheNearstEnemyGridFromWorldPos(Vector3 worldPos) {
        // Returns row, column, x and y as strings, or null if the bounds test fails; the floats
        // use ToString with no culture, so parsing them back needs the same culture.
        var resultStr = new List<string>();
        var minV3 = _enemyPointArr[1][0];
        // Clamping pulls any outside point onto the nearest grid edge, so a position off the grid
        // still resolves to a border cell.
        var v3 = new Vector3(Mathf.Clamp(worldPos.x, startX, (startX + (AttackSceneView.gridCol * AttackSceneView.gridWidth))), Mathf.Clamp(worldPos.y, ((startY - AttackSceneView.gridHeight * AttackSceneView.gridRow)), startY), worldPos.z);

        if (startX > v3.x || startY < v3.y || (startX + (AttackSceneView.gridCol * AttackSceneView.gridWidth)) < v3.x || ((startY - AttackSceneView.gridHeight * AttackSceneView.gridRow)) > v3.y) {
            return null;
        }
        float widthB = (startX - v3.x);
        float heightB = (startY - v3.y);
        float widthInnerV = Mathf.Abs((widthB) / AttackSceneView.gridWidth);

        float heightInnerV = Mathf.Abs(heightB / AttackSceneView.gridHeight);

        float widthInnerRem = widthInnerV % 1;
        float heigthInnerRem = heightInnerV % 1;


        int widthInner = Mathf.FloorToInt(widthInnerV);

        int heigthInner = Mathf.FloorToInt(heightInnerV);

        // A point clamped to the right or bottom edge floors to 7 or 4; these Min calls bring it
        // back, e.g. x = startX + 630 gives column 6.
        widthInner = Mathf.Min(widthInner, gridCol - 1);
        heigthInner = Mathf.Min(heigthInner, gridRow - 1);

        if (heigthInner >= AttackSceneView.gridRow || widthInner >= AttackSceneView.gridCol) return null;

        // The cached tile position is offset by the anchor's position pointAim to give the
        // returned point.
        var leavingV3 = _enemyPointArr[heigthInner][widthInner];
        Vector3 dropLineV3 = new Vector3(pointAim.x + leavingV3.x, pointAim.y + leavingV3.y, -1f);
        resultStr.Add(heigthInner.ToString());
        resultStr.Add(widthInner.ToString());
        resultStr.Add(dropLineV3.x.ToString());
        resultStr.Add(dropLineV3.y.ToString());

        return resultStr;
    }

    public void BossPosition(string p, GameObject gamePar) {
        // A child is created only while obj compares equal to null; otherwise the same object is
        // moved and gamePar is ignored.
        if (obj == null) {
            obj = NGUITools.AddChild(gamePar);
        }
        obj.transform.position = getEnemyItemPoint(p);
        Vector3 pos = obj.transform.position;
        BossPointList[p] = pos;
    }

    public void clearObj() {
        NGUITools.Destroy(obj);
    }

    public void initEnemyItemPoint() {
        // Builds a fresh table with one inner list per row, read from the soldier tile dictionary
        // rather than the enemy one; every "row_col" key in range must exist there.
        _enemyPointArr = new List<List<Vector3>>();
        var uicamera = _postiontXYZ.GetComponent<UIAnchor>().uiCamera;
        Vector3 screenPoint = uicamera.WorldToScreenPoint(_postiontXYZ.transform.position);

        for (int row = 0; row < gridRow; row++) {
            var pointDepRow = new List<Vector3>();
            _enemyPointArr.Add(pointDepRow);
            for (int col = 0; col < gridCol; col++) {
                var point = SoldierGridManager.Instance.mSoldierTileDic[row + "_" + col].transform.position;
                pointDepRow.Add(point);
            }
        }
    }
}
