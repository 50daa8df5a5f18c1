/*
 * Codes 1 to 6 pair success then failure for init, login and pay in that order, while Unknown is 0
 * and therefore the default value.
 */
using UnityEngine;

public enum PlatformReturnCode
{
    PlatformReturnCode_Unknown = 0,
    PlatformReturnCode_InitSuccess = 1,         //初始化SDK成功回调
    PlatformReturnCode_InitFailed = 2,          //初始化SDK失败回调
    PlatformReturnCode_LoginSuccess = 3,        //登陆成功回调
    PlatformReturnCode_LoginFailed = 4,         //登陆失败回调
    PlatformReturnCode_PaySuccess = 5,          //支付成功回调
    PlatformReturnCode_PayFailed = 6,           //支付失败回调
}
