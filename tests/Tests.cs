/*
 * Each test empties the shared object list, builds a fresh Scene, drives frames or messages by
 * hand and asserts the resulting state. Tag lookups take index 1 because index 0 is the template
 * made in the Scene constructor.
 */
using System.Numerics;
using UnityEngine;
using Xunit;

public class Tests
{
    readonly Scene s;

    public Tests()
    {
        Engine.Reset();
        s = new Scene();
    }

    [Fact]
    public void LightPulsesWithTime()
    {
        Engine.Frame(0.25f);
        Engine.Frame(0.5f);
        Assert.Equal(2.9975f, s.light.intensity, 4); // sin(0.75 × 2) + 2
    }

    [Fact]
    public void EnemyChasesPlayerUnlessStatic()
    {
        s.enemy.isStatic = true;
        s.player.transform.position = new(1, 0, 2);
        Engine.Frame(1);
        // A static enemy leaves the agent disabled, with its destination still zero.
        Assert.Equal((false, Vector3.Zero), (s.nav.enabled, s.nav.destination));
        s.enemy.isStatic = false;
        Engine.Frame(1);
        Assert.Equal(s.player.transform.position, s.nav.destination);
    }

    [Fact]
    public void LaunchMarksTargetAndFliesAtItNoseDown()
    {
        s.missile.transform.position = new(5, 0, 0);
        s.controller.Launch(new(25, -5, 0), 30, 4);
        var mark = GameObject.FindGameObjectsWithTag("Mark")[1].transform;
        var rb = s.missile.GetComponent<Rigidbody>();
        Assert.Equal((new Vector3(25, 0, 0), s.canvas.transform), (mark.position, mark.parent));
        Assert.True(s.controller.GetComponentsInChildren<ParticleSystem>()[0].isPlaying && !rb.isKinematic);
        // These values match a 4 s ballistic flight from x = 5 to the target: vx = 20 / 4 = 5, and
        // vy = (−5 + ½ · 9.81 · 4²) / 4 = 18.37.
        Assert.Equal(new Vector3(5, 18.37f, 0), rb.velocity);
        Assert.Equal(0.9701f, s.missile.transform.forward.X, 4);
        Engine.Frame(0.02f);
        Assert.True(s.missile.transform.forward.Y < -0.25f);
    }

    [Fact]
    public void FloorTriggerExplodesAndCleansUp()
    {
        var wall = new GameObject { layer = "Shootable" }.AddComponent<Collider>();
        s.controller.Launch(new(4, 0, 3), 30, 2);
        // The wall is Shootable but is not the floor, and the mark outlives this trigger.
        Engine.Call(s.controller, "OnTriggerEnter", wall);
        Assert.True(Scene.Exists("Mark"));
        Engine.Call(s.controller, "OnTriggerEnter", s.floor);
        var explosion = GameObject.FindGameObjectsWithTag("Explosion")[1];
        Assert.True(explosion.GetComponent<ParticleSystem>().isPlaying && !Scene.Exists("Mark"));
        // Only near is hit, losing 30 points: 100 − 30 = 70.
        Assert.Equal((70f, 100f), (s.near.points, s.far.points));
        // Over these frames Time.time reaches 0.9, 1.1 and 1.7. With explosionAnimeDuree 1, the
        // explosion outlives only the first, and the missile survives 1.1 but not 1.7.
        Engine.Frame(0.9f);
        Assert.True(explosion);
        Engine.Frame(0.2f);
        Assert.True(!explosion && s.missile);
        Engine.Frame(0.6f);
        Assert.False(s.missile);
    }
}
