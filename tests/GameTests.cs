using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests stay in this one class and run one after another.
public class GameTests
{
    readonly Survivalcontroller survival;
    readonly Collider player;

    /// <summary>
    /// Engine.Reset empties the scene and sets Time.time back to 0, so objects and timers from
    /// earlier tests cannot leak into this one.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        var o = new GameObject("First Person Controller") { tag = "Player" };
        player = o.AddComponent<CharacterController>();
        survival = o.AddComponent<Survivalcontroller>();
    }

    /// <summary>
    /// Stops half a frame early to absorb float drift: Run(0.1F) is one frame and Run(2) is twenty.
    /// </summary>
    static void Run(float seconds)
    {
        for (var end = Time.time + seconds - 0.05F; Time.time < end;) Engine.Frame(0.1F);
    }

    /// <summary>
    /// Float sums drift, so vectors are compared within 0.01 rather than exactly.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01F, $"{expected} != {actual}");

    static GameObject Place<T>(string name = "thing") where T : MonoBehaviour, new()
    {
        var o = new GameObject(name);
        o.AddComponent<Collider>();
        o.AddComponent<T>();
        return o;
    }

    [Fact]
    public void Fire1ShootsOneCloneAlongTheGunsFacing()
    {
        // The prefab stays out of the scene, so any object named bala found later is a clone.
        var bala = Engine.Prefab("bala");
        bala.AddComponent<Collider>();
        var gun = new GameObject("gun");
        gun.transform.parent = player.transform;
        gun.transform.position = new Vector3(1, 2, 3);
        // LookRotation(+x) turns forward to +x, so the expected velocity (20, 0, 0) means a speed
        // of 20 along the gun's facing.
        gun.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        gun.AddComponent<disparador>().projectile = bala.AddComponent<Rigidbody>();
        Run(0.2F);
        Assert.DoesNotContain(Engine.scene, o => o.name == "bala");
        Engine.Press("Fire1");
        // The press shows in the first of these two frames only, so Assert.Single proves one shot
        // per press.
        Run(0.2F);
        var shot = Assert.Single(Engine.scene, o => o.name == "bala");
        Near(new Vector3(1, 2, 3), shot.transform.position);
        Near(new Vector3(20, 0, 0), shot.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void BulletLastsNTimeAndLeavesItsImpactWhereItHits()
    {
        var effect = Engine.Prefab("choque");
        var bullets = new[] { new GameObject("bala"), new GameObject("bala") };
        foreach (var b in bullets) b.AddComponent<Bullet>().DisparoChoque = effect.transform;
        bullets[1].transform.position = new Vector3(4, 0, 1);
        // The bullets' Start runs at t = 0.1.
        Run(0.1F);
        bullets[1].SendMessage("OnCollisionEnter");
        // The clock now reads 10.0. Together with the next Run, the asserts place the untouched
        // bullet's removal between t = 10.0 and t = 10.1.
        Run(9.9F);
        Assert.Contains(bullets[0], Engine.scene);
        Assert.DoesNotContain(bullets[1], Engine.scene);
        // The prefab is not in the scene, so the single choque object is the clone, left at the
        // hit bullet's position.
        Near(new Vector3(4, 0, 1), Assert.Single(Engine.scene, o => o.name == "choque").transform.position);
        Run(0.1F);
        Assert.DoesNotContain(bullets[0], Engine.scene);
    }

    [Fact]
    public void EnemyChasesAttacksGuardsIdlesAndDies()
    {
        var zombi = new GameObject("zombi");
        // The zombie starts 3 units from the player, who stands at the origin.
        zombi.transform.position = new Vector3(3, 0, 0);
        var enemy = zombi.AddComponent<Enemigopersecutor>();
        (enemy.RotSpeed, enemy.VelMov) = (5, 2);
        var animation = zombi.AddComponent<Animation>();
        var clips = new[] { "idle", "run", "guard", "attack", "death" }.Select(n => new AnimationClip { name = n, length = 1.5F }).ToArray();
        foreach (var clip in clips) animation.AddClip(clip, clip.name);
        (enemy.IdleAnim, enemy.RunAnim, enemy.GuardAnim, enemy.AttackAnim, enemy.MuerteAnim) = (clips[0], clips[1], clips[2], clips[3], clips[4]);
        zombi.AddComponent<CharacterController>();
        Run(0.1F);
        zombi.SendMessage("DoActivateTrigger");
        Run(1);
        Assert.True(animation.IsPlaying("run"));
        // At VelMov 2 for about a second, starting 3 units away, roughly 1 unit remains, which the
        // range 0.9 to 1.5 allows for.
        var distance = Vector3.Distance(player.transform.position, zombi.transform.position);
        Near((player.transform.position - zombi.transform.position) * (1 / distance), zombi.transform.forward);
        Assert.InRange(distance, 0.9F, 1.5F);
        while (enemy.Estado != 3) Run(0.1F);
        Assert.True(animation.IsPlaying("attack"));
        Assert.InRange(Vector3.Distance(player.transform.position, zombi.transform.position), 0, enemy.DistEnem);
        var attacked = Time.time;
        while (enemy.Estado == 3) Run(0.1F);
        // Counted in whole 0.1 s frames, the attack state must last 1.8 to 1.9 s.
        Assert.InRange(Time.time - attacked, 1.8F, 1.9F);
        Assert.True(animation.IsPlaying("guard"));
        // Moving the player 3 units away must switch the zombie back to state 1 and the run clip
        // within one frame.
        player.transform.position = new Vector3(0, 0, -3);
        Run(0.1F);
        Assert.Equal(1, enemy.Estado);
        Assert.True(animation.IsPlaying("run"));
        // Each message must set its state and clip and leave the zombie where it stood for the
        // next 0.5 s.
        foreach (var (message, state, clip) in new[] { ("DoDesactivateTrigger", 0, "idle"), ("Muerte", 9, "death") })
        {
            zombi.SendMessage(message);
            var at = zombi.transform.position;
            Run(0.5F);
            Assert.Equal(state, enemy.Estado);
            Assert.True(animation.IsPlaying(clip));
            Near(at, zombi.transform.position);
        }
    }

    [Fact]
    public void NeedsDrainHealthFollowsAndDeathLoadsTheLevel()
    {
        Run(2);
        // The expected values show thirst falling 0.5 per second and hunger 0.25 per second, from
        // 100.
        Assert.Equal(99, survival.currentThirst, 0.01);
        Assert.Equal(99.5, survival.currentHunger, 0.01);
        Assert.Equal(100, survival.currentHealth);
        (survival.currentThirst, survival.currentHunger) = (0, 150);
        Run(0.1F);
        Assert.Equal(100, survival.currentHunger);
        Run(1.9F);
        // With only thirst empty, health loses 0.5 over 2 s.
        Assert.Equal(99.5, survival.currentHealth, 0.01);
        survival.currentHunger = 0;
        Run(2);
        // With hunger empty as well, the loss doubles to 1.0 over the next 2 s.
        Assert.Equal(98.5, survival.currentHealth, 0.01);
        survival.currentHealth = 0;
        Run(0.1F);
        Assert.Equal("muerte", Application.loadedLevelName);
    }

    [Fact]
    public void HudShowsEachNeedAsCurrentOverMax()
    {
        Screen.width = 800;
        survival.maxThirst = 120;
        Run(0.1F);
        // Three labels come first, then each need as current/max, which shows maxThirst 120.
        Assert.Equal(new[] { "Vida", "Sed", "Hambre", "100/100", "100/120", "100/100" }, Engine.screen.Select(b => b.text));
        Assert.All(Engine.screen.Skip(3), b => Assert.Equal(100, b.rect.width));
    }

    [Fact]
    public void PickupsGiveTheirNeedToThePlayerAndGo()
    {
        var pickups = new[] { Place<agua>(), Place<comida>(), Place<botiquin>() };
        (survival.currentThirst, survival.currentHunger, survival.currentHealth) = (50, 50, 90);
        Run(0.1F);
        var rock = new GameObject("rock").AddComponent<Collider>();
        // The rock's collider is not tagged Player, so every pickup must stay.
        foreach (var p in pickups) p.SendMessage("OnTriggerEnter", rock);
        Run(0.1F);
        Assert.All(pickups, p => Assert.Contains(p, Engine.scene));
        var before = (survival.currentThirst, survival.currentHunger, survival.currentHealth);
        foreach (var p in pickups) p.SendMessage("OnTriggerEnter", player);
        // Sent outside a frame, the gains show at once: +10 thirst, +10 hunger and +20 health,
        // which takes health from 90 to 110.
        Assert.Equal((before.currentThirst + 10, before.currentHunger + 10, before.currentHealth + 20), (survival.currentThirst, survival.currentHunger, survival.currentHealth));
        Run(0.1F);
        Assert.All(pickups, p => Assert.DoesNotContain(p, Engine.scene));
        // One frame later the pickups are gone and health is back at the maximum of 100.
        Assert.Equal(100, survival.currentHealth);
    }

    [Fact]
    public void DropSpawnerDropsAmountAtItsPointsEveryTwoToFourSeconds()
    {
        var spawner = new GameObject("spawner").AddComponent<dropspawner>();
        spawner.spawnPoints = new[] { new Vector3(5, 0, 0), new Vector3(0, 0, 5) }.Select(v => { var t = new GameObject("point").transform; t.position = v; return t; }).ToArray();
        spawner.Prefabs = new[] { Engine.Prefab("agua"), Engine.Prefab("comida") };
        spawner.amount = 3;
        var drops = new List<(float time, GameObject drop)>();
        var last = 0F;
        while (Time.time < 15)
        {
            Run(0.1F);
            // Each new object named agua or comida is recorded with the time it first appeared;
            // the prefabs never count because they stay out of the scene.
            drops.AddRange(Engine.scene.Where(o => !drops.Any(d => d.drop == o) && o.name is "agua" or "comida").Select(o => (Time.time, o)));
        }
        // Exactly amount drops in 15 s, each 2 to 4 s after the one before, give or take a frame,
        // and each at one of the spawn points.
        Assert.Equal(3, drops.Count);
        foreach (var (time, drop) in drops)
        {
            Assert.InRange(time - last, 1.95F, 4.15F);
            Assert.Contains(spawner.spawnPoints, p => Vector3.Distance(p.position, drop.transform.position) < 0.01F);
            last = time;
        }
    }

    [Fact]
    public void DeathTrapTakes100HealthAndGoes()
    {
        var traps = new[] { Place<muerte>(), Place<muerte>() };
        (survival.maxHealth, survival.currentHealth) = (150, 150);
        Run(0.1F);
        traps[0].SendMessage("OnTriggerEnter", player);
        // The trap takes 100 at once, from 150 to 50, and 50 is still alive, so no level loads.
        Assert.Equal(50, survival.currentHealth);
        Run(0.1F);
        Assert.DoesNotContain(traps[0], Engine.scene);
        Assert.Null(Application.loadedLevelName);
        // The second trap takes health from 50 below zero, and the next frame must load the muerte
        // level.
        traps[1].SendMessage("OnTriggerEnter", player);
        Run(0.1F);
        Assert.Equal("muerte", Application.loadedLevelName);
    }

    [Fact]
    public void ZombieZonesTake5HealthOnEachEntry()
    {
        var zones = new[] { Place<matazombis>(), Place<matazombis1>() };
        Run(0.1F);
        // Four entries across two zones at 5 each take health from 100 to 80.
        foreach (var zone in zones.Concat(zones)) zone.SendMessage("OnTriggerEnter", player);
        Assert.Equal(80, survival.currentHealth);
    }

    [Fact]
    public void BulletHitEffectAnswersOnlyToBala()
    {
        var target = Place<BulletHitEffect>("zombi");
        target.transform.position = new Vector3(2, 0, 2);
        target.GetComponent<BulletHitEffect>().choke = Engine.Prefab("choque").transform;
        var shot = new GameObject("shot").AddComponent<Collider>();
        Run(0.1F);
        // The shot's collider is still Untagged, so the target must stay.
        target.SendMessage("OnTriggerEnter", shot);
        Run(0.1F);
        Assert.Contains(target, Engine.scene);
        shot.gameObject.tag = "bala";
        target.SendMessage("OnTriggerEnter", shot);
        Run(0.1F);
        Assert.DoesNotContain(target, Engine.scene);
        // Once tagged bala, the shot makes the target go and leaves the choque clone at the
        // target's position.
        Near(new Vector3(2, 0, 2), Assert.Single(Engine.scene, o => o.name == "choque").transform.position);
    }
}
