using UnityEngine;

public class OnLowQuality : MonoBehaviour
{

    //Used to disable heavy assets for low performance pc's
    void Start()
    {
        // Checked only at Start, so changing quality later does not bring the object back.
        if(NewGameButtons.LowQuality == true)
        {
            gameObject.SetActive(false);
        }
    }
}
