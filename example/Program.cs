// The host's part, in place of Unity's editor and player: it places the two scenes in code, with the objects and
// fields that the scripts look up or are handed, plays frames, and reads keyboard axes and button clicks from
// standard input, one line at a time.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    /// <summary>
    /// Only these axis names are taken as input lines, and a value set here stays in Input.axes
    /// until another line changes it, so "Horizontal 1" keeps the key held through later runs.
    /// </summary>
    static readonly string[] axes = { "Horizontal", "Vertical", "Fire1", "Horizontal_2", "Vertical_2", "Fire2" };

    public static void Main() {
        Start();
        string line;
        // hasQuit is checked before each read, so once a clicked button calls Application.Quit the
        // remaining lines are never read; end of input also stops the loop.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
            Read(line);
        }
    }

    public static void Start() {
        // Scenes are registered as builders that LoadScene runs after clearing every object, so
        // the menu scene is a single object holding MainMenuUI.
        SceneManager.scenes["MainMenu"] = () => Make("Main menu").AddComponent<MainMenuUI>();
        SceneManager.scenes["Game"] = Game;
        SceneManager.LoadScene("MainMenu");
    }

    public static void Read(string line) {
        // Splitting drops empty entries, so a blank line gives no words and is ignored silently,
        // while any line that matches no command is echoed back as unreadable.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value = 0;
        if (words.Length == 1 && words[0] == "show") {
            Show();
        }
        else if (words.Length == 2 && words[0] == "click") {
            Click(words[1]);
        }
        else if (words.Length == 2 && words[0] == "run" && float.TryParse(words[1], out value)) {
            Engine.Run(value);
        }
        else if (words.Length == 2 && axes.Contains(words[0]) && float.TryParse(words[1], out value)) {
            Input.axes[words[0]] = value;
        }
        else if (words.Length > 0) {
            Console.WriteLine("Cannot read: " + line);
        }
    }

    static void Click(string method) {
        // Live behaviours are walked in object creation order, and only the first whose own class
        // declares a public parameterless instance method of that name is invoked; DeclaredOnly
        // excludes inherited methods, and behaviours on inactive objects are skipped.
        foreach (MonoBehaviour behaviour in Engine.Live<MonoBehaviour>()) {
            MethodInfo button = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (button != null) {
                button.Invoke(behaviour, null);
                return;
            }
        }
        Console.WriteLine("No button " + method);
    }

    static void Show() {
        // Active objects are printed with their world positions, then every live Text, so labels
        // under an inactive parent such as the game-over panel do not print.
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
            Console.WriteLine(o.name + " " + o.transform.position);
        }
        foreach (Text text in Engine.Live<Text>()) {
            Console.WriteLine(text.name + ": " + text.text);
        }
    }

    /// <summary>
    /// Positions are world coordinates, and assigning a parent does not move the child, so a child
    /// is given its parent's x and z to sit on it, as the shooting points are.
    /// </summary>
    static GameObject Make(string name, float x = 0, float z = 0, GameObject parent = null, string tag = "Untagged") {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, 0, z);
        o.transform.parent = parent?.transform;
        return o;
    }

    static Text Label(string name, GameObject parent) => Make(name, 0, 0, parent).AddComponent<Text>();

    static void Game() {
        GameObject ui = Make("Game UI");
        Text timer = Label("Timer", ui);
        timer.gameObject.AddComponent<Timer>().text = timer;

        GameObject ship = Make("Mothership");
        MotherShip motherShip = ship.AddComponent<MotherShip>();
        for (int i = 1; i <= 5; i++) {
            motherShip.phases.Add(Make("Phase " + i, 0, 0, ship));
            motherShip.phases[i - 1].SetActive(i == 1);
        }
        Collider shipTrigger = ship.AddComponent<Collider>();
        shipTrigger.isTrigger = true;
        shipTrigger.radius = 3;
        motherShip.text = Label("Ship repairs", ui);

        // The projectile and the alien are inactive templates: Live and FindGameObjectsWithTag
        // skip inactive objects, so they neither run nor count, and Instantiate activates each
        // copy.
        GameObject projectile = Make("Projectile", tag: "Projectile");
        projectile.SetActive(false);
        Projectile shot = projectile.AddComponent<Projectile>();
        // The agent speed is copied here from the field's initial value; a later change to
        // projectileSpeed does not reach the agent.
        projectile.AddComponent<NavMeshAgent>().speed = shot.projectileSpeed;
        projectile.AddComponent<TargetFinder>().targetTag = "Enemy";
        projectile.AddComponent<Collider>().radius = 0.25f;
        shot.ps = projectile.AddComponent<ParticleSystem>();
        shot.graphics = Make("Graphics", 0, 0, projectile);
        shot.audioSource = projectile.AddComponent<AudioSource>();
        // AudioSource prints the clip through Object.ToString, which returns its name, so playing
        // this source writes "Sound: Explosion".
        shot.audioSource.clip = new AudioClip { name = "Explosion" };

        GameObject holder = Make("Projectiles");
        GameObject p1 = MakePlayer("Player 1", 4, Player.Player_number.one, ui, projectile, holder);
        GameObject p2 = MakePlayer("Player 2", -4, Player.Player_number.two, ui, projectile, holder);

        GameObject alien = Make("Alien", tag: "Enemy");
        alien.SetActive(false);
        Enemy enemy = alien.AddComponent<Enemy>();
        enemy.dieSounds.Add(new AudioClip { name = "Alien dies" });
        alien.AddComponent<NavMeshAgent>();
        alien.AddComponent<TargetFinder>().targetTag = "Player";
        alien.AddComponent<CapsuleCollider>();
        enemy.audioSource = alien.AddComponent<AudioSource>();
        enemy.graphics = Make("Graphics", 0, 0, alien);

        GameObject aliens = Make("Aliens");
        EnemyHandler handler = aliens.AddComponent<EnemyHandler>();
        // Four spawn points at the corners (30, 30), (-30, 30), (30, -30) and (-30, -30), all
        // children of Aliens.
        foreach (int z in new[] { 30, -30 }) {
            foreach (int x in new[] { 30, -30 }) {
                handler.spawnPoints.Add(Make("Spawn point", x, z, aliens).transform);
            }
        }
        handler.spawnables.Add(alien);

        MakeItem("Light item", 12, 0, Item.ItemType.Light);
        MakeItem("Light item 2", 0, 12, Item.ItemType.Light);
        MakeItem("Heavy item", -12, 0, Item.ItemType.Heavy);

        GameObject gameOver = Make("Game over");
        GameOverUI gameOverUI = gameOver.AddComponent<GameOverUI>();
        gameOverUI.title = Label("Title", gameOver);
        gameOverUI.info = Label("Info", gameOver);
        gameOverUI.score = Label("Score", gameOver);
        // The three labels are children of the panel, so deactivating it after they are made hides
        // them from Live and Show through activeInHierarchy.
        gameOver.SetActive(false);
        GameObject end = Make("End");
        end.AddComponent<Animator>();
        end.SetActive(false);

        // The manager's fields are filled here, before any frame runs, so its Start already sees
        // them.
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.motherShip = ship;
        manager.GOUI = gameOver;
        manager.GameUI = ui;
        manager.end = end;
        manager.p1 = p1;
        manager.p2 = p2;
    }

    static GameObject MakePlayer(string name, float x, Player.Player_number number, GameObject ui, GameObject projectile, GameObject holder) {
        // Player 1 stands at x 4 and Player 2 at x -4; the Player tag is what the alien's
        // TargetFinder is set to look for.
        GameObject body = Make(name, x, 0, null, "Player");
        Player player = body.AddComponent<Player>();
        player.playerNumber = number;
        body.AddComponent<CharacterController>();
        body.AddComponent<TargetFinder>().targetTag = "Enemy";
        player.animator = body.AddComponent<Animator>();
        player.audioSource = body.AddComponent<AudioSource>();
        player.fireSound = new AudioClip { name = "Fire" };
        player.dieSound = new AudioClip { name = "Player dies" };
        player.shootingPoint = Make("Shooting point", x, 1, body).transform;
        player.projectile = projectile;
        player.projectileHolder = holder.transform;
        // name[^1] is the last character of the name, giving the labels "Ammo 1" and "Ammo 2".
        player.text = Label("Ammo " + name[^1], ui);
        return body;
    }

    static void MakeItem(string name, float x, float z, Item.ItemType type) {
        // Each item has the Item tag and a trigger of radius 2, so with the ship's radius of 3 an
        // item overlaps the ship once its centre is within 5 units of the origin.
        GameObject item = Make(name, x, z, null, "Item");
        item.AddComponent<Item>().type = type;
        item.AddComponent<NavMeshAgent>();
        Collider trigger = item.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = 2;
    }
}
