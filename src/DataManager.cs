/*
 * Keeps the costume sprite tables and looks up entries by key for each slot: head, clothes, pants,
 * hat and shield. Each data class pairs one key with the sprites for the body parts it covers. The
 * first DataManager to wake becomes Instance and persists across scene loads, and later copies
 * destroy their own object.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ECostumeHead { Basic, Knight }
public enum ECostumeClothes { Basic, Knight }
public enum ECostumePants { Basic, Knight }
/// <summary>
/// Hat and shield start at None, which the scenes pair with a null sprite.
/// </summary>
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
    /// <summary>
    /// Clothes cover the torso, the neck and both arms; pants cover the hips and legs.
    /// </summary>
    public Sprite body;
    public Sprite neck;
    public Sprite left_arm;
    public Sprite left_elbow;
    public Sprite left_hand;
    public Sprite right_arm;
    public Sprite right_elbow;
    public Sprite right_hand;
}

[System.Serializable]
public class CostumePantsData
{
    public ECostumePants key;
    public Sprite butt;
    public Sprite left_foot;
    public Sprite left_leg2;
    public Sprite left_leg1;
    public Sprite right_foot;
    public Sprite right_leg2;
    public Sprite right_leg1;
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

    /// <summary>
    /// Private but serialized, so they are filled from the inspector or, in the example scenes, by
    /// Engine.Set.
    /// </summary>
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
        // Only the first instance keeps itself; Destroy removes a later copy's whole object,
        // together with anything else on it.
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

    public CostumeHeadData GetCostumeHead(ECostumeHead key)
    {
        // Find returns the first entry with the key, or null when the list has none; the same
        // holds for each getter below.
        return costumeHeadList.Find(d => d.key == key);
    }

    public CostumeClothesData GetCostumeClothes(ECostumeClothes key)
    {
        return costumeClothesList.Find(d => d.key == key);
    }

    public CostumePantsData GetCostumePants(ECostumePants key)
    {
        return costumePantsList.Find(d => d.key == key);
    }

    public CostumeHatData GetCostumeHat(ECostumeHat key)
    {
        return costumeHatList.Find(d => d.key == key);
    }

    public CostumeShieldData GetCostumeShield(ECostumeShield key)
    {
        return costumeShieldList.Find(d => d.key == key);
    }
}
