/*
 * Feeds the example's command loop three commands and checks its printed screens: start menu, car
 * selection, then the race dashboard after five seconds.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    [Fact]
    public void CommandLoopReachesTheRaceDashboard()
    {
        Host.Reset();
        StringWriter output = new StringWriter();
        Program.Run(false, new StringReader("onPlayClick\nonPlayClick\nwait 5\n"), output);
        string screen = output.ToString();
        Assert.Contains("level 0, music: startBGM", screen);
        Assert.Contains("level 1, music: selectBGM", screen);
        // Carriage returns are removed so the check holds on either line ending.
        Assert.Contains("> wait 5\nlevel 2", screen.Replace("\r", ""));
        Assert.Contains("mainGamePanel/score_label: 0", screen);
        Assert.Contains("mainGamePanel/life_Fill: 1", screen);
    }
}
