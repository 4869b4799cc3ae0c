using UnityEngine;

// Enemies don't have proper flip mechanism (built-in), so it needs to be implemented

public class Rotation : MonoBehaviour
{
    public GameObject player;

    void Update()
    {
        Vector3 localScale = gameObject.transform.localScale;
        // x scale is kept positive while the player is to the left, so the unflipped sprite faces
        // left. Equal x leaves the scale unchanged.
        if (player.transform.position.x > gameObject.transform.position.x && gameObject.transform.localScale.x > 0)
        {
            localScale.x *= -1;
        }
        else if (player.transform.position.x < gameObject.transform.position.x && gameObject.transform.localScale.x < 0)
        {
            localScale.x *= -1;
        }
        gameObject.transform.localScale = localScale;
    } 
}
