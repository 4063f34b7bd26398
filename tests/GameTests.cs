/*
 * Drives the game's scenes frame by frame and checks flight, camera, weapons, enemies, spawners,
 * pickups, scoring, difficulty and the wheel example by reading public fields and engine state.
 * Nearly every test begins with Load, which rebuilds the whole engine and returns the object named
 * Igrac. Frames and Until then advance time, while Input.SetAxis, SetKey and PressKey act as the
 * player. Prefab and Spawn read and copy assets under Prefabs/, and Still freezes an enemy so only
 * its guns or place matter. Prefab values outlive scene loads, so some tests check that game over
 * puts them back.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is global, so every test lives in this one class and they run one at a time.
public class GameTests
{
    /// <summary>Loads a scene that example/ builds; in the game the spawners stay off unless kept.</summary>
    static GameObject Load(int scene, params Type[] keep)
    {
        // Reset must come first so objects, time and input left by the previous test are gone
        // before Example.Setup registers the assets again; the fixed seed makes random draws
        // repeat on every run.
        Engine.Reset();
        Example.Setup();
        UnityEngine.Random.InitState(3);
        SceneManager.LoadScene(scene);
        // Spawners are picked by object name, not type, and switched before the first
        // Engine.Frame, so one left out of keep never acts in this scene.
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.gameObject.name.Contains("Spawner")))
            b.enabled = keep.Contains(b.GetType());
        // Tests start after this frame, so what the scene does on its first frame is already done,
        // as SpawnersBringEnemiesOnTime shows by finding one Enemy right after Load.
        Engine.Frame();
        return GameObject.Find("Igrac");
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>
    /// Runs whole frames until Time.time reaches the target, so it can pass it by up to one frame;
    /// tests therefore bracket an event, as 11.9 and 12.1 around the 12 s enemy.
    /// </summary>
    static void Until(float time)
    {
        while (Time.time < time) Engine.Frame();
    }

    static GameObject Prefab(string name) => (GameObject)Resources.Load("Prefabs/" + name, typeof(GameObject));

    static GameObject Spawn(string name, Vector3 position) => Object.Instantiate(Prefab(name), position, Quaternion.identity);

    /// <summary>
    /// With EnemyMovment off the enemy stays where it was spawned, so distances and lines of fire
    /// stay fixed while its other scripts still run.
    /// </summary>
    static GameObject Still(GameObject enemy)
    {
        enemy.GetComponent<EnemyMovment>().enabled = false;
        return enemy;
    }

    static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

    static int PowerUps() => Count<HealthPowerUp>() + Count<StitoviPowerUp>() + Count<SpeedPowerUp>() + Count<PromjenaOruzija>();

    /// <summary>
    /// A box test on each axis, not a distance: (99, 99, 99) passes for range 100 though it lies
    /// about 171 units away.
    /// </summary>
    static bool Within(Vector3 v, float range) => Mathf.Abs(v.x) <= range && Mathf.Abs(v.y) <= range && Mathf.Abs(v.z) <= range;

    [Fact]
    public void MainMenuPlaysAndQuits()
    {
        Load(0);
        Object.FindObjectOfType<MainManu>().PlayGame();
        Frames(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // PlayGame has left scene 0, so the menu is loaded again to reach Quit.
        Load(0);
        Object.FindObjectOfType<MainManu>().Quit();
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void ShipFliesForwardOnlyAndTurns()
    {
        var ship = Load(1).transform;
        var flight = ship.GetComponent<PlayerMomvment>();
        Input.SetAxis("Vertical", 1f);
        Frames(60);
        // ForceMode-free check of speed: 4500 frames read as 1:15.00 in
        // ScoreTimerAndDifficultySteps, so a frame is 1/60 s and 60 frames at full thrust should
        // carry the ship about brzinaBroda units along z.
        Assert.InRange(Vector3.Distance(ship.position, new Vector3(0f, 0f, flight.brzinaBroda)), 0f, 2f);
        Assert.True(flight.motor1.isPlaying && flight.motor2.isPlaying);
        var at = ship.position;
        Input.SetAxis("Vertical", -1f);
        Input.SetAxis("Horizontal", 1f);
        Frames(90);
        // Negative Vertical gives no reverse thrust, so the ship holds its place while it turns;
        // 90 frames are 1.5 s, and at the 60 of brzinaSkretanja shown later that is 90°, from +z
        // to +x.
        Assert.Equal(at, ship.position);
        Assert.InRange(Vector3.Angle(ship.forward, Vector3.right), 0f, 1f);
        Input.SetAxis("Horizontal", 0f);
        Input.SetAxis("Pitch", 1f);
        Frames(90);
        // The same 90 frames of positive Pitch bring the nose from +x down to -y.
        Assert.InRange(Vector3.Angle(ship.forward, -Vector3.up), 0f, 1f);
    }

    [Fact]
    public void CameraFollowsBehindAndAbove()
    {
        var ship = Load(1).transform;
        var camera = GameObject.Find("Main Camera").transform;
        Input.SetAxis("Vertical", 1f);
        Input.SetAxis("Horizontal", 0.5f);
        Input.SetAxis("Pitch", 0.3f);
        Frames(60);
        foreach (var axis in new[] { "Vertical", "Horizontal", "Pitch" }) Input.SetAxis(axis, 0f);
        Frames(30);
        // The camera should sit at the offset (0, 2, -10) taken in the ship's own axes, that is 10
        // behind and 2 above, and look at the ship.
        Assert.InRange(Vector3.Distance(camera.position, ship.position + ship.rotation * new Vector3(0f, 2f, -10f)), 0f, 0.1f);
        Assert.InRange(Vector3.Angle(camera.forward, ship.position - camera.position), 0f, 1f);
    }

    [Fact]
    public void HitscanDamagesOnlyWithinRange()
    {
        Load(1);
        var far = Spawn("Enemy", new Vector3(0f, 0f, 400f)).GetComponentInChildren<IsDead>();
        Frames(1);
        Input.PressKey("space");
        Frames(1);
        // The enemy at 400 is out of the hitscan's reach, so its health stays 15 and no flare
        // appears; the one at 50 loses 5.
        Assert.Equal(15f, far.health);
        Assert.Null(GameObject.Find("Flare(Clone)"));
        var near = Spawn("Enemy", new Vector3(0f, 0f, 50f)).GetComponentInChildren<IsDead>();
        Frames(1);
        Input.PressKey("space");
        Frames(1);
        Assert.Equal(10f, near.health);
        Assert.NotNull(GameObject.Find("Flare(Clone)"));
    }

    [Fact]
    public void ProjectileHitsEnemyAndIsRemoved()
    {
        var ship = Load(1);
        // Setting Oruzje2 to false selects the projectile weapon instead of the hitscan.
        ship.GetComponent<Pucanje>().Oruzje2 = false;
        var enemy = Spawn("Enemy", new Vector3(0f, 0f, 60f)).GetComponentInChildren<IsDead>();
        Frames(1);
        Input.PressKey("space");
        Frames(1);
        Assert.True(Object.FindObjectOfType<MetakNestani>().GetComponent<Rigidbody>().velocity.z > 100f);
        Frames(30);
        // The projectile deals the same 5 as the hitscan, 15 down to 10, and is removed on impact.
        Assert.Equal(10f, enemy.health);
        Assert.Null(Object.FindObjectOfType<MetakNestani>());
    }

    [Fact]
    public void EnemyDiesOnceWithExplosionAndPoints()
    {
        var score = Load(1).GetComponent<HighScorePonasanje>();
        var enemy = Spawn("Enemy", new Vector3(0f, 0f, 50f));
        Frames(1);
        // Three shots of 5 take 15 health to 0; the Unity == null test is true once the enemy is
        // destroyed, and the kill pays exactly 100, so it counts once.
        for (int i = 0; i < 3; i++)
        {
            Input.PressKey("space");
            Frames(1);
        }
        Frames(10);
        Assert.True(enemy == null);
        Assert.NotNull(GameObject.Find("BigExplosionEffect(Clone)"));
        Assert.Equal(100f, score.score);
    }

    [Fact]
    public void EnemyClosesInUnlessARayHits()
    {
        var ship = Load(1).transform;
        var chaser = Spawn("Enemy", new Vector3(60f, 0f, -100f)).transform;
        float distance = Vector3.Distance(chaser.position, ship.position);
        float angle = Vector3.Angle(chaser.forward, ship.position - chaser.position);
        Frames(60);
        Assert.True(Vector3.Distance(chaser.position, ship.position) < distance - 10f);
        Assert.True(Vector3.Angle(chaser.forward, ship.position - chaser.position) < angle - 10f);

        // The HealthPowerUp lies 10 units toward the ship and 4.5 to the side, in the blocked
        // enemy's ray, so after 30 frames it still faces more than 5° away from the ship.
        var blocked = Spawn("Enemy", new Vector3(0f, 0f, -300f)).transform;
        Spawn("HealthPowerUp", new Vector3(-4.5f, 0f, -290f));
        Frames(30);
        Assert.True(Vector3.Angle(blocked.forward, ship.position - blocked.position) > 5f);
    }

    [Fact]
    public void EnemyGunFiresHomingShotsAtTheShipAhead()
    {
        var hull = Load(1).GetComponent<DetroyPlayer>();
        // All enemies spawn facing +z, so the one at z 40 has the ship behind it and the one at
        // -200 is beyond reach; neither fires in 60 frames.
        Still(Spawn("Enemy", new Vector3(0f, 0f, 40f)));
        Still(Spawn("Enemy", new Vector3(0f, 0f, -200f)));
        Frames(60);
        Assert.Equal(0, Count<EnemyLaserNadji>());

        // Only this enemy, 40 behind and 3 to the side, has the ship ahead; its first shot is gone
        // by 2.4 s with shields 100 down to 90, and a second brings 80 by 4.5 s.
        Still(Spawn("Enemy", new Vector3(3f, 0f, -40f)));
        Frames(1);
        Assert.Equal(1, Count<EnemyLaserNadji>());
        Until(2.4f);
        Assert.Equal(0, Count<EnemyLaserNadji>());
        Assert.Equal(90f, hull.stitovi);
        Until(4.5f);
        Assert.Equal(80f, hull.stitovi);
    }

    [Fact]
    public void SpawnersBringEnemiesOnTime()
    {
        Load(1, typeof(EnemySpawner), typeof(EnemySpawner2));
        int Named(string name) => Object.FindObjectsOfType<EnemyMovment>().Count(e => e.gameObject.name == name + "(Clone)");
        Assert.Equal(1, Named("Enemy"));
        Assert.True(Within(Object.FindObjectOfType<EnemyMovment>().transform.position, 100f));
        // The second Enemy arrives between 11.9 and 12.1 s, the first PlayerDestroyer between 29.9
        // and 30.05 s.
        Until(11.9f);
        Assert.Equal(1, Named("Enemy"));
        Until(12.1f);
        Assert.Equal(2, Named("Enemy"));
        Until(29.9f);
        Assert.Equal(0, Named("PlayerDestroyer"));
        Until(30.05f);
        Assert.Equal(1, Named("PlayerDestroyer"));
        Assert.True(Within(Object.FindObjectsOfType<EnemyMovment>().Last().transform.position, 251f));
    }

    [Fact]
    public void HitsTakeShieldsThenHealth()
    {
        var ship = Load(1);
        var hull = ship.GetComponent<DetroyPlayer>();
        // A hit of 10 with 5 shields left takes shields to -5 and leaves health whole; the next
        // hit finds no shields, sets them to 0 and takes health 100 down to 90, so the bars read
        // 90/100 = 0.9 and 0.
        hull.stitovi = 5f;
        Spawn("enemymetak", ship.transform.position);
        Frames(1);
        Assert.Equal((-5f, 100f), (hull.stitovi, hull.health));
        Spawn("enemymetak", ship.transform.position);
        Frames(1);
        Assert.Equal((0f, 90f), (hull.stitovi, hull.health));
        Assert.Equal((0.9f, 0f), (hull.helthImage.fillAmount, hull.ShiledImage.fillAmount));
    }

    [Fact]
    public void GameOverShowsResultsAndReturnsToMenu()
    {
        var ship = Load(1);
        var score = ship.GetComponent<HighScorePonasanje>();
        score.score = 1000f;
        Frames(1);
        // One frame at score 1000 has already raised the shared Enemy prefab from 15 to 16, so
        // game over must put 15 and 0.8 back, with guns at 2.5 and 150.
        Assert.Equal(16f, Prefab("Enemy").GetComponent<EnemyMovment>().brzina);
        string time = score.timerText.text;
        ship.GetComponent<DetroyPlayer>().health = 0f;
        // Health 0 needs two frames to reach the game over scene, index 2.
        Frames(2);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        var over = Object.FindObjectOfType<GameOverScript>();
        Assert.Equal(("SCORE: 1000", "TIME: " + time), (over.Score.text, over.Timer.text));
        foreach (var enemy in new[] { Prefab("Enemy"), Prefab("PlayerDestroyer") })
        {
            Assert.Equal((15f, 0.8f), (enemy.GetComponent<EnemyMovment>().brzina, enemy.GetComponent<EnemyMovment>().brzinaSkretanja));
            Assert.All(enemy.GetComponentsInChildren<PlayerPosition>(), gun => Assert.Equal((2.5f, 150f), (gun.fireRate, gun.fireDistance)));
        }
        over.goMainManu();
        Frames(1);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ScoreTimerAndDifficultySteps()
    {
        var ship = Load(1);
        var score = ship.GetComponent<HighScorePonasanje>();
        var enemy = Prefab("Enemy").GetComponent<EnemyMovment>();
        var guns = Prefab("Enemy").GetComponentsInChildren<PlayerPosition>().Concat(Prefab("PlayerDestroyer").GetComponentsInChildren<PlayerPosition>()).ToArray();
        Frames(4500);
        Assert.Equal("1:15.00", score.timerText.text);
        score.score = 2500f;
        Frames(1);
        Assert.Equal("Score:2500", score.scoreText.text);
        // Difficulty rises one step a frame while score reaches granicaTeskoce: at 2500 the first
        // frame passes 1000 and sets 2000, speed 16 and turn 0.825, then 2000 gives 3000 and speed
        // 17, and 2500 < 3000 stops it.
        Assert.Equal((2000f, 16f, 0.825f), (score.granicaTeskoce, enemy.brzina, enemy.brzinaSkretanja));
        Frames(2);
        Assert.Equal((3000f, 17f), (score.granicaTeskoce, Prefab("PlayerDestroyer").GetComponent<EnemyMovment>().brzina));
        Assert.Equal(10.5f, ship.GetComponent<DetroyPlayer>().takeDamg);
        // Two steps take every gun from 2.5 and 150 to 2 and 190 and damage to the ship to 10.5.
        Assert.All(guns, gun => Assert.Equal((2f, 190f), (gun.fireRate, gun.fireDistance)));
        guns[0].fireRate = 1f;
        score.score = 3000f;
        // A step at 3000 leaves a fire rate already set to 1 as it is.
        Frames(1);
        Assert.Equal(1f, guns[0].fireRate);
    }

    [Fact]
    public void PacketPaysOnceAndComesBack()
    {
        var ship = Load(1, typeof(PoenPacketSpwaner));
        var packet = Object.FindObjectOfType<PointsPickUp>();
        ship.transform.position = packet.transform.position;
        Frames(1);
        Until(Time.time + 2f);
        // The packet pays 100 once in the 2 s the ship sits on it; 0.2 s later the touched packet
        // is gone yet one packet is still there, so a new one has come.
        Assert.Equal((100f, 1), (ship.GetComponent<HighScorePonasanje>().score, Count<PointsPickUp>()));
        Until(Time.time + 0.2f);
        Assert.True(packet == null);
        Assert.Equal((100f, 1), (ship.GetComponent<HighScorePonasanje>().score, Count<PointsPickUp>()));
    }

    [Fact]
    public void PowerUpsAppearNearTheShip()
    {
        Load(1, typeof(PowerUpSpawner));
        Assert.Equal(1, PowerUps());
        Until(3.1f);
        // One power-up exists at load and a second by 3.1 s, each within 50 on every axis of the
        // ship at the origin.
        Assert.Equal(2, PowerUps());
        Assert.All(Object.FindObjectsOfType<SphereCollider>().Where(c => c.gameObject.name.EndsWith("(Clone)")), c => Assert.True(Within(c.transform.position, 50f)));
    }

    [Fact]
    public void HealthPowerUpHealsOrRaisesMax()
    {
        var ship = Load(1);
        var hull = ship.GetComponent<DetroyPlayer>();
        hull.health = 50f;
        Spawn("HealthPowerUp", ship.transform.position);
        Frames(1);
        // At 50 health the pickup heals 15 to 65; at 90 it would pass the 100 cap, so health stays
        // 90 and the cap rises by 15 to 115.
        Assert.Equal((65f, 100f), (hull.health, hull.maxHealth));
        hull.health = 90f;
        Spawn("HealthPowerUp", ship.transform.position);
        Frames(1);
        Assert.Equal((90f, 115f), (hull.health, hull.maxHealth));
    }

    [Fact]
    public void ShieldPowerUpSkipsExactlyFull()
    {
        var ship = Load(1);
        var hull = ship.GetComponent<DetroyPlayer>();
        Spawn("StitoviHeal", ship.transform.position);
        Frames(1);
        Assert.Equal(100f, hull.stitovi);
        hull.stitovi = 50f;
        Spawn("StitoviHeal", ship.transform.position);
        Frames(1);
        // Shields at exactly 100 stay 100, 50 rise by 10 to 60, and 95 are held at 100 instead of
        // 105.
        Assert.Equal(60f, hull.stitovi);
        hull.stitovi = 95f;
        Spawn("StitoviHeal", ship.transform.position);
        Frames(1);
        Assert.Equal(100f, hull.stitovi);
    }

    [Fact]
    public void SpeedPowerUpLastsTenSeconds()
    {
        var ship = Load(1);
        var flight = ship.GetComponent<PlayerMomvment>();
        Spawn("SpeedUpPowerUp", ship.transform.position);
        Frames(1);
        // The boost takes speed from 100 to 150 and turning from 60 to 90, and both return after
        // 10 s.
        Assert.Equal((150f, 90f), (flight.brzinaBroda, flight.brzinaSkretanja));
        Until(Time.time + 10.1f);
        Assert.Equal((100f, 60f), (flight.brzinaBroda, flight.brzinaSkretanja));
        // Collected 25 s after it spawns, past the point where its 30 s self-destroy would cut the boost short.
        var late = Spawn("SpeedUpPowerUp", new Vector3(0f, 500f, 0f));
        Until(Time.time + 25f);
        late.transform.position = ship.transform.position;
        Until(Time.time + 10.1f);
        Assert.Equal((100f, 60f), (flight.brzinaBroda, flight.brzinaSkretanja));
    }

    [Fact]
    public void WeaponPowerUpSwitchesModeAndAddsDamage()
    {
        var ship = Load(1);
        var gun = ship.GetComponent<Pucanje>();
        Spawn("ChangeWeponPowerUp", ship.transform.position);
        Frames(1);
        // The weapon pickup sets damage to 6 and turns Oruzje2 off.
        Assert.Equal((6f, false), (gun.kolicinaDmg, gun.Oruzje2));
    }

    [Fact]
    public void ClosestEnemyLineFollowsTheNearest()
    {
        var ship = Load(1);
        var line = Object.FindObjectOfType<ClosestEnemy>().GetComponent<LineRenderer>();
        ship.transform.position = new Vector3(5f, 0f, 0f);
        Frames(1);
        Assert.Equal(ship.transform.position, line.GetPosition(1));
        var near = Still(Spawn("Enemy", new Vector3(0f, 30f, 0f)));
        var far = Still(Spawn("Enemy", new Vector3(0f, 0f, 80f)));
        Frames(2);
        // From the ship at (5, 0, 0) the enemy at (0, 30, 0) is about 30.4 away and the one at (0,
        // 0, 80) about 80.2, so the line ends at the first; moving the second to (0, 0, 10), about
        // 11.2 away, makes it the nearest.
        Assert.Equal((ship.transform.position, near.transform.position), (line.GetPosition(0), line.GetPosition(1)));
        far.transform.position = new Vector3(0f, 0f, 10f);
        Frames(1);
        Assert.Equal(far.transform.position, line.GetPosition(1));
    }

    [Fact]
    public void LaserLineDrawsOnceDownTimeHasPassed()
    {
        Load(1).transform.position = new Vector3(0f, 20f, 0f);
        var laser = Object.FindObjectOfType<Laser>();
        var line = laser.GetComponent<LineRenderer>();
        // The line stays off until some time between 0.4 and 0.6 s, then runs from maxDistanca
        // ahead of the laser back to the laser itself.
        Until(0.4f);
        Assert.False(line.enabled);
        Until(0.6f);
        Assert.True(line.enabled);
        Assert.Equal((laser.transform.position + laser.transform.forward * laser.maxDistanca, laser.transform.position), (line.GetPosition(0), line.GetPosition(1)));
    }

    [Fact]
    public void WheelSpinsAndMotionAmountClamps()
    {
        Load(3);
        var wheel = Object.FindObjectOfType<ExampleWheelController>();
        var material = wheel.motionVectorRenderer.material;
        Input.SetKey(KeyCode.UpArrow, true);
        Frames(15);
        // After 15 frames, a quarter second, the motion amount is 0.125 to three decimals; by 60
        // frames it is held at 0.25.
        Assert.Equal(0.125f, material.GetFloat(Shader.PropertyToID("_MotionAmount")), 3);
        Frames(45);
        // Rigidbody clamps spin to maxAngularVelocity, 7 by default, so passing -25 shows the
        // wheel has raised that limit.
        Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.x < -25f);
        Assert.Equal(0.25f, material.GetFloat(Shader.PropertyToID("_MotionAmount")));
    }

    [Fact]
    public void MaterialFactoryCachesNamesAndDisposes()
    {
        Engine.Reset();
        Example.Setup();
        var factory = new MaterialFactory();
        var material = factory.Get(Example.WheelShader);
        // The factory returns one cached material per shader name and throws ArgumentException for
        // a shader it cannot find.
        Assert.Same(material, factory.Get(Example.WheelShader));
        Assert.Equal("PostFX - WheelMotion", material.name);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        // The material counts as null only after a frame has passed since Dispose.
        Engine.Frame();
        Assert.True(material == null);
    }
}
