using UnityEngine;

public class OnGameFinish : MonoBehaviour
{ 
    //this script is used to destroy any prefab that shouldn't be on the map
    //before the death of the player so the xp drop wont count

    public void Update()
    {
        // Checked every frame, so the object is gone in the first frame Is_dead is set.
        if(Movement.Is_dead)
        {
            Destroy(gameObject);
        }
    }
}
