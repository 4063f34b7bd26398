// Does the engine's part for the scripts in src/: builds the scenes and prefabs in code, feeds typed
// input a line at a time, runs frames of the stand-in engine and prints what the scene shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    /// <summary>
    /// Serves as the asset path Setup adds the shader under, as that shader's name, and as the key
    /// the wheel scene passes to factory.Get.
    /// </summary>
    public const string WheelShader = "Hidden/WheelMotion";
    /// <summary>
    /// Made in Setup after the shader asset is added, used when scene 3 builds, and disposed when
    /// Main's input loop ends.
    /// </summary>
    static MaterialFactory factory;

    public static void Main(string[] args)
    {
        // With the invariant culture, float.Parse reads a dot as the decimal point and the F2
        // fields in Show print one, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Setup must come first, since the first LoadScene builds the scene at once from the list
        // Setup fills; with no argument scene 0 is loaded.
        Setup();
        SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        // Also ends after a frame in which a script called Application.Quit.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            // A bare integer sets the frames to run; with several the last one wins, and 0 or less
            // runs none but still prints.
            int frames = 1;
            // Arrow keys are held only for the line that names them, while an axis keeps its value
            // until set again: "up 30" holds up for 30 frames, and the next line releases it
            // unless it says up too.
            Input.SetKey(KeyCode.UpArrow, false);
            Input.SetKey(KeyCode.DownArrow, false);
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // A word with two '=' signs is no axis, no number and no key, so it ends up in
                // Press.
                var axis = word.Split('=');
                if (axis.Length == 2) Input.SetAxis(axis[0], float.Parse(axis[1]));
                else if (int.TryParse(word, out var n)) frames = n;
                else if (word == "space") Input.PressKey("space");
                else if (word == "up" || word == "down") Input.SetKey(word == "up" ? KeyCode.UpArrow : KeyCode.DownArrow, true);
                else if (!Press(word)) Console.Error.WriteLine($"nothing in scene {SceneManager.GetActiveScene().buildIndex} has {word}");
            }
            // Frames run after every word is handled, so a pressed method runs before the first
            // frame, and space is seen only by that first frame because Engine.Frame clears
            // pressed keys at its end.
            for (int i = 0; i < frames; i++) Engine.Frame();
            Console.WriteLine(Show());
        }
        factory.Dispose();
    }

    /// <summary>A button press: calls the script's own public method of that name on the scene's behaviours.</summary>
    static bool Press(string word)
    {
        var pressed = false;
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Type.EmptyTypes limits the match to public instance methods with no parameters;
            // every behaviour that has one is called, disabled ones too.
            var method = b.GetType().GetMethod(word, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            // A missing method gives null and is skipped; the exact-type check also skips
            // inherited methods, so typing CancelInvoke calls nothing.
            if (method?.DeclaringType != b.GetType()) continue;
            method.Invoke(b, null);
            pressed = true;
        }
        return pressed;
    }

    static string Show()
    {
        var shown = $"scene {SceneManager.GetActiveScene().buildIndex} t={Time.time:F2}";
        // Prefab assets are not searched, as Resources.Add took them out of the scene, so the ship
        // part appears only while the scene holds an object of that name.
        var ship = GameObject.Find("Igrac");
        if (ship)
        {
            var hull = ship.GetComponent<DetroyPlayer>();
            var score = ship.GetComponent<HighScorePonasanje>();
            var gun = ship.GetComponent<Pucanje>();
            var line = Object.FindObjectOfType<ClosestEnemy>().GetComponent<LineRenderer>();
            // Counts components in the scene only, so the pick-up prefabs themselves add nothing.
            int powerUps = Count<HealthPowerUp>() + Count<StitoviPowerUp>() + Count<SpeedPowerUp>() + Count<PromjenaOruzija>();
            shown += $" ship={ship.transform.position} health={hull.health}/{hull.maxHealth} shields={hull.stitovi} {score.scoreText.text} {score.timerText.text}" +
                $" enemies={Count<EnemyMovment>()} closest={line.GetPosition(1)} weapon={(gun.Oruzje2 ? "hitscan" : "projectile")} damage={gun.kolicinaDmg}" +
                $" speed={ship.GetComponent<PlayerMomvment>().brzinaBroda} packets={Count<PointsPickUp>()} powerups={powerUps}";
        }
        var over = Object.FindObjectOfType<GameOverScript>();
        if (over) shown += $" {over.Score.text} {over.Timer.text}";
        var wheel = Object.FindObjectOfType<ExampleWheelController>();
        if (wheel)
        {
            var material = wheel.motionVectorRenderer.material;
            shown += $" angularVelocity={wheel.GetComponent<Rigidbody>().angularVelocity} _MotionAmount={material.GetFloat(Shader.PropertyToID("_MotionAmount")):F2} material={material.name}";
        }
        return shown;
    }

    /// <summary>
    /// Counts components, not objects, so two T components on one object count twice.
    /// </summary>
    static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

    /// <summary>Adds the prefabs and shader as assets, and the four scenes in build order.</summary>
    public static void Setup()
    {
        // Each float is the x offset of one gun at z = 3: Enemy gets one on its centre line,
        // PlayerDestroyer two, at x = -2 and 2.
        Resources.Add("Prefabs/Enemy", Enemy("Enemy", 0f));
        Resources.Add("Prefabs/PlayerDestroyer", Enemy("PlayerDestroyer", -2f, 2f));
        var shot = Body("enemymetak", "LaserE", 0.5f);
        shot.AddComponent<EnemyLaserNadji>().brzina = 60f;
        Resources.Add("Prefabs/enemymetak", shot);
        var laser = Body("Laser", "Laser", 0.5f);
        laser.AddComponent<Rigidbody>();
        laser.AddComponent<MetakNestani>();
        Resources.Add("Prefabs/Laser", laser);
        PickUp<PointsPickUp>("PaketPoena");
        PickUp<PromjenaOruzija>("ChangeWeponPowerUp");
        PickUp<HealthPowerUp>("HealthPowerUp");
        PickUp<StitoviPowerUp>("StitoviHeal");
        PickUp<SpeedPowerUp>("SpeedUpPowerUp");
        foreach (var blank in new[] { "PlasmaExplosionEffect", "BigExplosionEffect", "Flare" })
            Resources.Add("Prefabs/" + blank, new GameObject(blank));
        Resources.Add(WheelShader, new Shader { name = WheelShader });
        factory = new MaterialFactory();

        // The order of AddScene calls is the build order, 0 to 3, that the first argument and
        // LoadScene index into; each builder runs again on every load, after the old scene's
        // objects are destroyed.
        SceneManager.AddScene(() => new GameObject("MainManu").AddComponent<MainManu>());
        SceneManager.AddScene(Game);
        SceneManager.AddScene(() =>
        {
            var over = new GameObject("GameOver").AddComponent<GameOverScript>();
            over.Score = Ui<Text>("Score");
            over.Timer = Ui<Text>("Timer");
        });
        SceneManager.AddScene(() =>
        {
            var wheel = new GameObject("Wheel");
            wheel.AddComponent<Rigidbody>();
            var controller = wheel.AddComponent<ExampleWheelController>();
            controller.acceleration = 50f;
            controller.motionVectorRenderer = wheel.AddComponent<MeshRenderer>();
            controller.motionVectorRenderer.material = factory.Get(WheelShader);
        });
    }

    static void Game()
    {
        var ship = Body("Igrac", "Player", 2f);
        var flight = ship.AddComponent<PlayerMomvment>();
        flight.motor1 = Child(ship, "Motor1", new Vector3(-1f, 0f, -2f)).AddComponent<ParticleSystem>();
        flight.motor2 = Child(ship, "Motor2", new Vector3(1f, 0f, -2f)).AddComponent<ParticleSystem>();
        // The nose is the spawn point for Pucanje and also carries the shoot particles, a
        // LineRenderer and Laser.
        var nose = Child(ship, "MetakPojavljanje", new Vector3(0f, 0f, 3f));
        var gun = ship.AddComponent<Pucanje>();
        gun.MetakPojavljanje = nose;
        gun.Laser = Load("Prefabs/Laser");
        gun.SilaNaprijed = 12000f;
        ship.AddComponent<PucanjeEfekat>().playShoot = nose.AddComponent<ParticleSystem>();
        var hull = ship.AddComponent<DetroyPlayer>();
        hull.helthImage = Ui<Image>("Health");
        hull.ShiledImage = Ui<Image>("Shields");
        var score = ship.AddComponent<HighScorePonasanje>();
        score.scoreText = Ui<Text>("Score");
        score.timerText = Ui<Text>("Timer");
        var line = Child(ship, "ClosestEnemyLine", Vector3.zero);
        line.AddComponent<LineRenderer>();
        line.AddComponent<ClosestEnemy>().pocetak = ship.transform;
        nose.AddComponent<LineRenderer>();
        nose.AddComponent<Laser>();
        new GameObject("Main Camera").AddComponent<KameraPozicija>().lokacijaBroda = ship.transform;
        new GameObject("EnemySpawner").AddComponent<EnemySpawner>().enemyPrefab = Load("Prefabs/Enemy");
        new GameObject("EnemySpawner2").AddComponent<EnemySpawner2>().enemyPrefab = Load("Prefabs/PlayerDestroyer");
        new GameObject("PowerUpSpawner").AddComponent<PowerUpSpawner>();
        new GameObject("PoenPacketSpawner").AddComponent<PoenPacketSpwaner>();
    }

    static GameObject Enemy(string name, params float[] guns)
    {
        // Both the root and the Body child are tagged Enemy; the collider and IsDead sit on Body.
        var enemy = new GameObject(name) { tag = "Enemy" };
        var flight = enemy.AddComponent<EnemyMovment>();
        flight.brzina = 15f;
        flight.brzinaSkretanja = 0.8f;
        flight.motor = enemy.AddComponent<ParticleSystem>();
        var body = Child(enemy, "Body", Vector3.zero);
        body.tag = "Enemy";
        body.AddComponent<SphereCollider>().radius = 2f;
        body.AddComponent<IsDead>();
        foreach (var x in guns)
        {
            // Each gun is its own spawn point and particle host; on Instantiate these references,
            // like motor, are remapped to the clone's own objects.
            var gun = Child(enemy, "Gun", new Vector3(x, 0f, 3f)).AddComponent<PlayerPosition>();
            gun.MetakPojavljanje = gun.gameObject;
            gun.pucaj = gun.gameObject.AddComponent<ParticleSystem>();
            gun.fireRate = 2.5f;
            gun.fireDistance = 150f;
        }
        return enemy;
    }

    static void PickUp<T>(string name) where T : MonoBehaviour
    {
        // The asset path is Prefabs/ plus the name, so PickUp<HealthPowerUp>("HealthPowerUp") adds
        // Prefabs/HealthPowerUp.
        var pickUp = Body(name, "Untagged", 2f);
        pickUp.AddComponent<MeshRenderer>();
        pickUp.AddComponent<T>();
        Resources.Add("Prefabs/" + name, pickUp);
    }

    static GameObject Body(string name, string tag, float radius)
    {
        var body = new GameObject(name) { tag = tag };
        body.AddComponent<SphereCollider>().radius = radius;
        return body;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        // The parent is set before localPosition because the parent setter keeps the world
        // position, which would turn an earlier offset into a world one under a moved parent.
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    static T Ui<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Gives null for a path with no asset or an asset that is no GameObject.
    /// </summary>
    static GameObject Load(string path) => (GameObject)Resources.Load(path, typeof(GameObject));
}
