using UnityEngine;

/// <summary>
/// The phone's typing area: hidden while the bot answers, shown for the player's turn.
/// </summary>
public class PhoneDisp : MonoBehaviour
{
    public GameObject typingArea;

    public void Reply()
    {
        typingArea.SetActive(false);
    }

    public void Respond()
    {
        typingArea.SetActive(true);
    }
}
