using UnityEngine;

/// <summary>
/// Flies the player of a fly level towards its target once the level starts.
/// </summary>
public class TowardsTarget : MonoBehaviour
{
    public bool flag;
    public Vector3 target;
    public float speed = 20f;
    public GameObject[] air_particles;

    void Update()
    {
        if (flag)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }

    public void TurnAirParticlesOn()
    {
        foreach (GameObject a_obj in air_particles)
        {
            a_obj.SetActive(true);
        }
    }
}
