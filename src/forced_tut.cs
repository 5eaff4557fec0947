using UnityEngine;

/// <summary>
/// The forced tutorial shown on the menu after a failed level: one step at a time.
/// </summary>
public class forced_tut : MonoBehaviour
{
    public GameObject[] steps;
    int current_step = -1;

    public void SwitchNext()
    {
        if (current_step >= 0)
        {
            steps[current_step].SetActive(false);
        }
        current_step++;
        if (current_step < steps.Length)
        {
            steps[current_step].SetActive(true);
        }
    }

    public void CloseAll()
    {
        foreach (GameObject a_step in steps)
        {
            a_step.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
