using UnityEngine;
using Xunit;

public class HeroTests {

    [Fact]
    public void HeroLosesThePowerOfAnEnemyInHisTrigger() {

        GameObject hero = new GameObject("Hero");
        RedNeckController redNeck = hero.AddComponent<RedNeckController>();
        GameObject zombie = new GameObject("Zombie");
        zombie.AddComponent<EnemyManager>().power = 1.5f;

        Host.Send(hero, "OnTriggerStay2D", zombie.AddComponent<Collider2D>());

        Assert.Equal(2498.5f, redNeck.currentHp);
    }
}
