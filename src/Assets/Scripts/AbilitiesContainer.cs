/*
 * Keeps a vertical menu of ability labels built from this object's children, in child order, and
 * tracks which one is selected by tinting it yellow while the rest stay white. Up and Down wrap
 * around the ends and skip entries whose GameObject is inactive, so hiding an entry with
 * DeactivateAbility removes it from navigation. The selected label's text is what callers read
 * back as the chosen spell name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AbilitiesContainer : MonoBehaviour
{
    [SerializeField]
    private float spacing = 10f;
    private GameObject[] abilityTexts;
    private Transform topAbilityTransform;
    private bool active;
    private int abilitySelected;
    void Start()
    {
        abilityTexts = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            abilityTexts[i] = transform.GetChild(i).gameObject;
            if (i == 0)
            {
                topAbilityTransform = abilityTexts[0].transform;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Activate()
    {
        active = true;
        SelectAbility(0);
    }

    public void Deactivate()
    {
        active = false;
        DeselectAbility();
    }

    public void Up()
    {
        int index = abilitySelected - 1;
        // Wraps from the first entry to the last; with four entries and 0 selected, index becomes
        // 3.
        if (abilitySelected <= 0)
        {
            index = abilityTexts.Length - 1;
        }
        SelectAbility(index);

        // Recurses until it lands on an active entry: from 0 with entry 3 hidden, it selects 3,
        // then 2.
        if (!abilityTexts[abilitySelected].activeSelf)
        {
            Up();
        }
    }

    public void Down()
    {
        int index = abilitySelected + 1;
        if (abilitySelected >= abilityTexts.Length - 1)
        {
            index = 0;
        }
        SelectAbility(index);

        if (!abilityTexts[abilitySelected].activeSelf)
        {
            Down();
        }
    }

    private void SelectAbility(int i)
    {
        abilityTexts[abilitySelected].GetComponent<TextMeshProUGUI>().color = Color.white;
        abilitySelected = i;
        abilityTexts[abilitySelected].GetComponent<TextMeshProUGUI>().color = Color.yellow;
    }

    private void DeselectAbility()
    {
        abilityTexts[abilitySelected].GetComponent<TextMeshProUGUI>().color = Color.white;
    }

    public string GetSelectedAbility()
    {
        return abilityTexts[abilitySelected].GetComponent<TextMeshProUGUI>().text;
    }

    public void DeactivateAbility(int index)
    {
        abilityTexts[index].SetActive(false);
    }

    public void ActivateAbility(int index)
    {
        abilityTexts[index].SetActive(true);
    }
}
