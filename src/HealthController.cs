/*
 * Tracks an object's health and lowers it by the damageAmount of any colliding object that carries
 * DealDamageOnCollision. Start sets the starting health and subscribes OnHealthChanged, which
 * flashes a DamageFlashScript if one is attached. At zero or below, OnHealthDepleted spawns the
 * optional broken-state object and particles, updates the tutorial count, and destroys the object.
 */
using UnityEngine;
using UnityEngine.Events;

public class HealthController : MonoBehaviour
{
    [SerializeField]
    private int inititalHealth;

    public int currentHealth { get; private set; }

    public UnityEvent eOnHealthChanged;

    public enum ObjectType {Environment, TutorialTarget, Target, Enemy, Player}
    
    [SerializeField]
    private GameObject brokenStateObject;

    [SerializeField]
    private GameObject brokenStateParticleSystem;

    [SerializeField]
    ObjectType objectType;

    void Start()
    {
        currentHealth = inititalHealth;

        if(eOnHealthChanged == null)
        {
            eOnHealthChanged = new UnityEvent();
        }

        eOnHealthChanged.AddListener(OnHealthChanged);

        
    }

    public void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.GetComponent<DealDamageOnCollision>())
        {
            currentHealth -= col.gameObject.GetComponent<DealDamageOnCollision>().damageAmount;
            
            if(currentHealth <= 0)
            {
                OnHealthDepleted();
            }

            // The event fires even after depletion, because Destroy only takes effect at the end
            // of the frame, so the flash still runs on the dying object.
            eOnHealthChanged.Invoke();
        }
    }

    public void OnHealthChanged()
    {
        if(GetComponent<DamageFlashScript>())
        {
            GetComponent<DamageFlashScript>().Flash();
        }
    }

    public virtual void OnHealthDepleted()
    {
        if(brokenStateObject != null)
        {
            Instantiate(brokenStateObject, transform.position, transform.rotation);
        }

        if(brokenStateParticleSystem != null)
        {
            Instantiate(brokenStateParticleSystem, transform.position, transform.rotation).GetComponent<ParticleSystem>().Play();
        }

        if(objectType == ObjectType.TutorialTarget)
        {
            // Each destroyed tutorial target lowers the remaining count by one.
            FindObjectOfType<TutorialController>().targetsToDestroy--;
        }

        Destroy(gameObject);

    }
}
