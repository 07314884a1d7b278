/*
 * Serializable data for one dialogue: a lookup key, the speaker name, the sentences and,
 * optionally, sprites that DialogueController shows in queue order.
 */
using System;
using UnityEngine;

[Serializable]
public class Dialogue
{
    public string dialogueName;
    public string name;
    public string[] sentences;

    /// <summary>
    /// The three-argument constructor leaves this null, and DialogueController skips queuing images
    /// when it is null.
    /// </summary>
    public Sprite[] images;

    public Dialogue(string dialogueName, string name, string[] sentences)
    {
        this.dialogueName = dialogueName;
        this.name = name;
        this.sentences = sentences;
    }

    public Dialogue(string dialogueName, string name, string[] sentences, Sprite[] images)
    {
        this.dialogueName = dialogueName;
        this.name = name;
        this.sentences = sentences;
        this.images = images;
    }
}
