using UnityEngine;

public class EnemyTrail : MonoBehaviour
{
    public ParticleSystem snow_trail;
    private void Start()
    {
        // The snow trail turns on only for map type 1; otherwise it keeps its prefab state.
        if (NewGameButtons.map_type == 1)
        {
            snow_trail.gameObject.SetActive(true);
        }
    }
}
