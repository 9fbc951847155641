/*
 * Slides the door between its starting position and openPosition and swaps its sprite. It opens
 * only while isUnlocked and isOpen are both true.
 */
using UnityEngine;

public class DoorController : MonoBehaviour
{
    public bool isUnlocked;
    public bool isOpen;

    [HideInInspector] public Sprite lockedSprite;
    public Sprite unlockedSprite;
    [HideInInspector] public Vector2 closePosition;
    public Vector2 openPosition;
    public float moveSpeed;

    private void Start()
    {
        lockedSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
        closePosition = transform.position;
    }

    private void FixedUpdate()
    {
        // The lerp factor is moveSpeed times the step, e.g. 5 × 0.02 = 0.1, which closes 10% of
        // the remaining gap on each step.
        transform.position = Vector2.Lerp(transform.position, isUnlocked && isOpen ? openPosition : closePosition,
            moveSpeed * Time.fixedDeltaTime);
        gameObject.GetComponent<SpriteRenderer>().sprite = isUnlocked ? unlockedSprite : lockedSprite;
    }
}
