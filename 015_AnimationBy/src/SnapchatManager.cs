#if UNITY_ANDROID

using System;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using ExitGames.Client.Photon;
using Firebase.Analytics;
using Firebase.Dynamic;
using I2.Loc;
using UnityEngine;
using Photon.Pun;
using UniRx;
using UnityEngine.UI;
using UnityGLTF;

public partial class SnapchatManager : MonoBehaviour
{
    // https://docs.snapchat.com/docs/login-kit/2-get-started/2-integrate-android-sdk#integrating-the-sdk
    private AndroidJavaObject m_snapInstance;
    
    private const string AVATAR_ID_URL = "https://api.snapkit.com/v1/me";
    
    public const string CLIENT_ID = "YOUR_CLIENT_ID";
    public const string CLIENT_ID_OATH = "YOUR_OAUTH_CLIENT_ID";
    
    private const string CLIENT_SECRET = "YOUR_CLIENT_SECRET";
    
    private string BitmojiId { get; set; }
    private string SelfieUrl { get; set; }
    
    public Sprite Selfie { get; private set; }

    public BoolReactiveProperty IsLoggedInReactive { get; private set; }
    public bool IsLoggedIn => IsLoggedInReactive != null && IsLoggedInReactive.Value;
    public string AccessToken => m_snapInstance?.Call<string>("getAccessToken");
    
    public static bool IsEnabled => Client.Instance.DynamicConfig.SnapchatAllowed;

    HttpClient m_client;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        m_client = new HttpClient(new SnapKit.SnapKitApi());

        m_snapInstance = Client.Instance.SnapchatSdkInstance;
        if (m_snapInstance == null)
            return;
        
        IsLoggedInReactive = new BoolReactiveProperty();

        // Bind callbacks.
        m_snapInstance.Call("setLoginStartCallback", new Callback(OnLoginStart));
        m_snapInstance.Call("setLoginSucceedCallback", new Callback(OnLoginSucceeded));
        m_snapInstance.Call("setLoginFailedCallback", new Callback(OnLoginFailed));
        m_snapInstance.Call("setLogoutCallback", new Callback(OnLogout));
        
        IsLoggedInReactive.Value = m_snapInstance.Call<bool>("isUserLoggedIn");
        
