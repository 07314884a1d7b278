using UnityEngine;
using TMPro;

public class StatsUI : MonoBehaviour
{
    private GameObject[] stats;

    // Start is called before the first frame update
    void Start()
    {
        // Gets all game objects from children 
        stats = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            stats[i] = transform.GetChild(i).gameObject;
            // Child i shows stat i, so child order must follow SKILL to FOCUS.
            stats[i].GetComponent<TextMeshProUGUI>().text = "" + StatsHandler.GetStat(i);
        }
    }

    /// <summary>
    /// Start must have run first to fill stats.
    /// </summary>
    public void UpdateStats()
    {
        for (int i = 0; i < stats.Length; i++)
        {
            stats[i].GetComponent<TextMeshProUGUI>().text = "" + StatsHandler.GetStat(i);
        }
    }
}
