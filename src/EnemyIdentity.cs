using UnityEngine;

//This script informs the EnemyMovement script about certain behaviours it should follow

public class EnemyIdentity : MonoBehaviour
{
    [Header("This script requires a rigidbody 2D!")] private Rigidbody2D _rb;
    public EnemyTypes enemyType;

    public AttackTypes attackType;


    private void Start()
    {
        GetComponent<Rigidbody2D>();
    }

    public enum EnemyTypes
    {
        Aggressive,
        Neutral
    }

    /// <summary>
    /// Only Ram has a case in EnemyMovement. Enums serialize as ints, so append new values.
    /// </summary>
    public enum AttackTypes
    {
        Ram,
        Rotate,
        Dodge
    }
}
