/*
 * Keeps the player's saved data: the first PlayerInfo to wake becomes Instance, survives scene
 * loads and reads myData from PlayerPrefs, while later copies destroy themselves. SaveData writes
 * all of myData as one JSON string under one key, and AddDiamond adds to the count and saves at
 * once.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    public static PlayerInfo Instance;

    private const string saveKey = "PlayerData";

    public PlayerData myData = new PlayerData();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            LoadExtraData();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SaveData()
    {
        PlayerPrefs.SetString(saveKey, JsonUtility.ToJson(myData));
        PlayerPrefs.Save();
    }

    public void LoadExtraData()
    {
        if (PlayerPrefs.HasKey(saveKey))
            JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(saveKey), myData);
    }

    // The in-game UI shows the pick-up itself (UIGameManager), so the direction, delay and
    // duration the bosses pass have no use here.
    public void AddDiamond(int value, bool isDirection = false, float delay = 0f, float duration = 0f)
    {
        myData.diamond += value;
        SaveData();
    }
}

[System.Serializable]
public class PlayerData
{
    public int diamond;
    public bool isRemoveADS;
    public bool isDoubleCoin;
    public bool isBuyStarterPack;
    public bool isBuyKnightPack;
    public bool isBuyRoyalPack;
    public bool isBuySuperRoyalPack;
    public ECostumeHead myCostumeHead;
    public ECostumeClothes myCostumeClothes;
    public ECostumePants myCostumePants;
    public ECostumeHat myCostumeHat;
    public ECostumeShield myCostumeShield;
}
