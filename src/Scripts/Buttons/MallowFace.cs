/*
 * Each frame reads the face ID saved by FaceChanger under "MallowFace" and puts the matching
 * sprite on this object. The sprite goes on a SpriteRenderer for the in-world player, on a UI
 * Image for menus, or on both if both components are present. IDs 1 to 9 pick a sprite; any other
 * value, including the 0 that GetInt returns when the key is missing, leaves the current sprite
 * unchanged. A new face ID needs a new field here and a new branch in both chains.
 */
using UnityEngine;
using UnityEngine.UI;

public class MallowFace : MonoBehaviour
{
    /// <summary>
    /// Listed in the order of their IDs, from 1 for ClassicFace to 9 for RaisedEyebrowFace. Each
    /// FaceChanger's FaceID must use the same numbering.
    /// </summary>
    public Sprite ClassicFace;
    public Sprite HappyFace;
    public Sprite SadFace;
    public Sprite FreakyFace;
    public Sprite BlankFace;
    public Sprite WinkFace;
    public Sprite GayFace;
    public Sprite UwUFace;
    public Sprite RaisedEyebrowFace;

    // Update is called once per frame
    void Update()
    {
        // It runs every frame, so a face picked in the customizer shows at once without any event
        // linking the two scripts.
        SetFace();
    }

    void SetFace()
    {
        //Get what face to set (so on scene 2 and 3 the player will be with the same face) 
        int customid = PlayerPrefs.GetInt("MallowFace");

        //Set the face on the 2d scene
        if (gameObject.GetComponent<SpriteRenderer>() != null)
        {
            // ID 1 is the default that FaceChanger.Start saves when no face has been chosen.
            if (customid == 1)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = ClassicFace;
            }
            else if (customid == 2)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = HappyFace;
            }
            else if (customid == 3)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = SadFace;
            }
            else if (customid == 4)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = FreakyFace;
            }
            else if (customid == 5)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = BlankFace;
            }
            else if (customid == 6)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = WinkFace;
            }
            else if (customid == 7)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = GayFace;
            }
            else if (customid == 8)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = UwUFace;
            }
            else if (customid == 9)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = RaisedEyebrowFace;
            }
        }
        //Set the face on the 3d scene
        if (gameObject.GetComponent<Image>() != null)
        {
            // This check is separate from the one above, not an else, so an object with both
            // components gets the face on each.
            if (customid == 1)
            {
                gameObject.GetComponent<Image>().sprite = ClassicFace;
            }
            else if (customid == 2)
            {
                gameObject.GetComponent<Image>().sprite = HappyFace;
            }
            else if (customid == 3)
            {
                gameObject.GetComponent<Image>().sprite = SadFace;
            }
            else if (customid == 4)
            {
                gameObject.GetComponent<Image>().sprite = FreakyFace;
            }
            else if (customid == 5)
            {
                gameObject.GetComponent<Image>().sprite = BlankFace;
            }
            else if (customid == 6)
            {
                gameObject.GetComponent<Image>().sprite = WinkFace;
            }
            else if (customid == 7)
            {
                gameObject.GetComponent<Image>().sprite = GayFace;
            }
            else if (customid == 8)
            {
                gameObject.GetComponent<Image>().sprite = UwUFace;
            }
            else if (customid == 9)
            {
                gameObject.GetComponent<Image>().sprite = RaisedEyebrowFace;
            }
        }
    }
}
