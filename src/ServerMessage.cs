/// <summary>
/// Holds the integer message ids exchanged with the game server, grouped by feature, as constants
/// that other code uses as keys, for example SocketMgr registering a login handler under
/// SERVER_LOGIN_REQ with NetMessageDispather. Most requests pair with a response one step higher,
/// but many hex values count like decimals, so 0xA019 is answered by 0xA020, a jump from 40985 to
/// 40992. Some ids stand alone, and 0xA010 is shared by two names. The class has no state or
/// methods; changing a value changes which messages code keyed on it will match.
/// </summary>
public class ServerMessage
{
    /// <summary>
    /// The reconnect pair and the keep-alive id sit at the top of the 16-bit range, 0xFFFA to
    /// 0xFFFF, above every feature id, which start at 0xA005.
    /// </summary>
    public const int SERVER_RECONNECT_REQ = 0xFFFA;     //65530  断线重连 
    public const int SERVER_RECONNECT_RESP = 0xFFFB;    //65531  断线重连

    public const int SERVER_ACTIVE_REQ = 0xFFFF;   //65535应该是服务器和客户端用于延长socket生命时长的，就是心跳包

	//登录
    public const int SERVER_LOGIN_REQ = 0xA007;    //40967
    /// <summary>
    /// Login is the pair where the response sits below the request, 0xA006 answering 0xA007, with a
    /// separate first-login response one above the request at 0xA008.
    /// </summary>
    public const int SERVER_LOGIN_RESP = 0xA006;   //40966
    public const int SERVER_LOGINFIRST_RESP = 0xA008;   //40968
    //
    public const int SERVER_LOGINOUT_RESP  = 0xA010;   //登出         40976


    /// <summary>
    /// 0xA005 (40965) has no response constant of its own.
    /// </summary>
    public const int SERVER_CREQTEROLE_REQ = 0xA005;    //复制角色
    /// <summary>
    /// Same integer 0xA010 as SERVER_LOGINOUT_RESP above, so a handler registered under either name
    /// receives messages for both.
    /// </summary>
    public const int SERVER_LOGOUT_REQ = 0xA010;    //注销       40976

	 //查询player基本信息
    public const int SERVER_QUERYROLEINFO_REQ = 0xA017;     //40983
    public const int SERVER_QUERYROLEINFO_RESP = 0xA018;   //40984

    public const int SERVER_QUERYSPIRIT_REQ = 0xA019;    //精力 40985
    public const int SERVER_QUERYSPIRIT_RESP = 0xA020;    //精力 40992
    public const int SERVER_QUERYBUYSPIRIT_REQ = 0xA021;    //花费        40993
    public const int SERVER_QUERYBUYSPIRIT_RESP = 0xA022;    //花费      40994
    public const int SERVER_BUYSPIRIT_REQ = 0xA023;    //精力     40995
    public const int SERVER_BUYSPIRIT_RESP = 0xA024;     //精力    40996

    public const int SERVER_CHANGENAME_REQ = 0xA027;     //40999
    public const int SERVER_CHANGENAME_RESP = 0xA028;   //41000

    /// <summary>
    /// Response-only id 0xA01B (40987) uses a true hex digit and falls between the spirit ids; no
    /// request constant pairs with it.
    /// </summary>
    public const int SERVER_RoleLevelUp_RESP = 0xA01B;   //40987

    /// <summary>
    /// 0xA029 is answered by 0xA030, which is 41008, so deriving a response by adding 1 to the
    /// request would give 41002 and miss it.
    /// </summary>
    public const int SERVER_GETUSERGUIDE_REQ = 0xA029;    //41001
    public const int SERVER_GETUSERGUIDE_RESP = 0xA030;   //41008

    public const int SERVER_SETUSERGUIDE_REQ = 0xA031;    //41009
    public const int SERVER_SETUSERGUIDE_RESP = 0xA032;   //41010

