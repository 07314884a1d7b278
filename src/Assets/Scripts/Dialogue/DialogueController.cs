using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Adds a Dialoguebox
/// Needs to be attached to a empty Gameobject.
/// </summary>
public class DialogueController : MonoBehaviour
{

    public Text nameText;
    public Text dialogueText;
    public Image image;

    public GameObject dialogueBox;


    public float textSpeed = 0.016f;
    public float punctuationTime = 1f;
    public float commaTime = 0.4f;


    private Queue<string> sentences;
    private Queue<Sprite> images;

    private Coroutine typeCoroutine;

    // Variables for handling fast forwarding text
    private string currentSentence;
    private bool isTyping;

    // DialogueStarter object starting the dialogue so it knows when being done
    private IDialogueStarter diaStarter;

    // key to the current dialogue to let level know which one it is
    private string currentKey;


    void Awake()
    {
        sentences = new Queue<string>();
        images = new Queue<Sprite>();
        dialogueBox.SetActive(false);
    }

    void Start() { }

    // Update is called once per frame
    void Update()
    {
        // Fast forwarding enables pressing button to fast forward text
        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) ||
            Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            // Don't do anything if no dialogue box is active
            if (dialogueBox.activeSelf)
            {
                // The first press while typing shows the whole sentence; only a later press moves
                // on.
                if (isTyping)
                {
                    StopTyping();
                }
                else
                {
                    DisplayNextSentence();
                }
            }

        }
    }

    private static void ResetLevel() => SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    private void GoToNextLevel() => SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    /// <summary>
    /// Clears both queues first so leftovers of a dialogue cut short do not carry over. By default
    /// the box opens after two seconds; chained follow-up dialogues pass false to open at once.
    /// </summary>
    public void StartDialogue(Dialogue dialogue, IDialogueStarter diaStarter, bool delayDialogue = true)
    {
        // Save reference to object starting the dialogue to let it know when its done
        this.diaStarter = diaStarter;

        // Set key of current dialogue
        currentKey = dialogue.dialogueName;

        // Set character name
        nameText.text = dialogue.name;

        // Clear sentences in the queue and enqueue new ones
        sentences.Clear();

        images.Clear();

        // sentences must not be null, since foreach over a null array throws; images are optional.
        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        if (dialogue.images != null)
        {
            foreach (Sprite image in dialogue.images)
            {
                images.Enqueue(image);
            }
        }

        if (delayDialogue)
            StartCoroutine(DelayedDialogueStart());
        else
            DialogueStart();
    }

    private IEnumerator DelayedDialogueStart()
    {
        yield return new WaitForSeconds(2f);
        DialogueStart();
    }

    private void DialogueStart()
    {
        dialogueBox.SetActive(true);
        DisplayNextSentence();
    }

    private void DisplayNextSentence()
    {
        // An empty queue closes the box and reports back, so a dialogue with no sentences ends as
        // soon as it opens.
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();

        // Each sentence takes the next sprite if one is left; otherwise the previous sprite stays,
        // so one sprite can cover several sentences.
        if (images.Count > 0)
        {
            image.sprite = images.Dequeue();
        }

        typeCoroutine = StartCoroutine(TypeSentence(sentence));
    }

    private IEnumerator TypeSentence(string sentence)
    {
        // Set current sentence and isTyping for fast forwarding
        currentSentence = sentence;
        isTyping = true;
        // Clear text before adding letters to it
        dialogueText.text = "";
        // '{' is a hidden pause and '}' a hidden sprite switch; neither is typed. At 0.016 s per
        // letter, 50 letters take about 0.8 s before pauses.
        foreach (char letter in sentence.ToCharArray())
        {
            switch (letter)
            {
                case ',':
                    dialogueText.text += letter;
                    yield return new WaitForSeconds(commaTime);
                    break;
                case '{':
                    yield return new WaitForSeconds(punctuationTime);
                    break;
                case '}':
                    image.sprite = images.Dequeue();
                    // Removes the '}' just handled so StopTyping only switches sprites for the
                    // ones not yet reached. E.g. "a}b}c" becomes "ab}c", leaving one switch.
                    currentSentence = currentSentence.Remove(currentSentence.IndexOf('}'), 1);
                    break;


                default:
                    dialogueText.text += letter;
                    yield return new WaitForSeconds(textSpeed);
                    break;
            }
        }

        isTyping = false;
        currentSentence = null;
    }

    /// <summary>
    /// Stops text during typing and jumps to end result
    /// </summary>
    private void StopTyping()
    {
        // Markers not yet reached still consume their sprites so the queue stays in step with the
        // next sentence.
        StopCoroutine(typeCoroutine);
        foreach (char letter in currentSentence)
        {
            if (letter == '}')
            {
                image.sprite = images.Dequeue();
            }
        }
        currentSentence = currentSentence.Replace("{", "");
        currentSentence = currentSentence.Replace("}", "");
        dialogueText.text = currentSentence;

        isTyping = false;
        currentSentence = null;
    }

    private void EndDialogue()
    {
        // Hides the box before notifying, because the starter may open the next dialogue right
        // away and that one must stay visible.
        dialogueBox.SetActive(false);
        diaStarter.DialogueDone(currentKey);
    }
}
