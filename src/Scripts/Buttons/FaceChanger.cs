using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FaceChanger : MonoBehaviour,IPointerDownHandler
{
    public Sprite changeFace;
    public string FaceName;

    //Used to track the face, 
    //this is made to not use a string or any other type 
    //of variables to store the face so the extraction will be faster

    public int FaceID;

    // Start is called before the first frame update
    public void Start()
    {
        //Set the classic face if its not setted
        if (PlayerPrefs.HasKey("MallowFaceName") == false)
        {
            // Both keys are written together, so checking the name key alone is enough. ID 1 maps
            // to ClassicFace in MallowFace.
            PlayerPrefs.SetInt("MallowFace", 1);
            PlayerPrefs.SetString("MallowFaceName", "Neutral");
        }
        //Set the face on the player (to see what u want to apply)
        gameObject.GetComponent<Image>().sprite = changeFace;
    }

    //Apply the face as a command (so when it gets the command it will stay as a face)
    public void OnPointerDown(PointerEventData eventData)
    {
        // FaceID has to be 1 to 9 to match a branch in MallowFace. Other values leave the face
        // unchanged.
        PlayerPrefs.SetInt("MallowFace", FaceID);
        PlayerPrefs.SetString("MallowFaceName", FaceName);
    }
}