    public const int SERVER_QUERYPLOTINFO_REQ = 0xA033;   // 查询剧情信息         41011
    public const int SERVER_QUERYPLOTINFO_RESP = 0xA034;   //                    41012
    public const int SERVER_UPDATEPLOTINFO_REQ = 0xA035;   // 更新剧情信息       41013
    public const int SERVER_UPDATEPLOTINFO_RESP = 0xA036;   //                   41014

    public const int SERVER_ACTIVATE_REQ = 0xA037;    //激活码     41015
    public const int SERVER_ACTIVATE_RESP = 0xA038;    //激活码   41016


    /// <summary>
    /// 0xA043 and 0xA045 continue the account block at 41027 and 41029, each answered by the next
    /// id.
    /// </summary>
    public const int SERVER_APPRECEIPT_REQ = 0xA043;    //41027  只在IOS中有用      
    public const int SERVER_APPRECEIPT_RESP = 0xA044;

    public const int SERVER_CHANGEPIC_REQ = 0xA045;    //41029 修改醒目信息
    public const int SERVER_CHANGEPIC_RESP = 0xA046;

	//---------------------------怪物------------------------
	
	//查询上阵怪物
    public const int SERVER_QUERYHEROINFO_REQ = 0xA101;     //41217
    /// <summary>
    /// Monster ids start the 0xA1xx block at 0xA101; names such as _RESQ are spelled as they stand
    /// and must be referenced that way.
    /// </summary>
    public const int SERVER_QUERYHEROINFO_RESQ = 0xA102;    //41218

    public const int SERVER_QUERYHEROONARRAY_REQ = 0xA103;    //41219   阵容槽上的怪物
    public const int SERVER_QUERYHEROONARRAY_RESP = 0xA104;   //41220

    public const int SERVER_MANAGEHERO_REQ = 0xA105;    //41221  上阵交换怪物
    public const int SERVER_MANAGEHERO_RESP = 0xA106;   //41222

    /// <summary>
    /// Declared before 0xA109 although its value is higher, so file order says nothing about id
    /// order.
    /// </summary>
    public const int SERVER_HEROLEVELUP_REQ = 0xA117;     //41239    怪物升级
    public const int SERVER_HEROLEVELUP_RESP = 0xA118;    //41240

    /// <summary>
    /// 0xA109 pairs with 0xA110, which is 41232, a gap of 7.
    /// </summary>
    public const int SERVER_HEROMERGE_REQ = 0xA109;     //41225   怪物转换
    public const int SERVER_HEROMERGE_RESP = 0xA110;

    public const int SERVER_QUERYMONSTER_REQ = 0xA111;     //41233   查询所有怪物
    public const int SERVER_QUERYMONSTER_RESP = 0xA112;

    public const int SERVER_QUERYSTUFF_REQ = 0xA113;    // 查询怪物碎片    41235
    public const int SERVER_QUERYSTUFF_RESP = 0xA114;

    public const int SERVER_BUYHERO_REQ = 0xA115;     // 购买怪物        41237
    public const int SERVER_BUYHERO_RESP = 0xA116;

    public const int SERVER_SALEMONSTER_REQ = 0xA121;    //  出售怪物      41249
    public const int SERVER_SALEMONSTER_RESP = 0xA122;

    public const int SERVER_EXTENMONSTERNUMLIMIT_REQ = 0xA131;    //增加背包    41265
    public const int SERVER_EXTENMONSTERNUMLIMIT_RESP = 0xA132;

    //查询副本
    public const int SERVER_QUERYCARBON_REQ = 0xA201;     //41473
    /// <summary>
    /// Dungeon ids form the 0xA2xx block; the star exchange pair 0xA203 (41475) is declared much
    /// further down the class.
    /// </summary>
    public const int SERVER_QUERYCARBON_RESP = 0xA202;   //41474

    public const int SERVER_QUERYCARBONLEFTTIME_REQ = 0xA205;      //41477  剩余购买时间
    public const int SERVER_QUERYCARBONLEFTTIME_RESP = 0xA206;    //41478

