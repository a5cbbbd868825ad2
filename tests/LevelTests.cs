using UnityEngine;
using Xunit;

public class LevelTests : GameTest {

    [Fact]
    public void CarePackageHealsTheHeroAndIsRemoved() {

        Run("load lvl1", "click Play", "send OnTriggerEnter2D \"Care Package\" Hero");

        Assert.InRange(Get<RedNeckController>("Hero").currentHp, 2600, 4999);
        Assert.Null(GameObject.Find("Care Package"));
    }

    [Fact]
    public void CrateGoesAFifthOfASecondAfterTheHeroHitsIt() {

        Run("load lvl1", "click Play", "send OnCollisionEnter2D Crate Hero", "frames 10");
        Assert.NotNull(GameObject.Find("Crate"));

        Run("frames 3");
        Assert.Null(GameObject.Find("Crate"));
    }
}
