using TMPro;
using UnityEngine;

/// <summary>
/// Shows the complete screen with the game's accuracy.
/// </summary>
public class Pause : MonoBehaviour
{
    public GameObject completeScreen;
    public TextMeshProUGUI accuracyText;

    void Start()
    {
        // A reply freezes time before the scene reloads, so each round starts it again.
        Time.timeScale = 1;
    }

    public void Complete(float accuracy)
    {
        completeScreen.SetActive(true);
        accuracyText.text = System.Math.Round(accuracy) + "%";
    }
}
