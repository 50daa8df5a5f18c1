using UnityEngine;

//英雄基本信息页面
public class UIC_3_Evolution_0 : UIC
{
}
