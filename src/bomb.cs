using UnityEngine;

/// <summary>
/// The jet's bomb, its first child: when told to kill, it hits the jet's target as the jet
/// starts its run.
/// </summary>
public class bomb : MonoBehaviour
{
    public float drop_time = 1.5f;

    public void kill_enemise_or_not(bool kill)
    {
        if (kill)
        {
            Invoke("drop", drop_time);
        }
    }

    void drop()
    {
        GameObject target = transform.parent.GetComponent<jet>().target;
        if (target != null)
        {
            target.SendMessage("die_with_air_strike");
        }
    }
}
