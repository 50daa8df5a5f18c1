using UnityEngine;

/// <summary>
/// 批量卖出UI控制器
/// </summary>
public class UIC_27_SaleForMoney : UIC
{

}
