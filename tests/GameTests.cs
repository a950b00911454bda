using UnityEngine;
using Xunit;

// Plays the example's scenes through the scripts and the stand-in's frame loop.
public class GameTests {
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    [Fact]
    public void PlayOpensTheGameScene() {
        Program.Start();
        Assert.Null(Find("Mothership"));
        Program.Read("click Play");
        Assert.NotNull(Find("Mothership"));
    }
}
