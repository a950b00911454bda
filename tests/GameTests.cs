using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Plays the example's scenes through the scripts and the stand-in's frame loop.
public class GameTests {
    /// <summary>
    /// Returns the first object of that name in creation order, or null once a scene load has
    /// removed it, which is how the tests check that a scene is gone.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static Vector3 At(string name) => Find(name).transform.position;
    static void Read(params string[] lines) => Array.ForEach(lines, Program.Read);

    // Opens the Game scene with no key held, then reads the lines.
    static GameManager Play(params string[] lines) {
        Input.axes.Clear();
        Program.Start();
        Read("click Play");
        Read(lines);
        return UnityEngine.Object.FindObjectOfType<GameManager>();
    }

    static void Lose() {
        Find("Player 1").GetComponent<Player>().Hit();
        Find("Player 2").GetComponent<Player>().Hit();
    }

    [Fact]
    public void PlayOpensTheGameScene() {
        Program.Start();
        Assert.Null(Find("Mothership"));
        Read("click Play");
        Assert.NotNull(Find("Mothership"));
    }

    [Fact]
    public void ExitEndsTheLoop() {
        // Main quits on the first line and stops before reading the second, so the Game scene is
        // never built.
        Console.SetIn(new StringReader("click Exit\nclick Play\n"));
        Program.Main();
        Assert.Null(Find("Mothership"));
    }

    [Fact]
    public void EachPlayerMovesWithItsOwnAxes() {
        // After 50 frames the asserts expect 6 units of movement: Player 1 goes from x 4 to 10,
        // and Player 2 from z 0 to 6 with its x still -4, showing that neither player answers the
        // other's axes.
        Play("Horizontal 1", "Vertical_2 1", "run 1");
        Assert.Equal(10, At("Player 1").x, 3);
        Assert.Equal(-4, At("Player 2").x, 3);
        Assert.Equal(6, At("Player 2").z, 3);
    }

    [Fact]
    public void FireShootsOnlyAtAnAlienAndReloads() {
        Play("Fire1 1", "run 2.9");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Projectile"));
        Read("run 0.2");
        Assert.Single(GameObject.FindGameObjectsWithTag("Projectile"));
        Assert.Equal("0/1", Text("Ammo 1"));
        Read("Fire1 0", "run 1.5");
        Assert.Equal("1/1", Text("Ammo 1"));
    }

    [Fact]
    public void TheProjectileKillsTheAlienThatGoesTwoSecondsLater() {
        GameManager game = Play("run 3.1");
        GameObject alien = Find("Alien(Clone)");
        Read("Fire1 1", "run 3.6");
        Assert.Equal(1, game.GetAliensKilled());
        Assert.False(alien == null);
        Read("run 2");
        Assert.True(alien == null);
    }

    [Fact]
    public void AliensKillThePlayersAndTheLostGamePauses() {
        // The enemy count is compared again after six more seconds to check that nothing spawns
        // once the lost game pauses.
        GameManager game = Play("run 30");
        Assert.Equal(0, game.playersAlive);
        Assert.Equal("You lost!", Text("Title"));
        int aliens = GameObject.FindGameObjectsWithTag("Enemy").Length;
        Read("run 6");
        Assert.Equal(aliens, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void AnAlienSpawnsAtASpawnPointEverySpawnClocker() {
        Play("run 2.9");
        Assert.Null(Find("Alien(Clone)"));
        Read("run 0.2");
        Vector3 alien = At("Alien(Clone)");
        Assert.Contains(Find("Aliens").GetComponent<EnemyHandler>().spawnPoints, p => Vector3.Distance(p.position, alien) < 1);
    }

    [Fact]
    public void OnePlayerCarriesALightItemTwoAHeavyOneAndTheDeadLetGo() {
        Play("Horizontal 1", "Horizontal_2 -1", "run 1");
        Assert.True(At("Light item").x < 12);
        Assert.Equal(-12, At("Heavy item").x);
        Read("Horizontal_2 0", "Horizontal -1", "run 3.4");
        Assert.True(At("Heavy item").x > -12);

        Play("Horizontal_2 -1", "run 1");
        Find("Player 2").GetComponent<Player>().Hit();
        Read("Horizontal -1", "run 2.6");
        Assert.Equal(-12, At("Heavy item").x);
    }

    [Fact]
    public void PlacedItemsRepairTheShipUpToItsNeedsAndWin() {
        Play("run 0.1");
        // Moving both items onto the ship at the origin puts them inside its trigger, so the next
        // frame's Physics sends the enter messages.
        Find("Heavy item").transform.position = Vector3.zero;
        Find("Light item").transform.position = Vector3.zero;
        Read("run 0.1");
        Assert.Equal("3/4", Text("Ship repairs"));
        Find("Mothership").GetComponent<MotherShip>().PlaceItem(2);
        Assert.Equal("4/4", Text("Ship repairs"));
        Assert.Equal("You won!...", Text("Title"));
        Assert.False(Find("Player 1").activeSelf || Find("Player 2").activeSelf || Find("Mothership").activeSelf);
    }

    [Fact]
    public void GameOverTextRatesTheAliensKilled() {
        Play();
        GameOverUI gameOver = Find("Game over").GetComponent<GameOverUI>();
        gameOver.ShowText(false, 1, 4, 4);
        Assert.Equal("You died! You killed only 4 aliens??", Text("Info"));
        Assert.Equal("1/4 Repaired modules", Text("Score"));
        gameOver.ShowText(true, 4, 4, 5);
        Assert.Equal("You repaired your ship! Solid 5 aliens killed...", Text("Info"));
        gameOver.ShowText(true, 4, 4, 20);
        Assert.Equal("You repaired your ship! Very nice! 20 aliens killed.", Text("Info"));
    }

    [Fact]
    public void TheTimerCountsWholeSeconds() {
        Play("run 2.5");
        Assert.Equal("3", Text("Timer"));
    }

    [Fact]
    public void PlayAgainAndMainMenuLoadTheirScenes() {
        Play();
        // Hit is called directly on both players to end the game without waiting for aliens.
        Lose();
        Read("click PlayAgain");
        Assert.False(Find("Game over").activeSelf);
        Assert.Equal(2, UnityEngine.Object.FindObjectOfType<GameManager>().playersAlive);
        Lose();
        Read("click LoadMainMenu");
        Assert.NotNull(Find("Main menu"));
        Assert.Null(Find("Mothership"));
    }
}
