using UnityEngine;

public class MallowColor : MonoBehaviour
{
    void Update()
    {
        // Read every frame, so a pick made in the customizer shows at once.
        SetColor(); //Set the player's color
    }

    void SetColor()
    {
        //Get the current color
        Color colort = gameObject.GetComponent<SpriteRenderer>().color;

        //Load the new color
        colort.r = PlayerPrefs.GetFloat("MallowColorR");
        // Alpha keeps the renderer's current value, since only RGB is stored.
        colort.g = PlayerPrefs.GetFloat("MallowColorG");
        colort.b = PlayerPrefs.GetFloat("MallowColorB");

        //Apply the new color on mallow
        gameObject.GetComponent<SpriteRenderer>().color = colort;

    }

}