     //查询军团 区域 段 数据
    public const int SERVER_QUERYSOLDIER_REQ = 0xA301;          //41729
    /// <summary>
    /// The 0xA3xx block holds only this query and upgrade pair.
    /// </summary>
    public const int SERVER_QUERYSOLDIER_RESP = 0xA302;

    public const int SERVER_SOLDIERUPGRADE_REQ = 0xA303;        //41731        升级
    public const int SERVER_SOLDIERUPGRADE_RESP = 0xA304;

    /// <summary>
    /// 0xA423 lies among the 0xA4xx activity and chat ids although it is grouped here with the
    /// soldier ids.
    /// </summary>
    public const int SERVER_GMCCMSG_REQ = 0xA423;          //42019   发送gm消息
    public const int SERVER_GMCCMSG_RESP = 0xA424;

    //怪物升级
    public const int SERVER_UPGRADEHEROBYEQUIPMENT_REQ = 0xA119;     //41241   通过装备升级怪物
    /// <summary>
    /// These two pairs use real hex letters, 0xA119/0xA11A and 0xA11B/0xA11C (41241 to 41244), so
    /// each response is exactly one above its request, unlike 0xA109/0xA110.
    /// </summary>
    public const int SERVER_UPGRADEHEROBYEQUIPMENT_RESP = 0xA11A;

    public const int SERVER_UPGRADEHEROBYFRAGMENT_REQ = 0xA11B;     //41243   通过记忆碎片升级怪物
    public const int SERVER_UPGRADEHEROBYFRAGMENT_RESP = 0xA11C;

    //记忆碎片
    public const int SERVER_QUERYFRAGMENTINFO_REQ = 0xA531;            //42289     查询碎片
    /// <summary>
    /// Fragment and lottery ids run 0xA531 to 0xA538, then continue at 0xA539/0xA540 (42297/42304)
    /// near the end of the class.
    /// </summary>
    public const int SERVER_QUERYFRAGMENTINFO_RESP = 0xA532;          //42290

    public const int SERVER_FRAGMENTCOMPOSE_REQ = 0xA533;            //42291     合成怪物
    public const int SERVER_FRAGMENTCOMPOSE_RESP = 0xA534;

    //抽卡
    public const int SERVER_LOTTERYPLAY_REQ = 0xA535;                //42293     抽卡
    public const int SERVER_LOTTERYPLAY_RESP = 0xA536;

    public const int SERVER_LOTTERYINFO_REQ = 0xA537;              //42295   查询抽卡消息
    public const int SERVER_LOTTERYINFO_RESP = 0xA538;

	//战斗
    public const int SERVER_STARTFIGHT_REQ = 0xB001;        //开始战斗     45057
    /// <summary>
    /// Battle ids start the 0xBxxx range at 0xB001; the verification, reborn and skill pairs
    /// further down continue the same block.
    /// </summary>
    public const int SERVER_STARTFIGHT_RESP = 0xB002;

    public const int SERVER_ENDFIGHT_REQ = 0xB003;          //结束战斗      45059
    public const int SERVER_ENDFIGHT_RESP = 0xB004;

    //GM指令
    public const int SERVER_GM_REQ = 0xC001;

    //玩家成长
    public const int SERVER_GETLOGINREWARD_REQ = 0xA413;    //获取登陆奖励
    public const int SERVER_GETLOGINREWARD_RESP = 0xA414;

    /// <summary>
    /// Response-only id at 0xD006 (53254), the only constant in the 0xDxxx range.
    /// </summary>
    public const int SERVER_GETLEVELREWARD_RESP = 0xD006;    //获取等级奖励

    //活动
    public const int SERVER_LOGINREWARD_REQ = 0xA403;       //登入奖励
    /// <summary>
    /// Two separate login reward pairs exist, 0xA403/0xA404 (41987/41988) here and 0xA413/0xA414
    /// (42003/42004) above; they are different integers and do not alias.
    /// </summary>
    public const int SERVER_LOGINREWARD_RESP = 0xA404;

