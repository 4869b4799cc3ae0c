/*
 * Gives the scene builders short helpers that create GameObjects, attach components and return the
 * object or component so the caller can fill its fields. Obj makes every object; Sprite, Text,
 * Rect, Button, Slider and Collider build on it. UiButton and UiSlider hold the action that Host
 * runs for its click and slide commands. Field reaches private serialized fields by reflection.
 * The face table gives MenuScenes and BattleScene the same nine face sprites.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;

// What the Unity editor gives a scene: a button's or slider's wired action.
public class UiButton : MonoBehaviour
{
    public Action onClick;
}

public class UiSlider : MonoBehaviour
{
    public Action<float> onValueChanged;
}

// Helpers that build scene objects in code; sprites and clips are blank placeholders.
public static class Build
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so x and y are relative to the parent; a null
        // parent leaves the object at the root.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    public static GameObject Sprite(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = Obj(name, parent, x, y);
        go.AddComponent<SpriteRenderer>().sprite = Art(name);
        return go;
    }

    public static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// The sample count is the length in seconds times 44100 Hz in one channel, so 0.3 seconds
    /// gives 13230 samples.
    /// </summary>
    public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    public static TMP_Text Text(string name, Transform parent = null, string text = "")
    {
        var t = Obj(name, parent).AddComponent<TMP_Text>();
        t.text = text;
        return t;
    }

    public static RectTransform Rect(string name, Transform parent = null) => Obj(name, parent).AddComponent<RectTransform>();

    // A button that grows under the pointer (ButtonBehaviour) and runs its action when clicked.
    public static GameObject Button(string name, Action action, Transform parent = null)
    {
        // Makes the object with a RectTransform, a ButtonBehaviour with InitSize 1 and Time 0.1,
        // and a UiButton carrying the action; the action may be null and set later, as MenuScenes
        // does for UpdateInfo.
        var go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        var grow = go.AddComponent<ButtonBehaviour>();
        grow.InitSize = 1f;
        grow.Time = 0.1f;
        go.AddComponent<UiButton>().onClick = action;
        return go;
    }

    /// <summary>
    /// The slider object is always made at the root, under the given name.
    /// </summary>
    public static void Slider(string name, Action<float> action) => Obj(name).AddComponent<UiSlider>().onValueChanged = action;

    public static T Collider<T>(GameObject go, float radius, string tag) where T : Component, new()
    {
        // The collider radius and the tag are set before script T is added.
        go.AddComponent<Collider2D>().radius = radius;
        go.tag = tag;
        return go.AddComponent<T>();
    }

    // An inspector field the script keeps private ([SerializeField]).
    public static void Field(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The order here fixes the face ids: Face(id) is 1-based, so Face(1) is "Neutral" and Face(9)
    /// is "RaisedEyebrow".
    /// </summary>
    static readonly Sprite[] faces = Array.ConvertAll(new[] { "Neutral", "Happy", "Sad", "Freaky", "Blank", "Wink", "Gay", "UwU", "RaisedEyebrow" }, Art);

    /// <summary>
    /// An id outside 1 to 9 is out of the array's range and throws.
    /// </summary>
    public static Sprite Face(int id) => faces[id - 1];

    public static void Faces(MallowFace face)
    {
        face.ClassicFace = faces[0];
        face.HappyFace = faces[1];
        face.SadFace = faces[2];
        face.FreakyFace = faces[3];
        face.BlankFace = faces[4];
        face.WinkFace = faces[5];
        face.GayFace = faces[6];
        face.UwUFace = faces[7];
        face.RaisedEyebrowFace = faces[8];
    }
}
