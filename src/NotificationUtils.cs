/*
 * Forwards push service start and stop requests from Unity to static methods of an Android Java
 * class, held by one lazily created shared instance.
 */
using UnityEngine;

public class NotificationUtils{
    AndroidJavaClass jc;
    private NotificationUtils(){
      jc = new AndroidJavaClass("com.dorlemex.puzzleheroes.utils.NotificationUtils");   
    }
    private static NotificationUtils _instance = null;
    public static NotificationUtils Instance{
      get{
        if(_instance == null){
          _instance = new NotificationUtils();
        }
        return _instance;
      }
    }
    public void StartPushService(string host, string port){
      Debug.Log("startPushService() - host = " + host);
      Debug.Log("startPushService() - port = " + port);
      // Both arguments pass as strings, so the Java method must take two strings.
      jc.CallStatic("startPushService", host, port);
    }
    public void StopPushService(){

      jc.CallStatic("stopPushService");
    }
}
