/*
 * Checks the player's typed message against the expected one after a collision sets endG, then
 * runs the chat exchange that follows. Start hides the reply panel, and 1.5 s later MsgMethod
 * takes the expected and typed word arrays from startMess. In Update, emoji tags in mistyped words
 * are masked, the words are scored and the sender line advances. A pass with no sender lines left
 * averages the stored scores into accuracy and reports completion. Otherwise GenerateReply shows
 * the receiver's next line or a random line from txts, pauses time, and lets real-time coroutines
 * type the next sender line and reload scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StringCompare : MonoBehaviour
{
    public TextMessage startMess;
    public TextMeshProUGUI reply;
    public TextMeshProUGUI txtField;
    public TextMeshProUGUI failed;
    List<string> checkedWord;

    /// <summary>
    /// Stays 0 until the win branch computes it. A nonzero value skips recomputation and history
    /// logging.
    /// </summary>
    public static float accuracy;

    private bool historyAdded = false;

    /// <summary>
    /// Static, so it keeps its entries across scene loads. Each CompareStartEndMes call adds one
    /// fraction from 0 to 1.
    /// </summary>
    public static List<float> averagePercentages = new List<float>();

    public string[] originalParsedMessage;
    public string[] endParsedMessage;

    public TextAsset txts;

    public bool endG, pass;

    // Start is called before the first frame update
    void Start()
    {
        failed.gameObject.SetActive(false);
        reply.transform.parent.gameObject.SetActive(false);
        Invoke("MsgMethod", 1.5f);
    }

    void MsgMethod()
    {
        originalParsedMessage = startMess.originalParsedMessage;
        // Arrays are references, so ReplaceEmojis later edits startMess.parsedMessage in place as
        // well.
        endParsedMessage = startMess.parsedMessage;
        pass = false;
        endG = false;
    }

    public void RestartGameManually()
    {
        reply.transform.parent.gameObject.SetActive(false);
        Invoke("MsgMethod", 1.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (endG)
        {
            ReplaceEmojis(endParsedMessage);

            pass = CompareStartEndMes(originalParsedMessage, endParsedMessage);

            // Called before the out-of-lines check, so that check sees the state after advancing.
            // A failed pass steps the index back in GenerateReply.
            ConvoGenerator.IncrementSenderLine();

            if (ConvoGenerator.senderOutOfLines && pass)
            {
                Debug.Log("Winner!");
                endG = false;

                print("Accuracy: " + accuracy);
                if(accuracy == 0)
                {
                    for (int i = 0; i < averagePercentages.Count; i++)
                    {
                        // Fractions become percentages before averaging: stored values 1 and 0.5
                        // sum to 150, and dividing by 2 gives 75.
                        accuracy += averagePercentages[i] * 100;
                    }
                    accuracy /= averagePercentages.Count;

                    FindObjectOfType<Pause>().Complete(accuracy);

                    if (!historyAdded)
                    {
                        ConvoGenerator.AddGameHistoryAccuracy(accuracy);
                        historyAdded = true;
                    }
                }

            }
            else
            {
                GenerateReply();
            }
        }
    }

    string[] ReplaceEmojis(string[] msg)
    {

        for (int i = 0; i < msg.Length; i++)
        {
            string otherMsg = "";

            checkedWord = SplitString(msg[i]);

            for (int j = 0; j < checkedWord.Count; j++)
            {
                string cWord = checkedWord[j];
                // Tokens are never empty, so index 0 exists. A tag is replaced with "&" only when
                // its whole word differs from the original word at the same position.
                if (cWord[0].ToString() == "<")
                {
                    if (msg[i] != originalParsedMessage[i])
                    {
                        cWord = "&";
                    }
                }

                otherMsg += cWord;
            }

            msg[i] = otherMsg;
        }

        return msg;
    }

    /// <summary>
    /// Splits into single characters and whole &lt;...&gt; tags: "hi&lt;3&gt;" gives "h", "i",
    /// "&lt;3&gt;". An unclosed tag at the end is dropped, so "a&lt;b" gives only "a".
    /// </summary>
    List<string> SplitString(string wordIn)
    {
        bool getWhole = false;
        List<string> word = new List<string>();
        string realWord = "";
        for (int i = 0; i < wordIn.Length; i++)
        {
            if (wordIn[i] == '<') // Start key
            {
                realWord += wordIn[i];
                getWhole = true;
            }
            else if (getWhole) // Extracting it
            {
                if (wordIn[i] == '>')
                {
                    realWord += wordIn[i]; // Last key
                    word.Add(realWord);
                    realWord = "";
                    getWhole = false;
                }
                else
                {
                    realWord += wordIn[i];
                }
            }
            else
            {
                word.Add(wordIn[i] + "");
            }
        }
        return word;
    }

    /// <summary>
    /// A word counts when it is identical, or has equal length with at least 75% of its positions
    /// matching ("hello" vs "hallo" is 4/5, 0.8). The message passes when at least 75% of the words
    /// count; 3 of 4 gives 0.75 and passes.
    /// </summary>
    bool CompareStartEndMes(string[] start, string[] end)
    {
        bool same = false;
        int count = 0;

        for (int i = 0; i < start.Length; i++)
        {
            if(start[i] == end[i])
            {
                count++;
            }
            else if (start[i].Length == end[i].Length)
            {
                int matchedChars = 0;
                for (int j = 0; j < start[i].Length; j++)
                {
                    if (start[i][j] == end[i][j])
                    {
                        matchedChars++;
                    }
                }

                float percentageChars = (float)matchedChars / start[i].Length;
                if (percentageChars >= 0.75f)
                    count++;
            }

        }
        float averagePercentage = (float)count / start.Length;
        averagePercentages.Add(averagePercentage);

        if (averagePercentage >= 0.75f)
        {
            same = true;
        }
        return same;
    }

    void OnCollisionEnter(Collision collision)
    {
        endG = true;
    }

    void GenerateReply()
    {
        reply.transform.parent.gameObject.SetActive(true);

        reply.transform.parent.GetChild(1).GetComponent<TextMeshProUGUI>().text = BotGenerator.reciever.name;
        reply.text = "(" + BotGenerator.reciever.name + " is typing...)";

        if (pass)
        {
            failed.gameObject.SetActive(false);
            FindObjectOfType<PhoneDisp>().Reply();
            ConvoGenerator.IncrementRecieverLine();
            StartCoroutine(TypeReply(ConvoGenerator.currentRecieverLine));
            StartCoroutine(TypeResponse());
            endG = false;
            pass = false;
        }
        else
        {
            failed.gameObject.SetActive(true);
            if (!ConvoGenerator.senderOutOfLines)
            {
                // Undoes the increment from Update, so the same sender line is offered again.
                ConvoGenerator.currentSenderIndex--;
            }
            ConvoGenerator.senderOutOfLines = false;
            GetWTFReply();
            endG = false;
        }
        // Freezes scaled time. The coroutines still run because they wait with
        // WaitForSecondsRealtime.
        Time.timeScale = 0;
    }

    void GetWTFReply()
    {
        // One reply per line; the text is trimmed so a trailing newline adds no empty reply.
        string[] replies = txts.text.Trim().Split('\n');
        // The integer overload excludes the upper bound, so any line can be picked.
        string finalReply = replies[Random.Range(0, replies.Length)];
        StartCoroutine(TypeReply(finalReply));
        StartCoroutine(TypeResponse());
    }

    IEnumerator TypeReply(string txt)
    {
        yield return new WaitForSecondsRealtime(2);
        reply.text = txt;
    }    
    
    IEnumerator TypeResponse()
    {
        yield return new WaitForSecondsRealtime(4);

        FindObjectOfType<PhoneDisp>().Respond();
        ConvoGenerator.currentSenderLine = ConvoGenerator.allSenderLines[ConvoGenerator.currentSenderIndex];
        txtField.GetComponent<TeleType>().BeginTypeWriter(ConvoGenerator.currentSenderLine);
        yield return new WaitForSecondsRealtime(2);

        // Waits frame by frame until the TeleType has written the whole line, then pauses 2 s
        // before reloading scene 1.
        while(txtField.text != ConvoGenerator.currentSenderLine)
        {
            yield return null;
        }

        yield return new WaitForSecondsRealtime(2);
        SceneManager.LoadScene(1);
    }
}
