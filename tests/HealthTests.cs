using UnityEngine;
using Xunit;

public class HealthTests : SceneTest
{
    private static HealthController Target(int health)
    {
        var target = Add<HealthController>("Target");
        Set(target, "inititalHealth", health);
        target.gameObject.AddComponent<CircleCollider2D>();
        target.gameObject.AddComponent<SpriteRenderer>();
        target.gameObject.AddComponent<DamageFlashScript>();
        return target;
    }

    private static GameObject Projectile(int damage)
    {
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

        Assert.Equal(2, target.currentHealth);
        Assert.Equal(Color.red, target.GetComponent<SpriteRenderer>().color);
        Engine.Run(0.2f);
        Assert.Equal(Color.white, target.GetComponent<SpriteRenderer>().color);
    }
}
