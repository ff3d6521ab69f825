/*
 * Checks iTween moves on a bare panel that starts at (480, 7, 0): where a tween stands partway and
 * at the end, that a finished tween removes its component, and how loop, ping-pong and delay
 * change the timing.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class TweenTests
{
    private readonly GameObject panel;

    public TweenTests()
    {
        Host.Reset();
        panel = new GameObject("panel");
        panel.transform.localPosition = new Vector3(480, 7, 0);
    }

    [Fact]
    public void MoveToReachesItsXAfterItsTimeAndLeavesNoTween()
    {
        iTween.moveTo(panel, new Hashtable { { "x", 0 }, { "time", 0.5f } });
        Host.Wait(0.25f);
        // Half of the 0.5 seconds; a straight line would give 240, and the range leaves room for a
        // curved path.
        Assert.InRange(panel.transform.localPosition.x, 200, 280);
        Host.Wait(0.3f);
        Assert.Equal(new Vector3(0, 7, 0), panel.transform.localPosition);
        Assert.Empty(panel.GetComponents<iTween>());
    }

    [Fact]
    public void ASecondMoveToReplacesTheFirst()
    {
        iTween.moveTo(panel, new Hashtable { { "x", 0 }, { "time", 0.5f } });
        // The second call leaves a single tween on the panel, and its target of 960 wins.
        iTween.moveTo(panel, new Hashtable { { "x", 960 }, { "time", 0.5f } });
        Assert.Single(panel.GetComponents<iTween>());
        Host.Wait(0.6f);
        Assert.Equal(960, panel.transform.localPosition.x);
    }

    [Fact]
    public void ScaleMethodsEndWhereTheyShould()
    {
        Vector3 Scale(System.Action<GameObject, Hashtable> tween, Vector3 start, Vector3 amount)
        {
            panel.transform.localScale = start;
            tween(panel, new Hashtable { { "scale", amount }, { "time", 0.2f } });
            Host.Wait(0.3f);
            Assert.Empty(panel.GetComponents<iTween>());
            return panel.transform.localScale;
        }
        // scaleTo ends at the given scale, scaleFrom starts there and ends at the old (2, 2, 1),
        // scaleBy multiplies per axis (2 × 1.5 = 3), and scaleAdd adds (2 + 0.5 = 2.5).
        Assert.Equal(new Vector3(3, 1, 1), Scale(iTween.scaleTo, new Vector3(2, 2, 1), new Vector3(3, 1, 1)));
        Assert.Equal(new Vector3(2, 2, 1), Scale(iTween.scaleFrom, new Vector3(2, 2, 1), new Vector3(5, 5, 5)));
        Assert.Equal(new Vector3(3, 2, 1), Scale(iTween.scaleBy, new Vector3(2, 2, 1), new Vector3(1.5f, 1, 1)));
        Assert.Equal(new Vector3(2.5f, 2, 1), Scale(iTween.scaleAdd, new Vector3(2, 2, 1), new Vector3(0.5f, 0, 0)));
    }

    [Fact]
    public void LoopStartsOverPingPongComesBackAndDelayHoldsTheStart()
    {
        iTween.scaleTo(panel, new Hashtable { { "x", 2 }, { "time", 0.5f }, { "loopType", "loop" } });
        // 0.05 seconds into the second run, a loop has started over near 1 instead of stopping at
        // 2, and it keeps its component.
        Host.Wait(0.55f);
        Assert.InRange(panel.transform.localScale.x, 1, 1.2f);
        Assert.Single(panel.GetComponents<iTween>());
        // A looping tween never finishes, so it is removed before the next case.
        Object.Destroy(panel.GetComponent<iTween>());
        panel.transform.localScale = new Vector3(1, 1, 1);
        iTween.scaleTo(panel, new Hashtable { { "x", 2 }, { "time", 0.5f }, { "loopType", "pingPong" } });
        // 0.4 seconds into the way back from 2, about 1.2 on a straight line.
        Host.Wait(0.9f);
        Assert.InRange(panel.transform.localScale.x, 1.1f, 1.3f);
        Object.Destroy(panel.GetComponent<iTween>());
        panel.transform.localScale = new Vector3(1, 1, 1);
        iTween.scaleTo(panel, new Hashtable { { "x", 2 }, { "time", 0.5f }, { "delay", 0.5f } });
        Host.Wait(0.45f);
        // At 0.45 seconds the tween is still inside its 0.5 second delay; by 1.05 seconds the 0.5
        // second scale has ended at 2.
        Assert.Equal(1, panel.transform.localScale.x);
        Host.Wait(0.6f);
        Assert.Equal(2, panel.transform.localScale.x);
    }
}
