/*
 * Dresses the character rig by copying sprites from DataManager costume records into one
 * SpriteRenderer per body part. The no-argument refresh methods read the keys saved in PlayerInfo,
 * while the overloads take a key directly and leave the saved selection untouched. Each part group
 * writes only its own renderers, so the five refreshes can run in any order.
 */
using UnityEngine;

public class CharacterCostume : MonoBehaviour
{
    /// <summary>
    /// The renderers are assigned in the Inspector; nothing here creates or finds them, and the
    /// refreshes only swap their sprites.
    /// </summary>
    [SerializeField]
    private SpriteRenderer hatSR;
    [SerializeField]
    private SpriteRenderer headSR;
    [SerializeField]
    private SpriteRenderer shieldSR;
    [SerializeField]
    private SpriteRenderer neckSR;
    [SerializeField]
    private SpriteRenderer bodySR;
    [SerializeField]
    private SpriteRenderer leftArmSR;
    [SerializeField]
    private SpriteRenderer leftElbowSR;
    [SerializeField]
    private SpriteRenderer leftHandSR;
    [SerializeField]
    private SpriteRenderer rightArmSR;
   
    [SerializeField]
    private SpriteRenderer rightElbowSR;
    [SerializeField]
    private SpriteRenderer rightHandSR;
    [SerializeField]
    private SpriteRenderer buttSR;
    [SerializeField]
    private SpriteRenderer leftFootSR;
    [SerializeField]
    private SpriteRenderer leftLeg2SR;
    [SerializeField]
    private SpriteRenderer leftLeg1SR;
    [SerializeField]
    private SpriteRenderer rightFootSR;
    [SerializeField]
    private SpriteRenderer rightLeg2SR;
    [SerializeField]
    private SpriteRenderer rightLeg1SR;

    /// <summary>
    /// Awake runs before the first OnEnable, so the first activation refreshes twice and later
    /// re-enables refresh once.
    /// </summary>
    private void Awake()
    {
        RefreshCostume();
    }

    private void OnEnable()
    {
        RefreshCostume();
    }

    /// <summary>
    /// Reapplies every saved costume part from Awake and OnEnable, so the rig matches PlayerInfo
    /// whenever it appears.
    /// </summary>
    public void RefreshCostume()
    {
        HeadRefresh();
        ClothesRefresh();
        PantsRefresh();
        HatRefresh();
        ShieldRefresh();
    }
    /// <summary>
    /// Only the head renderer changes, and a null sprite in the record leaves the head blank.
    /// </summary>
    public void HeadRefresh()
    {
        CostumeHeadData myData = DataManager.Instance.GetCostumeHead(PlayerInfo.Instance.myData.myCostumeHead);

      
        headSR.sprite = myData.head;
    
    }

    /// <summary>
    /// Eight renderers follow the clothes record: the body, the neck, and each arm, elbow and hand.
    /// </summary>
    public void ClothesRefresh()
    {
        CostumeClothesData myData = DataManager.Instance.GetCostumeClothes(PlayerInfo.Instance.myData.myCostumeClothes);
        bodySR.sprite = myData.body;
        neckSR.sprite = myData.neck;
        leftArmSR.sprite = myData.left_arm;
        leftElbowSR.sprite = myData.left_elbow;
        leftHandSR.sprite = myData.left_hand;
        rightArmSR.sprite = myData.right_arm;
        
        rightElbowSR.sprite = myData.right_elbow;
        rightHandSR.sprite = myData.right_hand;

      
    }

    /// <summary>
    /// Seven renderers follow the pants record: the butt, and each foot and both leg segments.
    /// </summary>
    public void PantsRefresh()
    {
        CostumePantsData myData = DataManager.Instance.GetCostumePants(PlayerInfo.Instance.myData.myCostumePants);

        buttSR.sprite = myData.butt;
        leftFootSR.sprite = myData.left_foot;
        leftLeg2SR.sprite = myData.left_leg2;
        leftLeg1SR.sprite = myData.left_leg1;
        rightFootSR.sprite = myData.right_foot;
        rightLeg2SR.sprite = myData.right_leg2;
        rightLeg1SR.sprite = myData.right_leg1;

        
    }

    /// <summary>
    /// A record without a hat sprite hides the hat object, and one with a sprite shows it again.
    /// </summary>
    public void HatRefresh()
    {
        CostumeHatData myData = DataManager.Instance.GetCostumeHat(PlayerInfo.Instance.myData.myCostumeHat);
        if (myData.hat != null)
        {
            hatSR.gameObject.SetActive(true);
            hatSR.sprite = myData.hat;
        }
        else
        {
            hatSR.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the hat, a null shield sprite changes nothing: the previous sprite stays and the
    /// renderer is never hidden.
    /// </summary>
    public void ShieldRefresh()
    {
        CostumeShieldData myData = DataManager.Instance.GetCostumeShield(PlayerInfo.Instance.myData.myCostumeShield);
        if (myData.shield != null)
        {
            shieldSR.sprite = myData.shield;
        }
    }



    /// <summary>
    /// The keyed overloads mirror the saved-key versions part for part, so any key can be shown
    /// without writing it to PlayerInfo; the next RefreshCostume or re-enable restores the saved
    /// look.
    /// </summary>
    public void HeadRefresh(ECostumeHead key)
    {
        CostumeHeadData myData = DataManager.Instance.GetCostumeHead(key);


        headSR.sprite = myData.head;

    }

    public void ClothesRefresh(ECostumeClothes key)
    {
        CostumeClothesData myData = DataManager.Instance.GetCostumeClothes(key);
        bodySR.sprite = myData.body;
        neckSR.sprite = myData.neck;
        leftArmSR.sprite = myData.left_arm;
        leftElbowSR.sprite = myData.left_elbow;
        leftHandSR.sprite = myData.left_hand;
        rightArmSR.sprite = myData.right_arm;

        rightElbowSR.sprite = myData.right_elbow;
        rightHandSR.sprite = myData.right_hand;


    }

    public void PantsRefresh(ECostumePants key)
    {
        CostumePantsData myData = DataManager.Instance.GetCostumePants(key);

        buttSR.sprite = myData.butt;
        leftFootSR.sprite = myData.left_foot;
        leftLeg2SR.sprite = myData.left_leg2;
        leftLeg1SR.sprite = myData.left_leg1;
        rightFootSR.sprite = myData.right_foot;
        rightLeg2SR.sprite = myData.right_leg2;
        rightLeg1SR.sprite = myData.right_leg1;
    }

    /// <summary>
    /// Same show-or-hide rule as HatRefresh().
    /// </summary>
    public void HatRefresh(ECostumeHat key)
    {
        CostumeHatData myData = DataManager.Instance.GetCostumeHat(key);
        if (myData.hat != null)
        {
            hatSR.gameObject.SetActive(true);
            hatSR.sprite = myData.hat;
        }
        else
        {
            hatSR.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// As in ShieldRefresh(), a null sprite leaves the current shield in place.
    /// </summary>
    public void ShieldRefresh(ECostumeShield key)
    {
        CostumeShieldData myData = DataManager.Instance.GetCostumeShield(key);
        if (myData.shield != null)
        {
            shieldSR.sprite = myData.shield;
        }
    }
}
