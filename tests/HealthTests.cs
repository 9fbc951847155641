/*
 * Fires a projectile into a health target and checks the damage, the red flash and its return to
 * white, that a plain body does nothing, and what a target leaves behind at zero.
 */
using UnityEngine;
using Xunit;

public class HealthTests : SceneTest
{
    private static HealthController Target(int health)
    {
        var target = Add<HealthController>("Target");
        // inititalHealth is private, so Set writes it by reflection under that spelling.
        Set(target, "inititalHealth", health);
        target.gameObject.AddComponent<CircleCollider2D>();
        target.gameObject.AddComponent<SpriteRenderer>();
        target.gameObject.AddComponent<DamageFlashScript>();
        return target;
    }

    private static GameObject Projectile(int damage)
    {
        // The projectile starts 5 units away, and the tests step once before moving it onto the
        // target so that contact begins on the next step.
        GameObject projectile = Add<DealDamageOnCollision>("Projectile", 5).gameObject;
        projectile.GetComponent<DealDamageOnCollision>().damageAmount = damage;
        projectile.AddComponent<Rigidbody2D>().gravityScale = 0;
        projectile.AddComponent<CircleCollider2D>();
        return projectile;
    }

    [Fact]
    public void ACollisionTakesDamageAndFlashes()
    {
        HealthController target = Target(3);
        GameObject projectile = Projectile(1);
        Engine.Step();
        projectile.transform.position = Vector3.zero;
        Engine.Step();

        // Health 3 minus damage 1 leaves 2.
        Assert.Equal(2, target.currentHealth);
        Assert.Equal(Color.red, target.GetComponent<SpriteRenderer>().color);
        Engine.Run(0.2f);
        Assert.Equal(Color.white, target.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ACollisionWithoutDamageChangesNothing()
    {
        HealthController target = Target(3);
        // A body and collider without DealDamageOnCollision.
        GameObject rock = Add<Rigidbody2D>("Rock", 5).gameObject;
        rock.AddComponent<CircleCollider2D>();
        Engine.Step();
        rock.transform.position = Vector3.zero;
        Engine.Step();
        Assert.Equal(3, target.currentHealth);
        Assert.Equal(Color.white, target.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void AtZeroItLeavesItsBrokenStateCountsTheTutorialDownAndGoes()
    {
        HealthController target = Target(1);
        target.transform.position = new Vector3(0, 1);
        GameObject broken = Engine.Prefab("Broken");
        broken.AddComponent<TargetIdentity>();
        GameObject particles = Engine.Prefab("Particles");
        particles.AddComponent<ParticleSystem>();
        // The private prefab fields and the TutorialTarget type are set by reflection.
        Set(target, "brokenStateObject", broken, "brokenStateParticleSystem", particles, "objectType", HealthController.ObjectType.TutorialTarget);
        var tutorial = Add<TutorialController>("Tutorial");
        tutorial.targetsToDestroy = 2;
        GameObject projectile = Projectile(1);
        Engine.Step();
        projectile.transform.position = new Vector3(0, 1);
        Engine.Step();
        // A destroyed object converts to false, so this checks that the target is gone.
        Assert.False(target);
        // A TutorialTarget reaching zero lowers the tutorial's count from 2 to 1.
        Assert.Equal(1, tutorial.targetsToDestroy);
        ParticleSystem played = Object.FindObjectOfType<ParticleSystem>();
        Assert.True(played.isPlaying);
        // The played particles and the broken copy both appear where the target stood, at (0, 1).
        Near(new Vector2(0, 1), played.transform.position);
        Near(new Vector2(0, 1), Object.FindObjectOfType<TargetIdentity>().transform.position);
    }
}
