/*
 * Each frame, points ConvoGenerator's current receiver and sender lines at the entries under their
 * current indices while lines remain. It then shows the player's full message on the attached
 * TextMeshProUGUI and stores it as ConvoGenerator.realReply.
 */
using UnityEngine;
using TMPro;

public class SetMessage : MonoBehaviour
{
    public TextMessage player;

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (!ConvoGenerator.recieverOutOfLines)
        {
            // The inequality check assigns only when the index has moved; the Count guard keeps an
            // empty list from being indexed.
            if (ConvoGenerator.allRecieverLines.Count > 0 && ConvoGenerator.currentRecieverLine != ConvoGenerator.allRecieverLines[ConvoGenerator.currentRecieverIndex])
            {
                ConvoGenerator.currentRecieverLine = ConvoGenerator.allRecieverLines[ConvoGenerator.currentRecieverIndex];
            }
        }

        if (!ConvoGenerator.senderOutOfLines)
            if (ConvoGenerator.allSenderLines.Count > 0 && ConvoGenerator.currentSenderLine != ConvoGenerator.allSenderLines[ConvoGenerator.currentSenderIndex])
        {
            ConvoGenerator.currentSenderLine = ConvoGenerator.allSenderLines[ConvoGenerator.currentSenderIndex];
        }


        GetComponent<TextMeshProUGUI>().text = player.fullMessage;
        ConvoGenerator.realReply = player.fullMessage;
    }
}
