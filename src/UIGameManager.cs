/*
 * In-game screen helpers reached through Instance, set by the last UIGameManager to wake: hearts
 * that hits hide one by one, a blood overlay flashed on a hit, and a diamond label whose count
 * lives only in this object. JumpSlideCustomButton drives the slide button's fill and enabling;
 * GetItemDirectionManager flies a diamond icon to its target.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIGameManager : MonoBehaviour
{
    public static UIGameManager Instance;

    public JumpSlideCustomButton jumpSlideCustomButton;
    public GetItemDirectionManager getItemDirectionManager;

    [SerializeField]
    private GameObject[] hearts;
    [SerializeField]
    private CanvasGroup bloodScreen;
    [SerializeField]
    private Text diamondText;
    private int diamond;

    private void Awake()
    {
        Instance = this;
    }

    public void HitCharacter()
    {
        // Hides the last heart still shown.
        for (int i = hearts.Length - 1; i >= 0; i--)
        {
            if (hearts[i].activeSelf)
            {
                hearts[i].SetActive(false);
                // Stopping after one keeps each hit to a single heart; with none shown the loop
                // ends and nothing changes.
                return;
            }
        }
    }

    public void HitBloodScreen()
    {
        // Alpha jumps to 1 before the half-second fade, so each hit starts from full.
        bloodScreen.alpha = 1;
        bloodScreen.DOFade(0, 0.5f);
    }

    public void GetDiamond(int value)
    {
        diamond += value;
        diamondText.text = diamond.ToString();
    }
}

public class JumpSlideCustomButton : MonoBehaviour
{
    [SerializeField]
    private Image fillImage;
    [SerializeField]
    private Button slideButton;

    public void SlideFillAmount(float amount)
    {
        fillImage.fillAmount = amount;
    }

    public void SlideOn()
    {
        slideButton.interactable = true;
    }
}

public class GetItemDirectionManager : MonoBehaviour
{
    [SerializeField]
    private GameObject diamondIconSrc;
    [SerializeField]
    private Transform diamondTarget;

    public void GetDiamond()
    {
        // A diamond icon flies from this spot to the diamond label, then goes.
        GameObject icon = Instantiate(diamondIconSrc, transform.position, Quaternion.identity, transform);
        icon.transform.DOMove(diamondTarget.position, 0.6f).OnComplete(() => Destroy(icon));
    }
}
