/*
 * Plays a level and checks the world objects through the test host. The pool hands out, reuses,
 * grows and clears objects by type. Spawners run on timers that stop while play is paused. A
 * helicopter flies in, drops three spiders and leaves, and the spiders bite the player. A bought
 * gun fires bullets. The sea, the HUD, timed objects and terrain leapfrogging are also checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The pool, spawners, helicopters, spiders, guns and the scenery.
public class WorldTests : GameTest
{
    [Fact]
    public void ThePoolBuffersReusesGrowsAndClears()
    {
        PlayLevel();
        ObjectPooler pooler = ObjectPooler.current;
        Transform point = GameObject.Find("SpawnPoint").transform;
        // The pool starts out buffering seven objects across all types.
        Assert.Equal(7, pooler.objectCount);

        GameObject first = pooler.UseObject("Obstacle", point);
        Assert.Equal(point, first.transform.parent);
        first.SetActive(false);
        // Deactivating the object hands it back to the pool, so the next request returns the same
        // instance.
        Assert.Same(first, pooler.UseObject("Obstacle", point));
        pooler.UseObject("Obstacle", point);
        pooler.UseObject("Obstacle", point);
        // Three obstacles are active at this point, so a fourth can only come from growing the
        // pool, which takes the count from 7 to 8.
        Assert.NotNull(pooler.UseObject("Obstacle", point));
        Assert.Equal(8, pooler.objectCount);
        Assert.Null(pooler.UseObject("Unknown", point));

        pooler.ClearPoolForType("Obstacle");
        // Destruction only takes effect after a frame, and Unity's == reports a destroyed object
        // as null.
        Host.Step();
        Assert.True(first == null);

        GameObject spider = pooler.GetObjectForType("Spider");
        pooler.ClearPoolForTypeWithDelay("Spider");
        // Even with timeScale at 0, the delayed clear takes effect somewhere between 2.3 and 2.5
        // seconds.
        Time.timeScale = 0;
        Host.Wait(2.3f);
        Assert.False(spider == null);
        Host.Wait(0.2f);
        Assert.True(spider == null);
    }

    [Fact]
    public void WithoutGrowingOnlyAnEmptyListGrows()
    {
        PlayLevel();
        ObjectPooler pooler = ObjectPooler.current;
        pooler.willGrow = false;

        // With growing off, three obstacles use up every buffered one. Once the list is cleared
        // and empty, a request creates a new obstacle again.
        for (int i = 0; i < 3; i++) pooler.UseObjectWithNoParent("Obstacle", Vector3.zero, Quaternion.identity);
        Assert.Null(pooler.GetObjectForType("Obstacle"));
        pooler.ClearPoolForType("Obstacle");
        Assert.NotNull(pooler.GetObjectForType("Obstacle"));
    }

    /// <summary>
    /// Counts active children under every spawn point.
    /// </summary>
    static int Spawned(ObjSpawner spawner) =>
        spawner.spawnPoints.Sum(p => Enumerable.Range(0, p.childCount).Count(i => p.GetChild(i).gameObject.activeSelf));

    [Fact]
    public void TheActivatorStartsTheSpawnerAndThePlayerStopsIt()
    {
        PlayLevel();
        ObjSpawner spawner = Get<ObjSpawner>("ObjSpawner");

        Host.Touch("ObjSpawnerActivator");
        // About one object is spawned per six seconds of play. No time counts while play is paused
        // with Escape, so the count stays at 1 until Resume.
        Host.Wait(6.1f);
        Assert.Equal(1, Spawned(spawner));
        Host.Press(KeyCode.Escape);
        Host.Wait(6);
        Assert.Equal(1, Spawned(spawner));
        Host.Click("Resume");
        Host.Wait(6);
        Assert.Equal(2, Spawned(spawner));

        // A player touch disables the spawner and deactivates every object it spawned, and no
        // further spawns follow.
        Host.Touch("ObjSpawner");
        Assert.False(spawner.enabled);
        Assert.Equal(0, Spawned(spawner));
        Host.Wait(6);
        Assert.Equal(0, Spawned(spawner));
    }

    static Vector3[] Spiders() =>
        Host.Objects.Where(o => o.name == "Spider" && o.activeInHierarchy).Select(o => o.transform.position).ToArray();

    [Fact]
    public void AHelicopterFliesInLetsSpidersDownOneByOneAndGoesAway()
    {
        PlayLevel();
        Host.Touch("HelicopterSpawnerActivator");
        Host.Wait(13.1f);
        Transform helicopter = GameObject.Find("Helicopter").transform;
        // 13.1 seconds after activation, the helicopter is between z 1090 and 1100.
        Assert.InRange(helicopter.position.z, 1090f, 1100f);

        // After 18 more seconds it hovers near z 500 with one spider down. Nine seconds later
        // there are three, at x -10, 0 and 10.
        Host.Wait(18);
        Assert.InRange(helicopter.position.z, 500f, 502f);
        Assert.Single(Spiders());
        Host.Wait(9);
        Assert.Equal(new[] { new Vector3(-10, 10, 500), new Vector3(0, 10, 500), new Vector3(10, 10, 500) }, Spiders());

        Host.Wait(30);
        Assert.True(helicopter.position.z > 600);
    }

    [Fact]
    public void ASpiderInRangeBitesEveryHalfSecondUntilThePlayerIsDead()
    {
        PlayLevel();
        Host.Touch("HelicopterSpawnerActivator");
        // 40 seconds is enough for the spiders to be down.
        Host.Wait(40);
        DinasourHealth health = Get<DinasourHealth>("Player");

        Host.Touch("Spider");
        // Within 0.9 seconds one bite takes 10 health and leaves blood near the player. After the
        // spider is left, the health does not change.
        Host.Wait(0.9f);
        Assert.Equal(90, health.currentHealth);
        GameObject blood = Host.Objects.First(o => o.name == "Blood(Clone)");
        Assert.InRange(blood.transform.position.z, 0f, 15f);
        Host.Leave("Spider");
        Host.Wait(1);
        Assert.Equal(90, health.currentHealth);

        Host.Touch("Spider");
        // Nine seconds of bites would take far more than 90, yet health ends at 0, and the
        // spider's animator gets the playerDead trigger.
        Host.Wait(9);
        Assert.Equal(0, health.currentHealth);
        Assert.Equal("playerDead", GameObject.Find("Spider").GetComponentInChildren<Animator>().trigger);
    }

    static int Bullets() => Host.Objects.Count(o => o.name == "Bullet(Clone)");

    [Fact]
    public void AGunFiresABulletForwardEveryThreeSecondsWhileNotFrozen()
    {
        PlayLevel();
        // Activates the gun directly, without the shop.
        Get<Purchaser>("Purchaser").BoughtGun1();

        // The first bullet appears by 3.1 seconds and passes z 10 a second later. By 6.1 seconds
        // it has been destroyed and exactly one newer bullet exists.
        Host.Wait(3.1f);
        GameObject bullet = Host.Objects.Single(o => o.name == "Bullet(Clone)");
        Host.Wait(1);
        Assert.True(bullet.transform.position.z > 10);
        Host.Wait(2);
        Assert.True(bullet == null);
        Assert.Equal(1, Bullets());

        // While paused, the gun fires nothing more.
        Host.Press(KeyCode.Escape);
        Host.Wait(6);
        Assert.Equal(1, Bullets());
    }

    [Fact]
    public void TheSeaHudRotorsAndTimedObjects()
    {
        PlayLevel();
        Transform player = GameObject.Find("Player").transform;
        // Touching the sea drops the player to y 5, and leaving it puts the player back at y 10.
        Host.Touch("Sea");
        Assert.Equal(5f, player.position.y);
        Host.Leave("Sea");
        Assert.Equal(10f, player.position.y);

        Assert.Equal(-135f, Get<RectTransform>("ScoreText").anchoredPosition.y);
        Assert.Equal(-205f, Get<RectTransform>("TaskText2").anchoredPosition.y);
        Assert.Equal(-165f, Get<RectTransform>("ImageStar").anchoredPosition.y);

        // The helicopter's first child is its rotor, which has turned after one step.
        Transform rotor = ObjectPooler.current.UseObjectWithNoParent("Helicopter", Vector3.zero, Quaternion.identity).transform.GetChild(0);
        Host.Step();
        Assert.True(rotor.rotation.y > 0);

        // The shop cube goes away on its own between 20.5 and 21.5 seconds.
        Host.Wait(20.5f);
        Assert.NotNull(GameObject.Find("ShopCube"));
        Host.Wait(1);
        Assert.Null(GameObject.Find("ShopCube"));
    }

    [Fact]
    public void TheFirstSideEndOnlySwapsTheMarkersAndLaterOnesMoveTheTerrainsInTurn()
    {
        PlayLevel();
        Transform terrain1 = GameObject.Find("Terrain1").transform, terrain2 = GameObject.Find("Terrain2").transform;

        // The first touch leaves both terrains where they are and hides SideEnd1. Each later touch
        // moves one terrain 2000 ahead in turn: first Terrain1 from 0 to 2000, then Terrain2 from
        // 1000 to 3000.
        Assert.True(Host.Touch("SideEnd1"));
        Assert.Equal((0f, 1000f), (terrain1.position.z, terrain2.position.z));
        Assert.Null(GameObject.Find("SideEnd1"));
        Assert.True(Host.Touch("SideEnd2"));
        Assert.Equal((2000f, 1000f), (terrain1.position.z, terrain2.position.z));
        // SideEnd1 can be touched again because touching SideEnd2 brought it back.
        Assert.True(Host.Touch("SideEnd1"));
        Assert.Equal((2000f, 3000f), (terrain1.position.z, terrain2.position.z));
    }
}
