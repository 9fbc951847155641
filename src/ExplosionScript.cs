/*
 * Optionally plays a named sound through the scene's AudioManager on start, then destroys its own
 * object after lifeTime seconds.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour
{
    public float lifeTime;

    public string explosionSound;

    public bool useAudio;

    private void Start()
    {
        if(useAudio)
        {
            FindObjectOfType<AudioManager>().Play(explosionSound);
        }

        Invoke("DestroyObject", lifeTime);
    }

    private void DestroyObject()
    {
        Destroy(gameObject);
    }
}
