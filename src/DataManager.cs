using System.Collections.Generic;
using UnityEngine;

public enum ECostumeHead { Basic, Knight }
public enum ECostumeClothes { Basic, Knight }
public enum ECostumePants { Basic, Knight }
public enum ECostumeHat { None, Knight }
public enum ECostumeShield { None, Knight }

[System.Serializable]
public class CostumeHeadData
{
    public ECostumeHead key;
    public Sprite head;
}

[System.Serializable]
public class CostumeClothesData
{
    public ECostumeClothes key;
    public Sprite body, neck, left_arm, left_elbow, left_hand, right_arm, right_elbow, right_hand;
}

[System.Serializable]
public class CostumePantsData
{
    public ECostumePants key;
    public Sprite butt, left_foot, left_leg2, left_leg1, right_foot, right_leg2, right_leg1;
}

[System.Serializable]
public class CostumeHatData
{
    public ECostumeHat key;
    public Sprite hat;
}

[System.Serializable]
public class CostumeShieldData
{
    public ECostumeShield key;
    public Sprite shield;
}

public class DataManager : MonoBehaviour
{
    public static DataManager Instance;

    [SerializeField]
    private List<CostumeHeadData> costumeHeadList;
    [SerializeField]
    private List<CostumeClothesData> costumeClothesList;
    [SerializeField]
    private List<CostumePantsData> costumePantsList;
    [SerializeField]
    private List<CostumeHatData> costumeHatList;
    [SerializeField]
    private List<CostumeShieldData> costumeShieldList;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public CostumeHeadData GetCostumeHead(ECostumeHead key) { return costumeHeadList.Find(d => d.key == key); }
    public CostumeClothesData GetCostumeClothes(ECostumeClothes key) { return costumeClothesList.Find(d => d.key == key); }
    public CostumePantsData GetCostumePants(ECostumePants key) { return costumePantsList.Find(d => d.key == key); }
    public CostumeHatData GetCostumeHat(ECostumeHat key) { return costumeHatList.Find(d => d.key == key); }
    public CostumeShieldData GetCostumeShield(ECostumeShield key) { return costumeShieldList.Find(d => d.key == key); }
}