    //漏包防沉默200213
    public const int SERVER_VERIFYROLEDAMAGE_REQ = 0xB007;//胜利验证                 45063
    public const int SERVER_VERIFYROLEDAMAGE_RESP = 0xB008;//胜利验证返回           45064

    /// <summary>
    /// The verification requests are not declared in numeric order: 0xB007 comes first, then
    /// 0xB009, then 0xB005 (45061).
    /// </summary>
    public const int SERVER_VERIFYMONDIE_REQ = 0xB009;//怪物死亡验证      45065
    public const int SERVER_VERIFYMONDIE_RESP = 0xB00A;//怪物死亡验证返回

    public const int SERVER_VERIFYBALLDIS_REQ = 0xB005;//小球位置验证    45061
    public const int SERVER_VERIFYBALLDIS_RESP = 0xB006;//小球位置验证返回

    /// <summary>
    /// No constant here uses 0xB00B to 0xB010, so this pair follows 0xB00A directly in value.
    /// </summary>
    public const int SERVER_RBORNQUERY_REQ = 0xB011;//请求玩家重生相关   45073
    public const int SERVER_RBORNQUERY_RESP = 0xB012;//返回玩家重生相关

    public const int SERVER_REBORN_REQ = 0xB013;//请求玩家重生
    public const int SERVER_REBORN_RESP = 0xB014;//返回玩家重生

    public const int SERVER_VERIFYSKILL_REQ = 0xB015;//验证技能
    public const int SERVER_VERIFYSKILL_RESP = 0xB016;//验证技能返回

    //活跃度
    public const int SERVER_ACTIVITYNUM_REQ = 0xB017;
    public const int SERVER_ACTIVITYNUM_RESP = 0xB018;

    //筛选
    public const int SERVER_MAILLIST_REQ = 0xA431;          //邮件列表   42033
    public const int SERVER_MAILLIST_RESP = 0xA432;
    
    public const int SERVER_SENDMAIL_REQ = 0xA433;          //发送邮件  42035
    public const int SERVER_SENDMAIL_RESP = 0xA434;

    public const int SERVER_READMAIL_REQ = 0xA435;       //读邮件      42037
    public const int SERVER_READMAIL_RESP = 0xA436;

    public const int SERVER_DELMAIL_REQ = 0xA437;         // 删除邮件   42039
    public const int SERVER_DELMAIL_RESP = 0xA438;
    
    /// <summary>
    /// New-mail and mail-full notices are response-only ids with no request constant.
    /// </summary>
    public const int SERVER_NEWMAIL_RESP = 0xA442;         //新邮件   42050

    public const int SERVER_MAILFULL_RESP = 0xA444;        //邮件是否已满   42052

    //聊天
    public const int SERVER_CHAT_REQ = 0xA421;             //42017
    /// <summary>
    /// 0xA421 (42017) directly follows 0xA420, the activity reward response declared later in the
    /// class.
    /// </summary>
    public const int SERVER_CHAT_RESP = 0xA422;

    //好友
    public const int SERVER_FRIENDLIST_REQ = 0xA501;            //查询好友信息42241
    /// <summary>
    /// Friend ids occupy 0xA501 to 0xA516; the friend-help pair 0xA503/0xA504 is listed after
    /// 0xA511/0xA512 although its value is lower.
    /// </summary>
    public const int SERVER_FRIENDLIST_RESP = 0xA502;
    
    public const int SERVER_ADDFREND_REQ = 0xA505;                //请求加好友     42245
    public const int SERVER_ADDFREND_RESP = 0xA506;
    
    public const int SERVER_QUERYFRIEND_REQ = 0xA507;               //根据用户名查询好友      42247
    public const int SERVER_QUERYFRIEND_RESP = 0xA508;
    
