/// <summary>
/// Implements a small first-person survival game in Unity. The player fires rigidbody projectiles,
/// and a chasing enemy moves through idle, chase, guard and attack states. A survival component
/// drains thirst and hunger over time, and then health once either runs out. Pickup and hazard
/// triggers look up that component on the object named "First Person Controller" in Start, and
/// change its public values directly when something tagged "Player" enters them. The survival
/// Update then clamps thirst and hunger to their range and health to its maximum, and loads the
/// "muerte" level once health reaches zero. A spawner coroutine places random prefabs at random
/// spawn points after random delays.
/// </summary>
[System.Serializable()]
public class disparador : UnityEngine.MonoBehaviour
{
    public UnityEngine.Rigidbody projectile;
    public int speed;
    public disparador() => speed = 20;
    public void Update()
    {
        if (UnityEngine.Input.GetButtonDown("Fire1"))
        {
            // Instantiating from a Rigidbody reference returns the clone's Rigidbody, hence the
            // cast; the clone starts at the shooter's position and rotation.
            UnityEngine.Rigidbody clone = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate(projectile, transform.position, transform.rotation);
            // Local +z is converted to world space, so with speed 20 and the shooter facing world
            // +x the velocity is (20, 0, 0).
            clone.velocity = transform.TransformDirection(new UnityEngine.Vector3(0, 0, speed));
            // Keeps the projectile from colliding with the shooter's root object; both objects
            // need a Collider for this call.
            UnityEngine.Physics.IgnoreCollision(clone.GetComponent<UnityEngine.Collider>(), transform.root.GetComponent<UnityEngine.Collider>());
        }
    }
}
/// <summary>
/// Bullet removes itself after nTime seconds or on its first collision, whichever comes first,
/// spawning DisparoChoque on impact.
/// </summary>
[System.Serializable()]
public class Bullet : UnityEngine.MonoBehaviour
{
    public float nTime;
    public float Aceleracion;
    public UnityEngine.Transform DisparoChoque;
    public Bullet()
    {
        this.nTime = 10;
        this.Aceleracion = 1;
    }
    public void Start() => UnityEngine.Object.Destroy(gameObject, nTime);
    public void OnCollisionEnter()
    {
        // The effect appears at the bullet's own position, since the collision data is not read.
        UnityEngine.Object.Instantiate(DisparoChoque, transform.position, transform.rotation);
        UnityEngine.Object.Destroy(gameObject);
    }
}
/// <summary>
/// Enemigopersecutor is a state machine on Estado: 0 idle, 1 chase, 2 guard, 3 attacking, 9 dead.
/// DoActivateTrigger and DoDesactivateTrigger switch it from outside, and Update has no branch for
/// 9.
/// </summary>
[System.Serializable()]
public class Enemigopersecutor : UnityEngine.MonoBehaviour
{
    public int Estado;
    public UnityEngine.GameObject Target;
    private UnityEngine.Quaternion RotInic;
    public float RotSpeed;
    public float VelMov;
    public float gravity;
    private float DistanciaCont;
    public float DistEnem;
    private float contador;
    public UnityEngine.AnimationClip IdleAnim;
    public UnityEngine.AnimationClip RunAnim;
    public UnityEngine.AnimationClip GuardAnim;
    public UnityEngine.AnimationClip AttackAnim;
    public UnityEngine.AnimationClip MuerteAnim;
    public Enemigopersecutor()
    {
        this.gravity = 9.8F;
        this.DistEnem = 0.5F;
    }
    public void Start()
    {
        // Each clip must be assigned and present on the Animation component, because its state is
        // looked up by the clip's name.
        GetComponent<UnityEngine.Animation>()[IdleAnim.name].speed = 1;
        GetComponent<UnityEngine.Animation>()[IdleAnim.name].wrapMode = UnityEngine.WrapMode.Loop;
        GetComponent<UnityEngine.Animation>()[RunAnim.name].speed = 1;
        GetComponent<UnityEngine.Animation>()[RunAnim.name].wrapMode = UnityEngine.WrapMode.Loop;
        GetComponent<UnityEngine.Animation>()[GuardAnim.name].speed = 1;
        GetComponent<UnityEngine.Animation>()[GuardAnim.name].wrapMode = UnityEngine.WrapMode.Loop;
        GetComponent<UnityEngine.Animation>()[AttackAnim.name].speed = 1;
        // The attack plays once, and the death clip holds its last frame once finished.
        GetComponent<UnityEngine.Animation>()[AttackAnim.name].wrapMode = UnityEngine.WrapMode.Once;
        GetComponent<UnityEngine.Animation>()[MuerteAnim.name].speed = 1;
        GetComponent<UnityEngine.Animation>()[MuerteAnim.name].wrapMode = UnityEngine.WrapMode.ClampForever;
        RotInic = transform.rotation;
        GetComponent<UnityEngine.Animation>().Play(IdleAnim.name);
        // Update dereferences Target in states 1 and 2, so this fallback to the Player-tagged
        // object must find one.
        if ((Target == null)) Target = UnityEngine.GameObject.FindGameObjectWithTag("Player");
    }
    public void Update()
    {
        UnityEngine.CharacterController controller = GetComponent<UnityEngine.CharacterController>();
        // Idle does nothing; only DoActivateTrigger leaves state 0.
        if ((Estado == 0))
        {
        }
        if ((Estado == 1))
        {
            // The Slerp fraction is RotSpeed times deltaTime, e.g. RotSpeed 2 at 0.02 s per frame
            // turns 4% of the remaining angle each frame.
            transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, UnityEngine.Quaternion.LookRotation((Target.transform.position - transform.position)), (RotSpeed * UnityEngine.Time.deltaTime));
            UnityEngine.Quaternion rotation = transform.rotation;
            // The x and z quaternion components are overwritten with those of the starting
            // rotation, so the chase turn is applied only through y and w.
            rotation.x = RotInic.x;
            transform.rotation = rotation;
            rotation = transform.rotation;
            rotation.z = RotInic.z;
            transform.rotation = rotation;
            controller.Move((transform.forward * (VelMov * UnityEngine.Time.deltaTime)));
            // The downward move is a constant speed, not an acceleration: 9.8 × 0.02 s = 0.196
            // units per frame.
            controller.Move((transform.up * (-gravity * UnityEngine.Time.deltaTime)));
            DistanciaCont = UnityEngine.Vector3.Distance(Target.transform.position, transform.position);
            // Within DistEnem (0.5 by default) the enemy stops chasing and switches to guard.
            if ((DistanciaCont <= DistEnem))
            {
                Estado = 2;
                GetComponent<UnityEngine.Animation>().CrossFade(GuardAnim.name);
            }
        }
        // The branches run in order within one Update, so a switch to 2 above is handled this same
        // frame, while a switch back to 1 here waits until the next frame.
        if ((Estado == 2))
        {
            DistanciaCont = UnityEngine.Vector3.Distance(Target.transform.position, transform.position);
            if ((DistanciaCont > DistEnem))
            {
                Estado = 1;
                GetComponent<UnityEngine.Animation>().CrossFade(RunAnim.name);
            }
            else
            {
                Estado = 3;
                // The attack lasts 1.2 times the clip length, e.g. 1.8 s for a 1.5 s clip.
                contador = (UnityEngine.Time.time + (GetComponent<UnityEngine.Animation>()[AttackAnim.name].clip.length * 1.2F));
                GetComponent<UnityEngine.Animation>().Play(AttackAnim.name);
            }
        }
        // The return to guard cross-fades over 2 seconds. The guard branch then re-checks distance
        // on the next frame and may attack again at once.
        if (((Estado == 3)
                    && (UnityEngine.Time.time > contador)))
        {
            Estado = 2;
            GetComponent<UnityEngine.Animation>().CrossFade(GuardAnim.name, 2);
        }
    }
    public void Muerte()
    {
        Estado = 9;
        GetComponent<UnityEngine.Animation>().Play(MuerteAnim.name);
    }
    public void DoActivateTrigger()
    {
        Estado = 1;
        GetComponent<UnityEngine.Animation>().CrossFade(RunAnim.name);
    }
    public void DoDesactivateTrigger()
    {
        Estado = 0;
        GetComponent<UnityEngine.Animation>().Play(IdleAnim.name);
    }
}
[System.Serializable()]
public class Survivalcontroller : UnityEngine.MonoBehaviour
{
    public float currentHealth;
    public int maxHealth;
    public float currentThirst;
    public int maxThirst;
    public float currentHunger;
    public int maxHunger;
    private float barLength;
    public Survivalcontroller()
    {
        this.currentHealth = 100;
        this.maxHealth = 100;
        this.currentThirst = 100;
        this.maxThirst = 100;
        this.currentHunger = 100;
        this.maxHunger = 100;
    }
    /// <summary>
    /// The division is done on integers, e.g. a 1920-pixel-wide screen gives 240.
    /// </summary>
    public void Start() => barLength = (UnityEngine.Screen.width / 8);
    public void Update()
    {
        // Health can go below zero. The death level load is requested on every frame until health
        // rises above zero again.
        if ((currentHealth <= 0)) CharacterDeath();
        if ((currentHealth >= maxHealth)) currentHealth = maxHealth;
        // Thirst falls 0.5 per second (100 to 0 in 200 s) and hunger 0.25 per second (400 s); the
        // clamps that follow undo any overshoot below 0 or above the maximum.
        if ((currentThirst >= 0)) currentThirst = (currentThirst - (UnityEngine.Time.deltaTime / 2));
        if ((currentThirst <= 0)) currentThirst = 0;
        if ((currentThirst >= maxThirst)) currentThirst = maxThirst;
        if ((currentHunger >= 0)) currentHunger = (currentHunger - (UnityEngine.Time.deltaTime / 4));
        if ((currentHunger <= 0)) currentHunger = 0;
        if ((currentHunger >= maxHunger)) currentHunger = maxHunger;
        // With both at zero, health drops 0.5 per second, so full health lasts 200 s; with only
        // one at zero it drops 0.25 per second.
        if (((currentHunger <= 0)
                    && (currentThirst <= 0)))
        {
            currentHealth = (currentHealth - (UnityEngine.Time.deltaTime / 2));
        }
        else
        {
            if (((currentHunger <= 0)
                        || (currentThirst <= 0)))
            {
                currentHealth = (currentHealth - (UnityEngine.Time.deltaTime / 4));
            }
        }
    }
    public void CharacterDeath() => UnityEngine.Application.LoadLevel("muerte");
    public void OnGUI()
    {
        UnityEngine.GUI.Box(new UnityEngine.Rect(5, 30, 100, 23), "Vida");
        UnityEngine.GUI.Box(new UnityEngine.Rect(5, 55, 100, 23), "Sed");
        UnityEngine.GUI.Box(new UnityEngine.Rect(5, 80, 100, 23), "Hambre");
        // Values are shown rounded to whole numbers, e.g. "87/100"; every box keeps the same width
        // whatever the value.
        UnityEngine.GUI.Box(new UnityEngine.Rect(120, 30, barLength, 20), ((currentHealth.ToString("0") + "/")
                        + maxHealth));
        UnityEngine.GUI.Box(new UnityEngine.Rect(120, 55, barLength, 20), ((currentThirst.ToString("0") + "/")
                        + maxThirst));
        UnityEngine.GUI.Box(new UnityEngine.Rect(120, 80, barLength, 20), ((currentHunger.ToString("0") + "/")
                        + maxHunger));
    }
}
[System.Serializable()]
public class agua : UnityEngine.MonoBehaviour
{
    private Survivalcontroller survivalScript;
    /// <summary>
    /// Requires an object named "First Person Controller" carrying a Survivalcontroller when this
    /// starts.
    /// </summary>
    public void Start() => survivalScript = UnityEngine.GameObject.Find("First Person Controller").GetComponent<Survivalcontroller>();
    public void OnTriggerEnter(UnityEngine.Collider Col)
    {
        if ((Col.tag == "Player"))
        {
            // Destroy takes effect at the end of the frame, so the line after it still runs.
            UnityEngine.Object.Destroy(gameObject);
            // Thirst can exceed maxThirst here until Survivalcontroller.Update clamps it.
            survivalScript.currentThirst = (survivalScript.currentThirst + 10);
        }
    }
}
/// <summary>
/// botiquin adds 20 health on contact with the player. Any excess above maxHealth is removed on the
/// next survival Update.
/// </summary>
[System.Serializable()]
public class botiquin : UnityEngine.MonoBehaviour
{
    private Survivalcontroller survivalScript;
    public void Start() => survivalScript = UnityEngine.GameObject.Find("First Person Controller").GetComponent<Survivalcontroller>();
    public void OnTriggerEnter(UnityEngine.Collider Col)
    {
        if ((Col.tag == "Player"))
        {
            UnityEngine.Object.Destroy(gameObject);
            survivalScript.currentHealth = (survivalScript.currentHealth + 20);
        }
    }
}
/// <summary>
/// comida adds 10 hunger on contact with the player, capped by the survival Update.
/// </summary>
[System.Serializable()]
public class comida : UnityEngine.MonoBehaviour
{
    private Survivalcontroller survivalScript;
    public void Start() => survivalScript = UnityEngine.GameObject.Find("First Person Controller").GetComponent<Survivalcontroller>();
    public void OnTriggerEnter(UnityEngine.Collider Col)
    {
        if ((Col.tag == "Player"))
        {
            UnityEngine.Object.Destroy(gameObject);
            survivalScript.currentHunger = (survivalScript.currentHunger + 10);
        }
    }
}
/// <summary>
/// dropspawner creates amount prefabs, one per iteration, and then the coroutine ends.
/// </summary>
[System.Serializable()]
public class dropspawner : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] spawnPoints;
    public UnityEngine.GameObject[] Prefabs;
    public int amount;
    public int yieldTimeMin;
    public int yieldTimeMax;
    public dropspawner()
    {
        this.amount = 20;
        this.yieldTimeMin = 2;
        this.yieldTimeMax = 5;
    }
    public void Start() => StartCoroutine_Auto(Spawn());
    public System.Collections.IEnumerator Spawn()
    {
        int index;
        UnityEngine.GameObject prefab;
        UnityEngine.Transform spawnPoint;
        for (index = 0; (index < amount); ++index)
        {
            // The integer form of Range excludes the maximum, so the defaults 2 and 5 wait 2, 3 or
            // 4 seconds.
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(yieldTimeMin, yieldTimeMax));
            // The exclusive upper bound keeps every index within the array.
            prefab = Prefabs[UnityEngine.Random.Range(0, Prefabs.Length)];
            spawnPoint = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)];
            UnityEngine.Object.Instantiate(prefab, spawnPoint.position, spawnPoint.rotation);
        }
    }
}
/// <summary>
/// muerte subtracts 100 health and removes itself, so from the default maximum a single touch
/// brings health to 0 and the death level loads.
/// </summary>
[System.Serializable()]
public class muerte : UnityEngine.MonoBehaviour
{
    private Survivalcontroller survivalScript;
    public void Start() => survivalScript = UnityEngine.GameObject.Find("First Person Controller").GetComponent<Survivalcontroller>();
    public void OnTriggerEnter(UnityEngine.Collider Col)
    {
        if ((Col.tag == "Player"))
        {
            UnityEngine.Object.Destroy(gameObject);
            survivalScript.currentHealth = (survivalScript.currentHealth - 100);
        }
    }
}
/// <summary>
/// BulletHitEffect spawns choke and removes its own object when something tagged "bala" enters its
/// trigger.
/// </summary>
[System.Serializable()]
public class BulletHitEffect : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform choke;
    public void OnTriggerEnter(UnityEngine.Collider other)
    {
        if ((other.tag == "bala"))
        {
            UnityEngine.Object.Instantiate(choke, transform.position, transform.rotation);
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
/// <summary>
/// matazombis deals 5 damage once per entry. Staying inside the trigger does not repeat it.
/// </summary>
[System.Serializable()]
public class matazombis : UnityEngine.MonoBehaviour
{
    private Survivalcontroller survivalScript;
    public void Start() => survivalScript = UnityEngine.GameObject.Find("First Person Controller").GetComponent<Survivalcontroller>();
    public void OnTriggerEnter(UnityEngine.Collider Col)
    {
        if ((Col.tag == "Player"))
        {
            survivalScript.currentHealth = (survivalScript.currentHealth - 5);
        }
    }
}
/// <summary>
/// matazombis1 behaves the same as matazombis.
/// </summary>
[System.Serializable()]
public class matazombis1 : UnityEngine.MonoBehaviour
{
    private Survivalcontroller survivalScript;
    public void Start() => survivalScript = UnityEngine.GameObject.Find("First Person Controller").GetComponent<Survivalcontroller>();
    public void OnTriggerEnter(UnityEngine.Collider Col)
    {
        if ((Col.tag == "Player"))
        {
            survivalScript.currentHealth = (survivalScript.currentHealth - 5);
        }
    }
}
