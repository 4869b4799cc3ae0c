/*
 * A colour swatch button. Start shows changerColor on its Image and seeds the default red
 * "Classic" colour when no colour has been saved yet. Pressing the swatch saves its RGB and
 * ColorName to PlayerPrefs, and MallowColor and TellCustom read those keys every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ColorChanger : MonoBehaviour, IPointerDownHandler
{
    public Color changerColor;
    public string ColorName;
    Image img;

    // Start is called before the first frame update
    public void Start()
    {
        //Spawn in a color
        if (PlayerPrefs.HasKey("MallowColorR") == false)
        {
            PlayerPrefs.SetFloat("MallowColorR", 1.0f);
            PlayerPrefs.SetFloat("MallowColorG", 0f);
            PlayerPrefs.SetFloat("MallowColorB", 0f);
            PlayerPrefs.SetString("MallowColor", "Classic");
        }
        GetComponent<Image>().color = changerColor;
    }

    //Handle the selecting
    public void OnPointerDown(PointerEventData eventData)
    {
        // Alpha is not saved: MallowColor keeps the renderer's own alpha and TellCustom forces it
        // to 1.
        PlayerPrefs.SetFloat("MallowColorR", changerColor.r);
        PlayerPrefs.SetFloat("MallowColorG", changerColor.g);
        PlayerPrefs.SetFloat("MallowColorB", changerColor.b);

        PlayerPrefs.SetString("MallowColor", ColorName);
    }

}