    public const int SERVER_DEALFRIENDREQ_REQ = 0xA509;             //处理加好友请求           42249
    public const int SERVER_DEALFRIENDREQ_RESP = 0xA510;
    
    public const int SERVER_DEALFRIEND_REQ = 0xA511;                //处理好友            42257
    public const int SERVER_DEALFRIEND_RESP = 0xA512;
    
    public const int SERVER_FIGHTHELP_REQ = 0xA503;             //搜索好友援助       42243
    public const int SERVER_FIGHTHELP_RESP = 0xA504;
    
    public const int SERVER_FRIENDPOWER_REQ = 0xA513;           //好友体力请求赠送        42259
    public const int SERVER_FRIENDPOWER_RESP = 0xA514;
    
    /// <summary>
    /// Response-only id 0xA516 with no matching request constant.
    /// </summary>
    public const int SERVER_FRIEDENDINFO_RESP = 0xA516;         //检查好友信息是否更新      42262

    //玩家活动-签到
    public const int SERVER_SIGNUPDATE_REQ = 0xA025;             //签到  40997
    /// <summary>
    /// Sign-in uses 0xA025/0xA026 (40997/40998) in the account block, not the 0xA5xx range of the
    /// invite ids below.
    /// </summary>
    public const int SERVER_SIGNUPDATE_RESP = 0xA026;

    //玩家活动-邀请
    public const int SERVER_QUERYINVITEINFO_REQ = 0xA517;          //42263 查询邀请信息
    public const int SERVER_QUERYINVITEINFO_RESP = 0xA518;

    public const int SERVER_ADDINVITEINFO_REQ = 0xA519;            //42265 请求添加邀请
    public const int SERVER_ADDINVITEINFO_RESP = 0xA520;

    public const int SERVER_INVITEDETAIL_REQ = 0xA521;               //42273 查询邀请详细信息
    public const int SERVER_INVITEDETAIL_RESP = 0xA522;

    /// <summary>
    /// The invite reward pair lives at 0xA415 in the activity block rather than with 0xA517 to
    /// 0xA522.
    /// </summary>
    public const int SERVER_INVITEREWARD_REQ = 0xA415;              //42005 请求邀请奖励
    public const int SERVER_INVITEREWARD_RESP = 0xA416;

    //商城 购买
    public const int SERVER_QUERYITEM_REQ = 0xA541;               //42305  查询商城中的商品
	public const int SERVER_QUERYITEM_RESP = 0xA542;

    //购买
    public const int SERVER_BUYITEM_REQ = 0xA543;                  //42307 购买
	public const int SERVER_BUYITEM_RESP = 0xA544;
	
	/// <summary>
	/// 0xA545 (42309) has no response constant; 0xA547 starts a separate query pair.
	/// </summary>
	public const int SERVER_CHARGEREQ_REQ = 0xA545;                //42309
	
	public const int SERVER_QUERYMONEYRESP_REQ = 0xA547;             //42311  查询充值结果.c
	public const int SERVER_QUERYMONEYRESP_RESP = 0xA548;

    //排行榜
    public const int SERVER_RANKLIST_REQ = 0xA551;          //请求指定页码的排行榜    
    /// <summary>
    /// 0xA551 is 42321 and its response 0xA552 is 42322.
    /// </summary>
    public const int SERVER_RANKLIST_RESP = 0xA552;

    /// <summary>
    /// RMB购买
    ///     1.查询
    /// </summary>
    public const int SERVER_RMBLIST_REQ = 0xA553;         //42323 
    public const int SERVER_RMBLIST_RESP = 0xA554;

    public const int SERVER_RMBITEMBUY_REQ = 0xA555;          //42325 
    public const int SERVER_RMBITEMBUY_RESP = 0xA556;

    //神秘商店
    public const int SERVER_QUERYMYSTERY_REQ = 0xA561;       //42337 查询神秘商店信息
	public const int SERVER_QUERYMYSTERY_RESP = 0xA562;

