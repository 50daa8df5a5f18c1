/*
 * Keeps an item's info record and derives its model asset path from it; passing a record to
 * baseIteminfoVo(value) runs initModel, so mModelType must already be set by then.
 */
using UnityEngine;

public class BaseItemModel {
    private BaseItemInfoVo _baseIteminfoVo;
    public string mModelType = string.Empty; //怪物，士兵
    public string _modelUrl;
    public int _col;
    public int _row;

	public BaseItemModel () {
	}

    public BaseItemInfoVo baseIteminfoVo()
    {
        return _baseIteminfoVo;
    }
    public void baseIteminfoVo(BaseItemInfoVo value)
    {
        this._baseIteminfoVo = value;
        initModel();
    }


    public virtual void initModel()
    {
        this._modelUrl = getItemModel();
    }

    public string getItemModel()
    {
        string type = this._baseIteminfoVo._type.ToString();
        // Enemies build the path from the type: for example, type 7 gives
        // AssetBundle/FightSoldier/enemy_7_1/enemy_7_1. Other model types take Module from the
        // troop config entry for that type.
        if (mModelType == GameDefine.ENEMY) //怪物
        {
            return "AssetBundle/FightSoldier/" + mModelType + "_" + type + "_1/" + mModelType + "_" + type + "_1"; 
		} else { //士兵


			TroopConfigItemData configData=XMLManager.Instance.TroopConfigXmlClass.getTroopConfig(type);

			return configData.Module;
		}
    }




    public virtual void reset()
    {
    }
}
