using UnityEngine;

public class SpriteChanger : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private Sprite changeToSprite;
    // Start is called before the first frame update
    void Start()
    {
        // The renderer is looked up once, in Start.
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    public void ChangeSprite()
    {
        // One-way: nothing here restores the previous sprite.
        spriteRenderer.sprite = changeToSprite;
    }
}
