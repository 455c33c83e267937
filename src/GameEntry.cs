/*
 * Scene entry component that boots the game and routes input. Awake publishes itself through the
 * static gameEntry, creates the event manager and UI manager, and starts loading configuration.
 * Start then sets up ads, the object pool and UI roots, and picks the cloud or local config. It
 * then builds game data and opens MainForm. Update ticks the UI manager every frame and turns left
 * clicks on qualifying colliders into gun shots, so it relies on Start having set up gunControl
 * and the UI root.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEntry : MonoBehaviour
{
    public static string uniqueUserId = "BeatGunner";
    public static string appKey = "YOUR_APP_KEY";
    /// <summary>
    /// 资源管理器
    /// </summary>
    public LocalResMgr localResMgr;
    /// <summary>
    /// 游戏数据控制器
    /// </summary>
    public GameDataController gameDataController;
    /// <summary>
    /// ui管理器
    /// </summary>
    public static UIManager uIManager { get; private set; }
    /// <summary>
    /// 下载管理器
    /// </summary>
    public static DownloadManager downloadManager { get; private set; }
    //对象池
    public Transform trans;
    public Transform objects;

    /// <summary>
    /// 枪的控制类
    /// </summary>
    public List<GunControl> guns;
    /// <summary>
    /// 枪的控制类
    /// </summary>
    public GunControl gunControl;
    public IGameEventManager gameEvent;
    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened instance; anything reading it
    /// earlier sees null.
    /// </summary>
    static public GameEntry gameEntry;

    /// <summary>
    /// ScreenUnit also assigns itself here in its own Awake; Start calls CameraMove only when this
    /// is non-null.
    /// </summary>
    public ScreenUnit screenUnit;

    public double nextadtime = 0;
    /// <summary>
    /// 广告类型
    /// </summary>
    public AdType adType = AdType.AT_Extra;

    /// <summary>
    /// 伯利币的倍数 
    /// </summary>
    public float boliYinliang = 1f;

    /// <summary>
    /// 控制输出log
    /// </summary>
    public bool EnableLog = true;

    public bool specialBall = false;
    /// <summary>
    /// 金币奖励
    /// </summary>
    public List<GameObject> paodanList;
    /// <summary>
    /// 金币数量
    /// </summary>
    public UILabel paodanNum;
    public List<GameObject> paodanList2;
    /// <summary>
    /// 宝箱数量
    /// </summary>
    public UILabel rewardNum;
    //滚动条背景
    public UISprite UIDiban;

    public GameObject tuopan;

    //计分和目标
    public int mMaxStarNum = 0;
    public int mSpecialBallNum = 0;
    public int mMaxSpecialBallNum = 5;
    public int mMaxGoLevel = 3;
    public int mGoLevelNum = 0;
    //道具
    public bool isPlayAds = false;
    public int specialAwardsNum = 0;

    public Animator baoxiangAnim;
    public int SpecialId = 1;
    #region 燃料桶和炸药箱的设置
    public float JerricanBoomForce = 0f;
    public float JerricanBoomForceDistance = 0f;
    public float BoomForce = 0f;
    public float BoomForceDistance = 0f;
    #endregion
    /// <summary>
    /// Creates the UIManager behind the private setter and initialises ResourceManager; Awake calls
    /// this before any config is loaded.
    /// </summary>
    static private void InitManagers()
    {
        uIManager = new UIManager();
        ResourceManager.Init();
    }
    /// <summary>
    /// The previous gun is hidden before the new one is shown, so only the selected gun stays
    /// active. For example, with three guns SetGun(3) fails the bounds check and leaves gunControl
    /// unchanged.
    /// </summary>
    public void SetGun(int index)
    {
        if (index < guns.Count)
        {
            if (gunControl != null)
            {
                gunControl.gameObject.SetActive(false);
            }
            gunControl = guns[index];

            gunControl.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Always returns true; nothing here checks the connection.
    /// </summary>
    public bool IsNetworkReachability()
    {
        return true;
    }
    void Awake()
    {
        gameEntry = this;
        gameEvent = new GameEventManager();
        InitManagers();
        Singleton<AppLoader>.Instance.LoadResConfig();
        Singleton<GameConfig>.Instance.StartLoad();
        // DateTime ticks are 100 ns units, so dividing by 10^7 gives seconds; adding 180 puts the
        // next ad time three minutes after startup.
        nextadtime = System.DateTime.Now.Ticks / 10000000d + 180;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
        TalkingData.Init();
    }
    void Start()
    {
        //这里初始化插件
        Advertisement.Init();
        //广告需要提前请求
        Singleton<RewardAd>.Instance.LoadRewardAd();

        Singleton<InterstitialAd>.Instance.LoadInterstitialAd();
        //开发阶段请全局设置此项为 true ，防止 LogError 方法输出会导致程序异常退出的问题
        Debuger.EnableLog = EnableLog;
        // Pooled objects are placed under the objects transform.
        Singleton<ObjectPool>.Instance.trans = objects;
        GameControl.Instance.InitEvent();
        uIManager.SetRoot(this.trans);
        //拿到talkingdata中的配置表
        string json = TalkingData.GetCloudFileContent("knockballscontrol.json");
        // A cloud result with fewer than two characters counts as no cloud file, and the bundled
        // local config is used instead.
        if (json.Equals("") || json.Length < 2)
        {
            Singleton<GameConfig>.Instance.GetLocalCloudFileContent();
            Debuger.Log("使用本地配置表");
        }
        else
        {
            Singleton<GameConfig>.Instance.AnalyzeCloudConfig(json);
            Debuger.Log("使用云端配置表");
        }
        // Runs only after one config source has been applied, so game data is built from that
        // config.
        Singleton<GameData>.Instance.InitData();
        uIManager.OpenUIForm("MainForm", null);

        TalkingData.LogCustomEvent("10001", "0", "1");
        // A null screenUnit means no ScreenUnit has registered yet, and the camera motion is then
        // skipped.
        if (screenUnit != null)
            screenUnit.CameraMove();
    }

    void OnApplicationPause(bool isPaused)//切換后台触发
    {
        Debuger.Log("unity-script: OnApplicationPause = " + isPaused);
    }
    void Update()
    {
        uIManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
        if (Input.GetMouseButtonDown(0))
        {
            //点击时机的处理
            if (!UICamera.isOverUI)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // The bool result of Raycast is ignored; on a miss, hit keeps its default, so
                // hit.collider is null and the check below fails.
                Physics.Raycast(ray, out hit);
                // By De Morgan this fires when the collider is on layer 29, or is tagged Cube,
                // Untagged or Exploder. For example, a collider on layer 5 tagged Wall does not
                // fire.
                if (hit.collider != null && (!(hit.collider.gameObject.layer != 29 && hit.collider.tag != "Cube" && hit.collider.tag != "Untagged") || hit.collider.tag == "Exploder"))
                {

                    // While special fire is on, normal Fire is skipped, so each click fires only
                    // one kind of shot.
                    if (!GunControl.isFireSpecial)
                        gunControl.Fire();
                }
            }
        }
        // This sits outside the isOverUI check, so in special mode a click fires even over UI or
        // when nothing is hit.
        if (Input.GetMouseButtonDown(0) && GunControl.isFireSpecial)
        {
            gunControl.FireEspecially();
        }
    }

}
