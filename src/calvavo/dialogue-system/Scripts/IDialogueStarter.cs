/*
 * Lets a dialogue's caller learn, by key, which dialogue finished.
 */
using UnityEngine;

public interface IDialogueStarter
{
    void DialogueDone(string key);
}
