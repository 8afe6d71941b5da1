/*
 * Maps on-screen buttons to the excavator. Each direction button sets the controller's excavator
 * command and starts the move sound, and releasing any of them stops both. The pick/release button
 * appears on the dirt manager's excavatorEnter event and disappears on excavatorExit. Its icon
 * switches to the release sprite on getTruck and back to the pick sprite on getDirt. Pick is
 * ignored while the player carries dirt, and Release is ignored while they don't.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorPanel : MonoBehaviour
{
    public GameObject pickReleaseButton;
    public Image actionImage;
    public Sprite pickSprite;
    public Sprite releaseSprite;

    private void Start()
    {
        DirtManager.Instance.getDirt += GetDirt;
        DirtManager.Instance.getTruck += GetTruck;
        DirtManager.Instance.excavatorEnter += OpenButton;
        DirtManager.Instance.excavatorExit += CloseButton;
        // Starts with the pick icon and the button hidden until the first excavatorEnter event.
        GetDirt();
        CloseButton();
    }
    public void CloseButton()
    {
        pickReleaseButton.SetActive(false);
    }

    public void OpenButton()
    {
        pickReleaseButton.SetActive(true);
    }

    void GetTruck()
    {
        actionImage.sprite = releaseSprite;
    }

    void GetDirt()
    {
        actionImage.sprite = pickSprite;
    }


    #region BUTTONS 

    public void OnRightDown()
    {
        PlayerManager.Instance.excavatorController.excavator = Excavator.Right;
        AudioManager.Instance.PlayMove();
    }

    public void OnLeftDown()
    {
        PlayerManager.Instance.excavatorController.excavator = Excavator.Left;
        AudioManager.Instance.PlayMove();
    }

    public void OnUpDown()
    {
        PlayerManager.Instance.excavatorController.excavator = Excavator.Up;
        AudioManager.Instance.PlayMove();
    }

    public void OnDownDown()
    {
        PlayerManager.Instance.excavatorController.excavator = Excavator.Down;
        AudioManager.Instance.PlayMove();
    }


    /// <summary>
    /// Shared release handler for all four direction buttons.
    /// </summary>
    public void OnKeyUp()
    {
        PlayerManager.Instance.excavatorController.ExcavatorStop();
        AudioManager.Instance.StopMove();
    }

    public void OnPick()
    {
        if(PlayerManager.Instance.hasDirt)
        {
            return;
        }
        PlayerManager.Instance.excavatorController.Pick();
    }

    public void OnRelease()
    {
        if(!PlayerManager.Instance.hasDirt)
        {
            return;
        }
        PlayerManager.Instance.excavatorController.Release();
    }


    #endregion

}