        if (IsLoggedIn)
        {
            DownloadAvatar();
        }
    }

    public void Login()
    {
        m_snapInstance?.Call("startTokenGrantLoginWithConfirmation", false);
    }

    public void Logout()
    {
        m_snapInstance?.Call("clearToken");
    }

    public void ShareSticker(string stickerPath)
    {
        if (!IsLoggedIn)
        {
            Help.ShowHelpAlert(LocalizationManager.GetTermTranslation("share_snapchat_login_alert"), null, 
                LocalizationManager.GetTermTranslation("notification_cancel_button"),null,
                LocalizationManager.GetTermTranslation("notification_confirm_button"), Login);
            return;
        }
        m_snapInstance?.Call("userSelectedSticker", stickerPath);
    }

    public async void ShowBitmoji([Optional] Action<GLTFComponent, Transform> callback)
    {
         bool CheckForAssets()
         {
             if (string.IsNullOrEmpty(BitmojiId) || PhotonNetwork.LocalPlayer == null)
                 return false;
    
             var backFastener = Client.Instance.CharacterEquippedItems.BackFastener;
    
             return backFastener != null && string.IsNullOrEmpty(backFastener.CharacterBack.SnapchatBitmojiID);
         }
         
        if (string.IsNullOrEmpty(BitmojiId))
        {
            await RequestUserData();
            if (CheckForAssets())
            {
                await DownloadBigmojiAsync();
            }
        }

        if (!CheckForAssets())
        {
            return;
        }
        
        await DownloadBigmojiAsync();
        PhotonNetwork.LocalPlayer.SetCustomProperties(new Hashtable() { { HashtableKeys.SNAPCHAT_BITMOJI_ASSET_ID, BitmojiId } });
        Client.Instance.UpdateAndSaveLocalData();
    }
    
    public async void DownloadBigmoji()
    {
        if (string.IsNullOrEmpty(BitmojiId))
            return;

        string path = $"{Application.persistentDataPath}/Snapchat/bitmoji2";

        await new GLTFManager().LoadMeshFromUrl(path, $"https://content.bitmoji.com/catalog/zip/outfits/{BitmojiId}?scale=8&res=SCRN_XXXHDPI&type=GLTF&version=2&gender=male");
        AnalyticsController.LogEvent(new DynamicFirebaseEventBuilder(FirebaseAnalytics.EventJoinGroup)
        {
            { "snapchat_bitmoji_download", $"https://content.bitmoji.com/catalog/zip/outfits/{BitmojiId}" }
        });
    }
    
    public async void DownloadAvatar([Optional]Action<Sprite> callback)
    {
        await DownloadAvatarAsync(callback);
    }

    private async Task DownloadAvatarAsync([Optional]Action<Sprite> callback)
    {
        // The selfie's address comes with the user's data.
        if (string.IsNullOrEmpty(SelfieUrl))
            await RequestUserData();
        if (string.IsNullOrEmpty(SelfieUrl))
            return;

        var presentSprite =
            await AvatarLoader.DictionaryClassify.LoadSpriteAsync(AvatarLoader.Avatar.StaticOriginal, AvatarLoader.Size.Normal, "SnapchatSelfie", GetAvatarPath());
        OnAvatarDownloadFinished(presentSprite, callback);

        if (presentSprite == null)
            SelfieUrl.RunOne(nameof(AvatarLoader), s =>
                new ImageDownloadRequestObject(s, "Snapchat.png")
                {
                    spriteType = AvatarLoader.Avatar.StaticOriginal,
                    ownerID = "SnapchatSelfie"
                }.GetResponse(obj => OnAvatarDownloadFinished(obj.output, callback)));
        Client.Instance.SaveRaccoonEquippedItemsLocal();
    }
    
    public string GetAvatarPath() =>
        $"{Application.persistentDataPath}/RemoteFiles/Snapchat/selfie.png";

    async Task DownloadBigmojiAsync()
    {
        try
        {
            if (string.IsNullOrEmpty(BitmojiId))
                return;
    
            var path = $"{Application.persistentDataPath}/Snapchat/bitmoji2";
            var url = $"https://content.bitmoji.com/catalog/zip/outfits/{BitmojiId}?scale=8&res=SCRN_XXXHDPI&type=GLTF&version=2&gender=male";
            
            Client.Instance.StartCoroutine(GLTFManager.Instance.LoadGLTFModelFromUrlCoroutine(path, url));
    
            AnalyticsController.LogEvent(new DynamicFirebaseEventBuilder(FirebaseAnalytics.EventJoinGroup)
            {
                { "snapchat_bitmoji_download", url }
            });
        }
        catch (Exception e)
        {
            AnalyticsController.ReportNonFatalError(e.Message, $"SnapchatBitmoji");
        }
    } 

    async Task RequestUserData()
    {
        if (!IsLoggedIn || AccessToken == null)
        {
            AnalyticsController.ReportNonFatalError("User is not logged in to snapchat, this should not happen!", "SnapchatLogin");
            return;
        }

        var message = new HttpRequestMessage
        {
            Method = HttpMethod.Post,
            RequestUri = new Uri(AVATAR_ID_URL),
            Headers = { { "Authorization", $"Bearer {AccessToken}" } }
        };

        var response = await m_client.SendAsync(message);
        if (response == null || !response.IsSuccessStatusCode)
        {
            AnalyticsController.ReportNonFatalError(
                $"Avatar ID HttpClient request error. Status: {response?.StatusCode} ", "snapchat_avatar_error");
            return;
        }

        var json = await response.Content.ReadAsStringAsync();
        var responseData = JsonUtility.FromJson<ResponseData>(json);
        var bitmoji = responseData?.data?.me?.bitmoji;
        if (bitmoji == null)
            return;

        BitmojiId = bitmoji.id;
        SelfieUrl = bitmoji.selfie;
    }

    [Serializable]
    class ResponseData
    {
        public AvatarIdData data;
        public string[] errors;
    }
    
    [Serializable]
    class AvatarIdData
    {
        public AvatarIdDataMe me;
    }
    
    [Serializable]
    class AvatarIdDataMe
    {
        public BitmojiData bitmoji;
    }

    [Serializable]
    class BitmojiData
    {
        public string id;
        public string selfie;
    }

    void OnLoginStart(string empty)
    {
        Debug.Log("Login Started!");
    }

    void OnLoginSucceeded(string empty)
    {
        Debug.Log("Login Succeeded!");
        
        IsLoggedInReactive.Value = m_snapInstance.Call<bool>("isUserLoggedIn");

        if(!IsLoggedIn)
            Debug.Log("USER IS NOT LOGGED!");
        else
        {
            AnalyticsController.SetUserProperty("User_snapchat_logged_in", true);
            
            Help.ShowHelpAlert(LocalizationManager.GetTermTranslation("share_snapchat_login_alert"));
            DownloadAvatar();
        }
    }

    void OnLoginFailed(string empty)
    {
        Debug.Log("Login Failed! "+empty);
        
        AnalyticsController.ReportNonFatalError(empty, "SnapchatLoginFailed");
    }

    void OnLogout(string empty)
    {
        IsLoggedInReactive.Value = m_snapInstance.Call<bool>("isUserLoggedIn");

        Debug.Log("Logout Succeeded! "+ empty);
    }

    /// <summary>The file the shared picture is saved in, under the screenshoter's folder.</summary>
    public const string STICKER_FILE_NAME = "SnapchatSticker.png";

    /// <summary>
    /// Shares the picture saved under STICKER_FILE_NAME as a sticker (a user not logged in is asked to
    /// log in first), reports the share under the event and goes on with the callback.
    /// </summary>
    public void Share(string title, string metricaEvent, Action callback)
    {
        AppMetrica.Instance.ReportEvent(metricaEvent, Newtonsoft.Json.JsonConvert.SerializeObject(new { title }));
        ShareSticker(System.IO.Path.Combine(Application.dataPath, STICKER_FILE_NAME));
        callback?.Invoke();
    }

    /// <summary>A loaded selfie becomes the avatar and goes to the callback; no selfie leaves the avatar as it is.</summary>
    void OnAvatarDownloadFinished(Sprite selfie, Action<Sprite> callback)
    {
        if (selfie == null)
            return;
        Selfie = selfie;
        callback?.Invoke(selfie);
    }
}
#endif
