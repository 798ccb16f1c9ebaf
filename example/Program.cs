using System;
using UnityEngine;
using UnityEngine.AI;

// Fait la part d'Unity, image par image
public class Scene
{
    public GameObject player = new() { tag = "Player" }, canvas = new() { tag = "WorldCanvas" }, missile = new();
    public Collider floor = new GameObject { tag = "Floor" }.AddComponent<Collider>();
    public Health near = Target(1), far = Target(30);
    public Light light = new GameObject().AddComponent<Light>();
    public NavMeshAgent nav = new GameObject().AddComponent<NavMeshAgent>();
    public EnemyMovement enemy;
    public MissileController controller;

    public Scene()
    {
        light.gameObject.AddComponent<LightPulse>().speed = 2;
        enemy = nav.gameObject.AddComponent<EnemyMovement>();
        missile.AddComponent<Rigidbody>().isKinematic = true;
        // The nested initializer parents this object to the missile, so its particle system counts
        // among the controller's children.
        new GameObject { transform = { parent = missile.transform } }.AddComponent<ParticleSystem>();
        controller = missile.AddComponent<MissileController>();
        controller.explosion = new() { tag = "Explosion" };
        controller.explosion.AddComponent<ParticleSystem>();
        controller.targetMark = new() { tag = "Mark" };
        controller.explosionRadius = 5;
        controller.explosionAnimeDuree = 1;
        controller.destroyMissileTime = 0.5f;
    }

    static Health Target(float x)
    {
        // The nested initializer sets the position on the readonly transform itself, and the layer
        // name is the string that the mask in OverlapSphere matches.
        var health = new GameObject { layer = "Shootable", transform = { position = new(x, 0, 0) } }.AddComponent<Health>();
        health.gameObject.AddComponent<Collider>();
        health.points = 100;
        return health;
    }

    // Sauf le prefab
    public static bool Exists(string tag) => GameObject.FindGameObjectsWithTag(tag).Length > 1;

    public static void Main()
    {
        var s = new Scene();
        s.controller.Launch(new(4, 0, 3), 30, 2);
        for (int i = 1; i <= 200; i++)
        {
            s.player.transform.position += new Vector3(0.05f, 0, 0.02f);
            s.enemy.isStatic = i > 100;
            Engine.Frame(0.02f);
            // Le missile touche le sol
            if (Exists("Mark") && s.missile.transform.position.Y <= 0)
                Engine.Call(s.controller, "OnTriggerEnter", s.floor);
            if (i % 25 == 0)
                Console.WriteLine($"t={Time.time:F2} light={s.light.intensity:F2} agent={s.nav.enabled} {s.nav.destination:F2} missile={(s.missile ? $"{s.missile.transform.position:F2}" : "gone")} mark={Exists("Mark")} explosion={Exists("Explosion")} targets={s.near.points}/{s.far.points}");
        }
    }
}
