/*
 * Marks a spot the player must stop on, signalled by the particle colour. The colour is white
 * while waiting, green while the player is inside the trigger, and red after they leave. Staying
 * inside for 3 s closes the indicator and tells the dirt manager to show the dirt. Leaving pauses
 * the countdown without resetting it; only Open resets it. Open and Close also show and hide the
 * dirt manager's objective pointer.
 */
using UnityEngine;

public class IndicatorObject : MonoBehaviour
{
    public Color waitingColor = Color.white;
    public Color moveColor = Color.red;
    public Color restColor = Color.green;

    public ParticleSystem particle;
    float timer = 3;

    bool isInIndicator;

    public void Update()
    {
        if(!isInIndicator)
        {
            return;
        }
        timer -= Time.deltaTime;
        if(timer < 0)
        {
            isInIndicator = false;
            Close();
            DirtManager.Instance.ShowDirt();
        }
    }

    public void Open()
    {
        timer = 3f;
        gameObject.SetActive(true);
        isInIndicator = false;
        AdjustColor(waitingColor);
        DirtManager.Instance.objectivePointer.Open();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        DirtManager.Instance.objectivePointer.Close();
    }

    public void Resting()
    {
        AdjustColor(restColor);
        isInIndicator = true;

    }    
    public void Moving()
    {
        AdjustColor(moveColor);
        isInIndicator = false;

    }


    void AdjustColor(Color color)
    {
        // The module is a struct handle, and setting its color writes through to the particle
        // system.
        var colorOverLifetime = particle.colorOverLifetime;
        colorOverLifetime.color = color;

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals(Constants.PlayerTag))
        {
            Resting();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals(Constants.PlayerTag))
        {
            Moving();
        }
    }
}