    public const int SERVER_BUYMYSTERY_REQ = 0xA563;        // 购买神秘商店物品  42339
	public const int SERVER_BUYMYSTERY_RESP = 0xA564;

	//大乱斗
    public const int SERVER_QUERYCLASSICSHOP_REQ = 0xA565;      //查询经典商店信息  42341
	public const int SERVER_QUERYCLASSICSHOP_RESP = 0xA566;

    public const int SERVER_BUYCLASSICSHOP_REQ = 0xA567;     // 购买经典商店物品  42343
	public const int SERVER_BUYCLASSICSHOP_RESP = 0xA568;
	
	//通用 活动
    public const int SERVER_QUERYACTIVITYEVERYDAYINFO_REQ = 0xA405;      //每日消费
	/// <summary>
	/// Activity query ids are spread over 0xA401 to 0xA412 and declared out of order, for example
	/// 0xA405 (41989) before 0xA401 (41985).
	/// </summary>
	public const int SERVER_QUERYACTIVITYEVERYDAYINFO_RESP = 0xA406;
	
	/// <summary>
	/// 活动-领奖
	/// </summary>
    public const int SERVER_QUERYACTIVITYAWARD_REQ = 0xA417;            //42007      领奖
	public const int SERVER_QUERYACTIVITYAWARD_RESP = 0xA418;

    public const int SERVER_QUERYACTIVITYACHIEVEMENT_REQ = 0xA407;      //41991
	public const int SERVER_QUERYACTIVITYACHIEVEMENT_RESP = 0xA408;      //41992

    public const int SERVER_QUERYACTIVITYAWARDREQ_REQ = 0xA419;         //42009   领取活跃度奖励
	public const int SERVER_QUERYACTIVITYAWARDREQ_RESP = 0xA420;

    public const int SERVER_QUERYACTIVITYPROMPTINFO_REQ = 0xA409;       //41993
	public const int SERVER_QUERYACTIVITYPROMPTINFO_RESP = 0xA410;
	
	public const int SERVER_QUERYACTIVITYTIMELIMITINFO_REQ = 0xA401;    //41985
	public const int SERVER_QUERYACTIVITYTIMELIMITINFO_RESP = 0xA402;


    /// <summary>
    /// Mail attachment ids 0xA439/0xA440 belong numerically with the mail block at 0xA431 to 0xA444
    /// though declared here.
    /// </summary>
    public const int SERVER_GETMAILATTACHMENT_REQ = 0xA439;			 //42041
	public const int SERVER_GETMAILATTACHMENT_RESP = 0xA440;		//42048

	public const int SERVER_QUERYACTIVITYAWARDRESP_REQ = 0xA411;    //42001
	public const int SERVER_QUERYACTIVITYAWARDRESP_RESP = 0xA412;

    /// <summary>
    /// The response name ends in _REP rather than _RESP and must be referenced exactly so; 0xB019
    /// is answered by 0xB020.
    /// </summary>
    public const int SERVER_QUITFIGHT_REQ = 0xB019;//请求叛逃		//45081
	public const int SERVER_QUITFIGHT_REP = 0xB020;//返回叛逃		//45088

    public const int SERVER_QUERYCARBONDETAIL_REQ = 0xB021;
    public const int SERVER_QUERYCARBONDETAIL_RESP = 0xB022;

	//好友支援
    public const int SERVER_FRIENDSUPPORT_REQ = 0xB023;		//请求支援		//45091
	public const int SERVER_FRIENDSUPPORT_RESP = 0xB024;//返回支援		//45092


	//怪物技能
    public const int SERVER_MONSTERSKILL_REQ = 0xB025;//请求怪物技能		//45093
	public const int SERVER_MONSTERSKILL_RESP = 0xB026;//返回怪物技能		//45094

