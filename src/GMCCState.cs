/// <summary>
/// NonConnecting is explicitly 0; the later states take 1 to 3 by position.
/// </summary>
public enum GMCCState  //GMCC客服管理器的基本状态
{
    NonConnecting = 0,       //未连接过GMCC客服
    ProblemSelection,        //选择重置GMCC引导界面后，需要选择一个问题
    Chating,                 //选问题完毕后，开始聊天交互状态
    VoteSelection,           //点击关闭GMCC窗口后，弹出是否投票满意度的询问界面
} ;
