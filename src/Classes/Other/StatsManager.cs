/*
 * Slides a panel right when the pointer hovers over it and back when the pointer leaves.
 * SetUpdate(true) makes the tweens run on unscaled time, so they still move while Time.timeScale
 * is 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class StatsManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool mode;
    private float x1;
    private float x2;


    void Start()
    {
        x1 = transform.position.x;
        // Integer math scales 280 px at a 2560 px width; a 1920 px screen gives 210.
        x2 = transform.position.x + 280 * Screen.width / 2560;


        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.DOMoveX(x2, 0.45f).SetEase(Ease.OutSine).SetUpdate(true);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOMoveX(x1, 0.45f).SetEase(Ease.OutSine).SetUpdate(true);
    }

    void Update()
    {
    }

}
