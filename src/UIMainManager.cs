/*
 * Lobby UI: UIMainManager, reached through Instance from the last one awoken, gives IapManager
 * callbacks that toggle the loading block, and loads the game scene on play. UIStore refreshes its
 * offers and label on each enable; each success method adds its Inspector diamond amount through
 * PlayerInfo, and a pack method first sets its bought flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The lobby's screens: the store, the loading block shown while a purchase is answered, and the
/// play button.
/// </summary>
public class UIMainManager : MonoBehaviour
{
    public static UIMainManager Instance;

    public UIStore ui_store;

    [SerializeField]
    private GameObject loadingBlock;

    /// <summary>
    /// Build index of the in-game scene.
    /// </summary>
    private const int inGameSceneIndex = 2;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Plain assignment replaces any earlier callbacks, so only the latest lobby's block is
        // toggled.
        IapManager.Instance.loadingBlockOn = () => loadingBlock.SetActive(true);
        IapManager.Instance.loadingBlockOff = () => loadingBlock.SetActive(false);
    }

    public void OnClickPlay()
    {
        // Loading by index replaces the open scenes, so lobby objects go apart from those kept
        // with DontDestroyOnLoad, such as PlayerInfo.
        SceneManager.LoadScene(inGameSceneIndex);
    }
}

/// <summary>
/// The lobby's store screen: gives each product bought and hides those that can be bought only once.
/// </summary>
public class UIStore : MonoBehaviour
{
    [SerializeField]
    private Text diamondText;
    [SerializeField]
    private GameObject noAds;
    [SerializeField]
    private GameObject doubleCoin;
    [SerializeField]
    private GameObject starterPack;
    [SerializeField]
    private GameObject knightPack;
    [SerializeField]
    private GameObject royalPack;
    [SerializeField]
    private GameObject superRoyalPack;
    [SerializeField]
    private int diamondSmall;
    [SerializeField]
    private int diamondMiddle;
    [SerializeField]
    private int diamondLarge;
    [SerializeField]
    private int diamondLarge2;
    [SerializeField]
    private int diamondLarge3;
    [SerializeField]
    private int starterPackDiamond;
    [SerializeField]
    private int knightPackDiamond;
    [SerializeField]
    private int royalPackDiamond;
    [SerializeField]
    private int superRoyalPackDiamond;

    private void OnEnable()
    {
        // All checks run on every enable, so flags saved while the store was closed show when it
        // reopens.
        NoAdsCheck();
        DoubleCoinCheck();
        PackCheck();
        diamondText.text = PlayerInfo.Instance.myData.diamond.ToString();
    }

    public void NoAdsCheck()
    {
        // The offer shows only while isRemoveADS is false, so after buying it is hidden at the
        // next check.
        noAds.SetActive(!PlayerInfo.Instance.myData.isRemoveADS);
    }

    public void DoubleCoinCheck()
    {
        doubleCoin.SetActive(!PlayerInfo.Instance.myData.isDoubleCoin);
    }

    public void BuyDiamondSmallSuccess()
    {
        AddDiamond(diamondSmall);
    }

    public void BuyDiamondMiddleSuccess()
    {
        AddDiamond(diamondMiddle);
    }

    public void BuyDiamondLargeSuccess()
    {
        AddDiamond(diamondLarge);
    }

    public void BuyDiamondLargeSuccess2()
    {
        AddDiamond(diamondLarge2);
    }

    public void BuyDiamondLargeSuccess3()
    {
        AddDiamond(diamondLarge3);
    }

    public void BuyStarterPackSuccess()
    {
        PlayerInfo.Instance.myData.isBuyStarterPack = true;
        // The flag is set before AddDiamond so the save inside it stores the pack as bought; the
        // offer stays visible until PackCheck runs again.
        AddDiamond(starterPackDiamond);
    }

    public void BuyKnightPackSuccess()
    {
        PlayerInfo.Instance.myData.isBuyKnightPack = true;
        AddDiamond(knightPackDiamond);
    }

    public void BuyRoyalPackSuccess()
    {
        PlayerInfo.Instance.myData.isBuyRoyalPack = true;
        AddDiamond(royalPackDiamond);
    }

    public void BuySuperRoyalPackSuccess()
    {
        PlayerInfo.Instance.myData.isBuySuperRoyalPack = true;
        AddDiamond(superRoyalPackDiamond);
    }

    public void PackCheck()
    {
        var data = PlayerInfo.Instance.myData;
        starterPack.SetActive(!data.isBuyStarterPack);
        knightPack.SetActive(!data.isBuyKnightPack);
        royalPack.SetActive(!data.isBuyRoyalPack);
        superRoyalPack.SetActive(!data.isBuySuperRoyalPack);
    }

    private void AddDiamond(int value)
    {
        // PlayerInfo.AddDiamond saves at once and the label reads the saved total: 120 held plus a
        // diamondSmall of 50 shows 170.
        PlayerInfo.Instance.AddDiamond(value);
        diamondText.text = PlayerInfo.Instance.myData.diamond.ToString();
    }
}
