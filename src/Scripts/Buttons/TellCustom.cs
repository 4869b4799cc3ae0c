using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TellCustom : MonoBehaviour
{
    public TMP_Text SText; //Used to give the name of the current skin like: Happy Frokified Mallow
    Color col;

    // Update is called once per frame
    void Update()
    {
        //Show the current skin: Face Color Mallow
        SText.SetText(PlayerPrefs.GetString("MallowFaceName") + " " + PlayerPrefs.GetString("MallowColor") + " Mallow");

        //Set the color
        col.r = PlayerPrefs.GetFloat("MallowColorR");
        col.g = PlayerPrefs.GetFloat("MallowColorG");
        col.b = PlayerPrefs.GetFloat("MallowColorB");
        // Alpha is forced to 1, because only RGB is saved and col starts with alpha 0.
        col.a = 1;

        //Set the text color same to the mallow color so u can check the color, except for 2 colors
        if (PlayerPrefs.GetString("MallowColor") == "Burned" || PlayerPrefs.GetString("MallowColor") == "Raw")
        {
            SText.color = Color.white;//Use white so the text stays readable
        }
        else
        {
            SText.color = col;
        }
    }
}
