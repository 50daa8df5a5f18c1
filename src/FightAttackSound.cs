/*
 * Queues and plays fight sounds through FightSoundManager in two separate ways. URLs added through
 * AddsoundListUrl are each played once by PlaySound. Separately, setSound assigns attack sounds to
 * soldiers and playSoundAttack plays them. Awake stores the instance in _self so other code can
 * reach it statically.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightAttackSound : MonoBehaviour {

    public static FightAttackSound _self;
    /// <summary>
    /// Maps each soldier to its sound URL. Entries persist across setSound calls and are removed
    /// only by playSoundAttack.
    /// </summary>
    private Dictionary<SoldierItemModel, string> DicsoundUrl = new Dictionary<SoldierItemModel, string>();

    List<string> _soundListUrl = new List<string>();
    List<string> soundURL = new List<string>();
	
    void Awake()
    {
        _self = this;
    }
    public void PlaySound(string url)
    {
        // Each added URL plays at most once, because it is removed after playing. A second call
        // without re-adding it only logs an error.
        if (_soundListUrl.Contains(url))
        {
            FightSoundManager.Instance.PlaySound(url, 0);
            _soundListUrl.Remove(url);
        }
        else
        {
            Debug.LogError("Not sound audio Url !");
        }
        
    }
    public string AddsoundListUrl
    {
        set
        {
            if (!_soundListUrl.Contains(value))
        {
            _soundListUrl.Add(value);
        }
        else
        {
            Debug.LogError("same sound audio Url !");
        }
        }
    }

    public void setSound(List<SoldierItemModel> cancelArray)
    {        
        soundURL.Clear();
      
        int soldierListCount = cancelArray.Count;        
        for (int i = 0; i < soldierListCount; i++)
        {
            SoldierItemModel item = cancelArray[i];
            // Only soldiers whose skill is "shootArrow" pass this test.
            if (item.GetsoldierItemInfoVo.skill != "shootArrow" || item.GetsoldierItemInfoVo.skill == "assassin") 
            {
                continue;
            }
         
            string sound = XMLManager._self.HitEffectXmlClass.GetText(item.GetsoldierItemInfoVo.freeType).sound;
            string tile = item._row + "_" + item._col;            
            // soundURL is cleared on each call. Within one batch, a given sound goes only to the
            // first soldier that uses it, and later soldiers with that sound get no entry.
            if (!soundURL.Contains(sound))
            {
                if (DicsoundUrl.ContainsKey(item))
                {
                    Debug.LogError("FightAttackSound Error");
                }
                else
                {
                    DicsoundUrl.Add(item, sound);
                    soundURL.Add(sound);
                }
            }
            
        }
    }
    public void playSoundAttack(SoldierItemModel soldier )
    {
        
        string url = string.Empty;
        if (DicsoundUrl.ContainsKey(soldier))
        {
            url = DicsoundUrl[soldier];
            FightSoundManager.Instance.PlaySound(url, 0);
           
        }
        // A soldier with combo left keeps its sound for the next attack. At zero or below, the
        // entry is dropped, whether or not it existed.
        if (soldier.GetsoldierItemInfoVo.combo <= 0)
        {
            DicsoundUrl.Remove(soldier);
        }
        
    }

    void OnDestroy()
    {
        _soundListUrl.Clear();
        _soundListUrl = null;
    }
}
