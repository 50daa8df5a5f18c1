using UnityEngine;

//英雄技能信息页面
public class UIC_4_Evolutuon_1 : UIC
{
}