	//钻石对白
    public const int SERVER_USERMBITEM_REQ = 0xB027;			//45095
	public const int SERVER_USERMBITEM_RESP = 0xB028;		//45096
	
	
	//无限关卡
    public const int SERVER_INFINITE_REQ = 0xB029;//请求无限关卡							//45097
	public const int SERVER_INFINITE_RESP = 0xB030;								//45104
	
	//副本星级购买
    public const int SERVER_CARBONSTARS_REQ = 0xB031;//副本星级购买			//45105
	public const int SERVER_CARBONSTARS_RESP = 0xB032;//返回副本星级购买		//45106
	
	//副本多球
    public const int SERVER_MOREBALL_REQ = 0xB033;//副本多球					            //45107
	public const int SERVER_MOREBALL_RESP = 0xB034;//返回副本多球				//45108

	//防止外挂
    public const int SERVER_WAVEVERIFY_REQ = 0xB035;//请求波次验证			//45109
	public const int SERVER_WAVEVERIFY_RESP = 0xB036;//返回波次验证			//45110

    public const int SERVER_SWEEP_REQ = 0xB037;//掃蕩                                     //45111
    public const int SERVER_SWEEP_RESP = 0xB038;//返回滿級無聊掃蕩                         //45112

    //装备
    public const int SERVER_EQUIP_REQ = 0xA581;//查询装备模块信息                     	//42369
	public const int SERVER_EQUIP_RESP = 0xA582;//返回查询装备模块信息                  	//42370
	
	//属性
    public const int SERVER_DRESSEQUIP_REQ = 0xA583;//穿装备,        	             	//42371
	public const int SERVER_DRESSEQUIP_RESP = 0xA584;//返回 				            	//42372
	
	//打造
    public const int SERVER_EQUIPFORMULA_REQ = 0xA585;//打造/升级装备请求   	            //42373
	public const int SERVER_EQUIPFORMULA_RESP = 0xA586;//返回 打造/升级装备请求   		//42374
	
    /// <summary>
    /// Request with no response constant.
    /// </summary>
    public const int SERVER_SHARESUCCESS_REQ = 0xA591;//通关分享请求   		                //42385


    //道具相关,IOS上架之后才用到的一套

    public const int SERVER_PROP_REQ = 0xA571;//查询玩家道具               	                        //42353
    public const int SERVER_PROP_RESP = 0xA572;//返回查询玩家道具              	                    //42354

    public const int SERVER_USEPROP_REQ = 0xA573;//使用道具                   	                        //42355
    public const int SERVER_USEPROP_RESP = 0xA574;//返回使用道具                  	                //42356

    public const int SERVER_SALEPROP_REQ = 0xA575;//出售道具                     	                        //42357
    public const int SERVER_SALEPROP_RESP = 0xA576;//返回出售道具                 	                    //42358
	
    public const int SERVER_SALEANYTHING_REQ = 0xA577;//出售分解                     	                    //42359
    public const int SERVER_SALEANYTHING_RESP = 0xA578;//返回出售分解


    //IOS上架内购效验出现的礼包及首冲奖励消息定义

    //查询能否对该商品进行首次购买的回复
    public const int SERVER_FIRSTBUYGIFT_REQ = 0xA039;//							41017
    /// <summary>
    /// 0xA039 to 0xA042 fill the gap between the activation pair 0xA037/0xA038 and the receipt pair
    /// 0xA043/0xA044.
    /// </summary>
    public const int SERVER_FIRSTBUYGIFT_RESP = 0xA040;//							41024

    //领取首冲奖励
    public const int SERVER_FIRSTCHARGEREWARD_REQ = 0xA041;//		41025客户端
    public const int SERVER_FIRSTCHARGEREWARD_RESP = 0xA042;		//41026服务器

    //兑换金币
    public const int SERVER_EXCHANGEGOLD_REQ = 0xA549;		//42313
    /// <summary>
    /// Hex letters make each of these two pairs differ by exactly one, unlike 0xA539/0xA540 below,
    /// which differ by 7.
    /// </summary>
    public const int SERVER_EXCHANGEGOLD_RESP = 0xA54A;	    //42314

