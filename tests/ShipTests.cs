/*
 * Flies the player ship toward the mouse and checks thrust, the sideways push, firing, the ship's
 * sounds, enemy movement and projectile explosions. FlyingShip and Gun build the ship and its gun,
 * setting private shot values through Set. Each test then holds keys, runs frames and compares
 * velocities, positions and sounds.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class ShipTests : SceneTest
{
    private static GameObject FlyingShip()
    {
        MainCamera();
        GameObject ship = Ship();
        ship.AddComponent<PlayerMovementInput>().recieveInput = true;
        var movement = ship.AddComponent<PlayerMovement>();
        movement.maxSpeed = 2;
        movement.acceleration = 10;
        // The mouse sits over world point (3, 4), 5 units from the ship at the origin, so the ship
        // should face (3, 4) / 5 = (0.6, 0.8).
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(3, 4));
        return ship;
    }

    private static PlayerShooting Gun(GameObject ship, Transform shootPos)
    {
        GameObject projectile = Engine.Prefab("Projectile");
        projectile.AddComponent<Rigidbody2D>();
        projectile.AddComponent<ProjectileIdentity>();
        var shooting = ship.AddComponent<PlayerShooting>();
        shooting.firingInterval = 0.15f;
        shooting.canShoot = true;
        return Set(shooting, "shootPos", shootPos, "projectile", projectile, "projectileGravity", 0.5f, "projectileInitialForce", 10f);
    }

    /// <summary>
    /// The first projectile body found, or null when none exists.
    /// </summary>
    private static Rigidbody2D Shot() => Object.FindObjectOfType<ProjectileIdentity>()?.GetComponent<Rigidbody2D>();

    [Fact]
    public void TheShipFacesTheMouseAndThrustsAlongItsFacingWhileAKeyIsHeld()
    {
        GameObject ship = FlyingShip();
        var movement = ship.GetComponent<PlayerMovement>();
        Input.Press(KeyCode.W);
        Engine.Run(1);
        Near(new Vector2(0.6f, 0.8f), ship.transform.up);
        Vector2 velocity = ship.GetComponent<Rigidbody2D>().velocity;
        Near(new Vector2(0.6f, 0.8f), velocity.normalized);
        // The speed may pass maxSpeed 2 by at most one fixed step of acceleration 10.
        Assert.InRange(velocity.magnitude, 2, 2 + 10 * Time.fixedDeltaTime + 0.001f);
        Assert.True(movement.isMoving);
        Input.Release(KeyCode.W);
        Engine.Run(0.04f);
        Assert.False(movement.isMoving);
    }

    [Fact]
    public void SidewaysKeysPushAtHalfForceAndInputOffKeepsTheLastInput()
    {
        GameObject ship = FlyingShip();
        Engine.Step();
        Input.Press(KeyCode.RightArrow);
        Engine.Step();
        ship.GetComponent<PlayerMovementInput>().recieveInput = false;
        Input.Release(KeyCode.RightArrow);
        Engine.Run(0.04f);
        // (0.8, -0.6) is the facing turned a quarter turn clockwise. Half of acceleration 10 is 5,
        // applied over 0.04 seconds after input is switched off, which keeps the right-arrow
        // input.
        Near(new Vector2(0.8f, -0.6f) * 5 * 0.04f, ship.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void HoldingFireShootsFromTheGunTowardTheMouseEveryInterval()
    {
        GameObject ship = FlyingShip();
        var gun = new GameObject("Gun").transform;
        gun.parent = ship.transform;
        gun.localPosition = new Vector3(0, 1);
        PlayerShooting shooting = Gun(ship, gun);
        int shots = 0;
        shooting.eOnShot = new UnityEvent();
        shooting.eOnShot.AddListener(() => shots++);
        Input.Press(KeyCode.Mouse0);
        // 0.14 seconds falls short of the 0.15 interval, so no shot exists until the next step.
        Engine.Run(0.14f);
        Assert.Null(Shot());
        Engine.Step();
        Rigidbody2D shot = Shot();
        Assert.Equal(1, shots);
        Assert.Equal(0.5f, shot.gravityScale);
        // The shot leaves with force 10 along (0.6, 0.8), so its x velocity is 6.
        Assert.Equal(6, shot.velocity.x, 3);
        // The gun sits 1 unit along the facing, at (0.6, 0.8), and the extra (0.12, 0.16) is a
        // further 0.2 along it.
        Near(new Vector2(0.6f + 0.12f, 0.8f + 0.16f), shot.transform.position);
    }

    [Fact]
    public void NothingFiresWithCanShootOffAndTheShipItselfIsTheDefaultGun()
    {
        GameObject ship = FlyingShip();
        PlayerShooting shooting = Gun(ship, null);
        shooting.canShoot = false;
        shooting.firingInterval = 0;
        Input.Press(KeyCode.Mouse0);
        Engine.Run(0.5f);
        Assert.Null(Shot());
        shooting.canShoot = true;
        Engine.Step();
        // With no shootPos the shot starts from the ship at the origin, so only the 0.2 offset
        // along the facing remains.
        Near(new Vector2(0.12f, 0.16f), Shot().transform.position);
    }

    [Fact]
    public void TheMoveSoundPlaysWhileMovingAndTheShotSoundOnEachShot()
    {
        GameObject ship = FlyingShip();
        AudioManager audio = Audio("Move", "Shoot");
        var shipAudio = ship.AddComponent<PlayerAudioManager>();
        shipAudio.moveSound = "Move";
        shipAudio.shootSound = "Shoot";
        var shooting = ship.AddComponent<PlayerShooting>();
        shooting.eOnShot = new UnityEvent();
        // Only eOnShot is used on this PlayerShooting, wired straight to OnShot.
        shooting.eOnShot.AddListener(shipAudio.OnShot);
        Input.Press(KeyCode.W);
        Engine.Run(0.1f);
        Assert.True(audio.IsPlaying("Move"));
        Input.Release(KeyCode.W);
        Engine.Run(0.1f);
        audio.StopAll();
        // After StopAll the move sound must not come back while the ship is idle.
        Engine.Run(0.1f);
        Assert.False(audio.IsPlaying("Move"));
        shooting.eOnShot.Invoke();
        Assert.True(audio.IsPlaying("Shoot"));
    }

    [Fact]
    public void ARammingEnemyHeadsForTheShipAtMostAtMaxSpeed()
    {
        Ship(0, 5);
        EnemyMovement[] enemies = new EnemyMovement[2];
        foreach (EnemyIdentity.AttackTypes attack in new[] { EnemyIdentity.AttackTypes.Ram, EnemyIdentity.AttackTypes.Rotate })
        {
            var enemy = Add<EnemyIdentity>("Enemy", 10);
            enemy.attackType = attack;
            enemy.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
            // The attack value indexes the array, so Ram lands at 0 and Rotate at 1.
            enemies[(int)attack] = enemy.gameObject.AddComponent<EnemyMovement>();
            enemies[(int)attack].maxSpeed = 1;
            enemies[(int)attack].accel = 10;
        }

        Engine.Run(1);
        // The direction from the enemy at (10, 0) to the ship at (0, 5).
        Vector2 toShip = new Vector2(-10, 5).normalized;
        Vector2 velocity = enemies[0].GetComponent<Rigidbody2D>().velocity;
        Near(toShip, velocity.normalized);
        Assert.InRange(velocity.magnitude, 1, 1 + 10 * Time.fixedDeltaTime + 0.001f);
        Near(toShip, enemies[0].transform.up);
        // The Rotate enemy is expected to stay still.
        Near(Vector2.zero, enemies[1].GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void AProjectileThatCollidesLeavesAnExplosionThatSoundsAndGoes()
    {
        AudioManager audio = Audio("Boom");
        GameObject explosion = Engine.Prefab("Explosion");
        var blast = explosion.AddComponent<ExplosionScript>();
        blast.lifeTime = 0.5f;
        blast.explosionSound = "Boom";
        blast.useAudio = true;
        var projectile = Add<ProjectileExplosionHandler>("Projectile", 1, 2);
        projectile.explosionObject = explosion;
        // Facing along +x puts the expected explosion rotation at 270 degrees about z.
        projectile.transform.up = new Vector3(1, 0);
        projectile.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        projectile.gameObject.AddComponent<CircleCollider2D>();
        // A wall collider at the projectile's own position, so the two touch at once.
        Add<CircleCollider2D>("Wall", 1, 2);
        Engine.Run(0.04f);
        ExplosionScript made = Object.FindObjectOfType<ExplosionScript>();
        Assert.False(projectile);
        Near(new Vector2(1, 2), made.transform.position);
        Assert.Equal(270, made.transform.rotation.eulerAngles.z, 1);
        Assert.True(audio.IsPlaying("Boom"));
        Engine.Run(0.5f);
        // After its 0.5 second lifeTime the explosion has been destroyed.
        Assert.False(made);
    }
}
