/// <summary>
/// UnknownMsg is 0, the default; the other values follow declaration order.
/// </summary>
public enum ChatMsgType
{
    UnknownMsg,
    //私聊
    PrivateMsg,
    //世界聊天
    WorldMsg,
    //滚动消息
    ScrollMsg,
    //登录消息
    LoginMsg,
    //GMCC消息
    GMCCMsg
}
