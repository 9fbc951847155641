using UnityEngine;

public class DamageFlashScript : MonoBehaviour
{
    [SerializeField] private Color flashColor = Color.red;
    [SerializeField] private float flashTime = 0.1f;

    private SpriteRenderer _spriteRenderer;
    private Color _originalColor;

    private void Start()
    {
        // Taken once, so a second hit during a flash still restores the real colour.
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _originalColor = _spriteRenderer.color;
    }

    public void Flash()
    {
        _spriteRenderer.color = flashColor;
        // Invoke finds ResetColor by its name string.
        Invoke("ResetColor", flashTime);
    }

    private void ResetColor()
    {
        _spriteRenderer.color = _originalColor;
    }
}
