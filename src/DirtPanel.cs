/*
 * Shows dig progress and the objective count. The fill image drains as dirt is collected, and the
 * label reads objectiveIndex over the level's objective count.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DirtPanel : MonoBehaviour
{
    public Image dirtFillImage;
    public TextMeshProUGUI truckCountText;


    private void Start()
    {
        DirtManager.Instance.getDirt += DirtUpdate;
        DirtManager.Instance.newObjective += TruckUpdate;
        TruckUpdate();

    }

    void DirtUpdate()
    {
        // With currentDirtCount 2 and MaxDirtCount 4 the fill is 0.5; the float cast avoids
        // integer division.
        dirtFillImage.fillAmount = 1 - (DirtManager.Instance.currentDirtCount / (float)Constants.MaxDirtCount);
    }

    void TruckUpdate()
    {
        truckCountText.text = DirtManager.Instance.objectiveIndex + " / " + DirtManager.Instance.CurrentLevel.Count;
    }


}
