// The host's part, as the Unity engine would play it: one scene of src/'s scripts on the stand-in in
// stubs/UnityEngine, run in frames of 0.1 s, with the contacts and messages that physics and the rest
// of a game would send.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

GameObject Place(string name, Vector3 position, string tag = "Untagged")
{
    var o = new GameObject(name) { tag = tag };
    o.transform.position = position;
    return o;
}

var player = Place("First Person Controller", new Vector3(0, 0, 0), "Player");
var playerCollider = player.AddComponent<CharacterController>();
var survival = player.AddComponent<Survivalcontroller>();
survival.currentHealth = 60;
// Prefabs stay out of the scene. Instantiate copies the tag and a memberwise copy of each
// component, so every bullet clone keeps the tag bala and this DisparoChoque.
var choque = Engine.Prefab("choque");
var bala = Engine.Prefab("bala");
bala.tag = "bala";
bala.AddComponent<Rigidbody>();
bala.AddComponent<Collider>();
bala.AddComponent<Bullet>().DisparoChoque = choque.transform;
var gun = Place("gun", player.transform.position);
gun.transform.parent = player.transform;
// When given a Rigidbody, Instantiate returns the clone's Rigidbody.
gun.AddComponent<disparador>().projectile = bala.GetComponent<Rigidbody>();

// Scene pickups line up at z = -3, two units apart in x; prefab ones ignore x and wait out of the
// scene for the spawner.
GameObject Pickup<T>(string name, float x, bool prefab = false) where T : MonoBehaviour, new()
{
    var o = prefab ? Engine.Prefab(name) : Place(name, new Vector3(x, 0, -3));
    o.AddComponent<Collider>();
    o.AddComponent<T>();
    return o;
}
var agua = Pickup<agua>("agua", -3);
var comida = Pickup<comida>("comida", -1);
var botiquin = Pickup<botiquin>("botiquin", 1);
var trap = Pickup<muerte>("muerte", 3);
var zone = Pickup<matazombis>("matazombis", 5);
var zone1 = Pickup<matazombis1>("matazombis1", 7);

var zombi = Place("zombi", new Vector3(0, 0, 4));
var enemy = zombi.AddComponent<Enemigopersecutor>();
enemy.RotSpeed = 5;
enemy.VelMov = 2;
var animation = zombi.AddComponent<Animation>();
// The attack clip lasts 1.5 s and the others 1 s; the tuple below assigns the clips in the order
// of these names.
var clips = new[] { "idle", "run", "guard", "attack", "death" }
    .Select(n => new AnimationClip { name = n, length = n == "attack" ? 1.5F : 1 }).ToArray();
foreach (var clip in clips) animation.AddClip(clip, clip.name);
(enemy.IdleAnim, enemy.RunAnim, enemy.GuardAnim, enemy.AttackAnim, enemy.MuerteAnim) = (clips[0], clips[1], clips[2], clips[3], clips[4]);
zombi.AddComponent<CharacterController>();
zombi.AddComponent<BulletHitEffect>().choke = choque.transform;

var spawner = Place("dropspawner", new Vector3(0, 0, 0)).AddComponent<dropspawner>();
spawner.spawnPoints = new[] { Place("spawn A", new Vector3(10, 0, 10)).transform, Place("spawn B", new Vector3(-10, 0, 10)).transform };
spawner.Prefabs = new[] { Pickup<agua>("agua drop", 0, true), Pickup<comida>("comida drop", 0, true), Pickup<botiquin>("botiquin drop", 0, true) };
spawner.amount = 3;

// Snapshot taken after setup, so the reports list only what later appears or goes.
var seen = new List<GameObject>(Engine.scene);
var state = "";
void Run(float seconds)
{
    // Stops half a frame early to absorb float drift: Run(0.1F) is one frame and Run(5) is fifty.
    for (var end = Time.time + seconds - 0.05F; Time.time < end;)
    {
        Engine.Frame(0.1F);
        foreach (var o in Engine.scene.Except(seen)) Console.WriteLine($"{Time.time,5:0.0}s appeared: {o.name} at {o.transform.position}");
        foreach (var o in seen.Except(Engine.scene)) Console.WriteLine($"{Time.time,5:0.0}s removed: {o.name}");
        seen = new List<GameObject>(Engine.scene);
        // The clip name is null when no clip is playing.
        var now = $"zombie Estado {enemy.Estado}, clip {clips.FirstOrDefault(c => animation.IsPlaying(c.name))?.name}";
        if (now != state) Console.WriteLine($"{Time.time,5:0.0}s {state = now} at {zombi.transform.position}");
    }
}
// Each frame clears Engine.screen and refills it in its OnGUI pass, so this shows the last frame's
// boxes.
void Hud() => Console.WriteLine($"{Time.time,5:0.0}s HUD: " + string.Join(" | ", Engine.screen.Select(b => $"{b.text} [{b.rect.width}]")));
// The contact is sent between frames, so the value read right after already shows the change; the
// frame that follows carries out removals and reports them.
void Touch(GameObject o, string need, Func<float> value)
{
    var before = value();
    o.SendMessage("OnTriggerEnter", playerCollider);
    Console.WriteLine($"{Time.time,5:0.0}s player touches {o.name}: {need} {before:0.00} -> {value():0.00}");
    Run(0.1F);
}

Run(0.1F);
Hud();
Console.WriteLine("zombie activated");
zombi.SendMessage("DoActivateTrigger");
Run(5);
Console.WriteLine("zombie deactivated");
zombi.SendMessage("DoDesactivateTrigger");
Run(0.5F);
zombi.SendMessage("Muerte");
Run(1);
Console.WriteLine($"zombie still at {zombi.transform.position}");
Hud();

gun.transform.rotation = Quaternion.LookRotation(zombi.transform.position - gun.transform.position);
// The press becomes visible to GetButtonDown in the next frame only.
Engine.Press("Fire1");
Run(0.1F);
// The prefab is not in the scene, so the newest object tagged bala is the clone.
var shot = Engine.scene.Last(o => o.tag == "bala");
Console.WriteLine($"Fire1: shot at {shot.transform.position}, velocity {shot.GetComponent<Rigidbody>().velocity}");
// With no physics, the host sends the bullet's collision and the zombie's trigger itself.
shot.SendMessage("OnCollisionEnter");
zombi.SendMessage("OnTriggerEnter", shot.GetComponent<Collider>());
Run(6);

Touch(agua, "thirst", () => survival.currentThirst);
Touch(comida, "hunger", () => survival.currentHunger);
Touch(botiquin, "health", () => survival.currentHealth);
Touch(zone, "health", () => survival.currentHealth);
Touch(zone1, "health", () => survival.currentHealth);
// The tests expect 5 health per entry, so a second touch of this zone takes another 5.
Touch(zone1, "health", () => survival.currentHealth);
Hud();
Touch(trap, "health", () => survival.currentHealth);
// Application.LoadLevel empties Engine.scene, so the count shows what is left after a load.
Console.WriteLine($"level loaded: {Application.loadedLevelName}; objects left in the scene: {Engine.scene.Count}");
