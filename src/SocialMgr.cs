using UnityEngine;

/// <summary>
/// Signs in to the platform's game service (Google Play Games on Android) through Social.
/// bLaunchGPGS is true while the service's own screens are up; bFinishConnectGPGS turns true once
/// a sign-in attempt has answered, whether it succeeded or not.
/// </summary>
public class SocialMgr : MonoSingleton<SocialMgr>
{
    public bool bFinishConnectGPGS;
    public bool bLaunchGPGS;

    public void ConnectSocial()
    {
        bLaunchGPGS = true;
        Social.localUser.Authenticate(OnConnected);
    }

    void OnConnected(bool success)
    {
        Debug.Log("SocialMgr sign-in: " + (success ? "signed in" : "not signed in"));
        bLaunchGPGS = false;
        bFinishConnectGPGS = true;
    }
}
