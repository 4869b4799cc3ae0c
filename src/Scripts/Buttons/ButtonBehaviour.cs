/*
 * Enlarges a UI element to 115% of InitSize while the pointer is over it and returns it to
 * InitSize on exit, tweening over Time seconds. SetUpdate(true) runs the tweens independently of
 * Time.timeScale, so hover still animates while Button.PauseGame has the game frozen.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ButtonBehaviour : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public float InitSize;
    public float Time;
    public void OnPointerEnter(PointerEventData eventData)
    {
        gameObject.transform.DOScaleX(InitSize * 1.15f, Time).SetUpdate(true);
        gameObject.transform.DOScaleY(InitSize * 1.15f, Time).SetUpdate(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        gameObject.transform.DOScaleX(InitSize, Time).SetUpdate(true);
        gameObject.transform.DOScaleY(InitSize, Time).SetUpdate(true);
    }

}