    //兑换金币剩余时间
    public const int SERVER_EXCHANGEGOLDLEFTTIME_REQ = 0xA54B;		//42315
    public const int SERVER_EXCHANGEGOLDLEFTTIME_RESP = 0xA54C;		//42316


    //星级兑换请求
    public const int SERVER_CARBONSTAREXCHANGE_REQ = 0xA203;	                    //41475
    public const int SERVER_CARBONSTAREXCHANGE_RESP = 0xA204;	                    //41476
   
    //招课抽卡请求
    public const int SERVER_LOTTERYCHANCE_REQ = 0xA539;                             //42297
    public const int SERVER_LOTTERYCHANCE_RESP = 0xA540;                            //42304

    /// <summary>
    /// 0xA40A and 0xA40B fall between 0xA409 (41993) and 0xA410 (42000), so they do not collide
    /// with the activity prompt pair.
    /// </summary>
    public const int SERVER_OPERATINGACTIVITY_REQ = 0xA40A;                         // (= 41994) 运营活动请求
    public const int SERVER_OPERATINGACTIVITY_RESP = 0xA40B;                        // (= 41995) 运营活动返回

    //龙的试炼
    public const int SERVER_DRAGONPROGESS_REQ = 0xA601 ;                           //42497请求龙的试炼 
    /// <summary>
    /// The dragon trial pairs run 0xA601 to 0xA606 (42497 to 42502) and are the only 0xA6xx ids.
    /// </summary>
    public const int SERVER_DRAGONPROGESS_RESP = 0xA602 ;                           //42498请求龙的试炼 

    //龙的试炼
    public const int SERVER_DRAGONDROP_REQ = 0xA603 ;                           //42499 领取掉落
    public const int SERVER_DRAGONDROP_RESP = 0xA604 ;                           //42500 领取掉落

    //重置龙的试炼
    public const int SERVER_DRAGONRESET_REQ = 0xA605 ;                           //42501
    public const int SERVER_DRAGONRESET_RESP = 0xA606 ;

    //获取订单号
    public const int SERVER_GETORDER_REQ = 0xA047;
    /// <summary>
    /// 0xA047/0xA048 (41031/41032) continue the account block after 0xA045/0xA046.
    /// </summary>
    public const int SERVER_GETORDER_RESP = 0xA048;

    
    //竞技场功能消息
    public const int SERVER_ArenaChallenge_REQ = 0xB051;            //45137
    /// <summary>
    /// Arena ids 0xB051 to 0xB062 are declared out of numeric order, with the 0xB053 pair listed
    /// after 0xB057, and 0xB059/0xB060 again jump by 7.
    /// </summary>
    public const int SERVER_ArenaChallenge_RESP = 0xB052;           //45138

    public const int SERVER_ArenaRank_REQ = 0xB055;                 //45141
    public const int SERVER_ArenaRank_RESP = 0xB056;                //45142

    public const int SERVER_ARENAFIGHT_WAIT_REQ = 0xB057;            //45143
    public const int SERVER_ARENAFIGHT_WAIT_RESP = 0xB058;           //45144

    public const int SERVER_ARENAFIGHT_PERCENT_REQ = 0xB053;           //45139
    public const int SERVER_ARENAFIGHT_PERCENT_RESP = 0xB054;          //45140

    public const int SERVER_UnArenaChallenge_REQ = 0xB059;            //45145 直接请求挑战的方法，这个会有漏包
    public const int SERVER_UnArenaChallenge_RESP = 0xB060;           //45152 直接请求挑战的方法，这个会有漏包

    public const int SERVER_AddArenaChallengeNum_REQ = 0xB061;            //45153 竞技场请求增加挑战次数 
    public const int SERVER_AddArenaChallengeNum_RESP = 0xB062;           //45154 竞技场响应增加挑战次数 
}
