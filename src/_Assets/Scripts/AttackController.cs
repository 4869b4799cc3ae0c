using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// AttackController spawns and drives every automatic player attack. The static stat fields are
/// shared with the hit scripts (BaseAttackAI, DaggerAttackAI and so on), which read them at the
/// moment of impact. A level field of 0 means that attack is off.
/// </summary>
public class AttackController : MonoBehaviour
{
    // ------------------
    // Variables
    // ------------------

    // Player object, used to get location
    [Header("Player")]
    public GameObject player;

    // DAGGER attack
    [Header("Main attacks")]
    public GameObject dagger;
    public static int DaggerLevel = 0;
    public static float DaggerDamage = 3f;
    /// <summary>
    /// Number of volleys per cycle. It is compared against an int counter, so 3 means three volleys
    /// 0.08 s apart, then a 2.5 s cooldown.
    /// </summary>
    public static float DaggerAmount = 3f;
    public static float DaggerCooldown = 2.5f;
    public static float DaggerSpeed = 18f;
    /// <summary>
    /// Holds the dagger count of the current pattern (1, 2, 3, 4 or 8). Nothing shown here reads
    /// it.
    /// </summary>
    public static float DaggerDirection = 0f;

    // Orbs attack
    public static float OrbitDamage = 10f;
    /// <summary>
    /// Multiplies a base of 60 degrees per second, so 4 gives 240 degrees per second.
    /// </summary>
    public static float OrbitSpeed = 4f;

    // SHOT attack
    public GameObject shot;
    public static int ShotLevel = 0;
    public static float ShotDamage = 28f;
    public static float ShotAmount = 1f;
    public static float ShotCooldown = 8f;
    public static float ShotSpeed = 22f;

    // Lava rain attack
    // Rain prefab
    [Header("Rain")]
    public int drops;
    /// <summary>
    /// Template that is cloned per drop. Clones start inactive like the template and are activated
    /// after they are positioned.
    /// </summary>
    public GameObject LavaRain;
    public static int RainLevel = 0;
    public static float RainDamage = 0.6f;
    public static float RainSpeed = 15f;
    /// <summary>
    /// Drops spawned per 0.1 s tick, so 4 gives about 40 drops per second.
    /// </summary>
    public static float RainPower = 4f;

    // Fire pulse attack
    [Header("FirePulse")]
    public GameObject pulse;
    public static int PulseLevel = 0;
    public static float FirePulseDamage = 1.5f;
    public static float FirePulsePower = 0.2f;

    // Candy bomb attack
    [Header("Candy bomb")]
    public GameObject candy;
    public GameObject candy_explosion;
    public GameObject candy_indicator;
    public AudioClip CandyExplosionSound;
    /// <summary>
    /// Base flight speed of the candy in units per second. The falling phase multiplies it.
    /// </summary>
    private float candy_speed = 3f;
    public static int CandyBombLevel = 0;
    public static float CandyBombDamage = 20f;
    public static float CandyBombCooldown = 4f;
    /// <summary>
    /// Bombs thrown per cycle. It is compared against an int counter like the other amount fields.
    /// </summary>
    public static float CandyBombDrops = 1f;


    // Orbs 
    [Header("Orbs")]
    public GameObject Orb1;
    public GameObject Orb2;
    public GameObject Orb3;



    // ------------------
    // Start
    // ------------------

    // This code is run once, when game starts
    void Start()
    {
        // Shot prefab is set to false, so it doesn't overshadow player character (z axis)
        shot.SetActive(false);
        // Templates stay hidden. Only the clones, activated after placement, are ever visible.
        LavaRain.SetActive(false);

        // Starts up automatic attacks
        StartCoroutine(DaggerAttack());
        // Each attack coroutine waits 0.5 s and then either loops forever or restarts itself while
        // its level is 0. An attack bought later therefore starts within about 0.5 s.
        StartCoroutine(ShotAttack());
        StartCoroutine(RainAttack());
        StartCoroutine(CandyBombAttack());
    }

    // ------------------
    // Main attack Dagger
    // ------------------

    // This code runs every frame cycle
    public void Update()
    {
        // Calls code for orbit base attack
        BaseAttack();

        // Runs every frame, so a change to PulseLevel shows or hides the pulse at once.
        PulseAttack();
    }

    // Orbs code
    public void BaseAttack()
    {
        // checks level
        if (Upgrading.upg[2, 4] == 0)
        {
            // calls for rotating code function
            OrbRotating(Orb1);

            // Sets orb 1 to active
            Orb1.SetActive(true);
        }
        else if (Upgrading.upg[2, 4] == 1)
        {
            // Sets orb 1 to false and orb 2 to active
            // Also updates rotation around player
            OrbRotating(Orb2);

            // Each orb stage shows its own orb and hides only the orb of the stage before it.
            // Values of upg[2, 4] above 2 change nothing.
            Orb2.SetActive(true);
            Orb1.SetActive(false);
        }
        else if (Upgrading.upg[2, 4] == 2)
        {
            // Sets orb 2 to false and orb 3 to active
            // Also updates rotation around player
            OrbRotating(Orb3);

            Orb3.SetActive(true);
            Orb2.SetActive(false);
        }
    }

    // Orb rotating function to avoid code repetition
    private void OrbRotating(GameObject obj)
    {
        // makes code to assume that target vector doesn't exist yet
        Vector3 target = player.transform.position;
        // magic num to bring orbs above chracter's head
        target.y += 0.5f; 

        // Sets position to player 
        obj.transform.position = target;

        // Makes orb rotate around player counterclockwise 
        obj.transform.rotation *= Quaternion.Euler(0, 0, (360/6)*OrbitSpeed * Time.deltaTime);
    }

    // Dagger attack code
    public IEnumerator DaggerAttack()
    {
        // First shot pauses to make a appear after charater can witness it
        yield return new WaitForSeconds(0.5f);

        // Executes only if attack is enabled
        if (DaggerLevel != 0)
        {
            // Once started, this loop never exits. The restart below is reached only while
            // DaggerLevel is 0.
            while (true)
            {
                // for loop runs DaggerAmount times
                for (int i = 1; i <= DaggerAmount; i++)
                {
                    // Checks what type of dagger attack it is
                    if (Upgrading.upg[3, 5] == 0)
                    {
                        // The pattern comes from upg[3, 5]. Any value outside 0-4 fires nothing,
                        // but the 0.08 s and cooldown waits still happen.
                        DaggerDirection = 1;
                        // right
                        DaggerGo(dagger, 1, 0);
                    }
                    else if (Upgrading.upg[3, 5] == 1)
                    {
                        DaggerDirection = 2;
                        // right
                        DaggerGo(dagger, 1, 0);
                        // left
                        DaggerGo(dagger, -1, 0);
                    }
                    else if (Upgrading.upg[3, 5] == 2)
                    {
                        // Direction vectors are not normalized, so speed scales with their length.
                        // (0.75, -1) has length 1.25 and moves at 1.25 × 18 = 22.5 units per
                        // second, and (1, 1) at about 25.5.
                        DaggerDirection = 3;
                        // right-down
                        DaggerGo(dagger, 0.75f, -1);
                        // left- down
                        DaggerGo(dagger, -0.75f, -1);
                        // up
                        DaggerGo(dagger, 0, 1);
                    }
                    else if (Upgrading.upg[3, 5] == 3)
                    {
                        DaggerDirection = 4;
                        // right
                        DaggerGo(dagger, 1, 0);
                        // left
                        DaggerGo(dagger, -1, 0);
                        // up
                        DaggerGo(dagger, 0, 1);
                        // down
                        DaggerGo(dagger, 0, -1);
                    }
                    else if (Upgrading.upg[3, 5] == 4)
                    {
                        DaggerDirection = 8;
                        // right
                        DaggerGo(dagger, 1, 0);
                        // left
                        DaggerGo(dagger, -1, 0);
                        // up
                        DaggerGo(dagger, 0, 1);
                        // down
                        DaggerGo(dagger, 0, -1);
                        // right-up
                        DaggerGo(dagger, 1, 1);
                        // left-down
                        DaggerGo(dagger, -1, -1);
                        // left-up
                        DaggerGo(dagger, -1, 1);
                        // right-down
                        DaggerGo(dagger, 1, -1);
                    }

                    // Ability to shoot more than once per cycle
                    yield return new WaitForSeconds(0.08f);
                }
                // Damage cooldown
                yield return new WaitForSeconds(DaggerCooldown);
            }
        }
        // Polls again every 0.5 s until DaggerLevel becomes nonzero.
        StartCoroutine(DaggerAttack());
    }

    // Instantiates dagger object
    public void DaggerGo(GameObject obj, float x, float y)
    {
        // Instantiates dagger
        GameObject Instantiated = Instantiate(obj);

        // Rotated dagger
        Instantiated = RotateDagger(Instantiated, x, y);

        // Time cycle is set to 1 second
        float time = 1f;
        // Each dagger lives 1 s, so a straight dagger travels about DaggerSpeed units (18) before
        // it is destroyed.
        StartCoroutine(DestroyObj(Instantiated, time));

        // Calls for dagger first use
        StartDagger(Instantiated, x, y);
    }

    // Rotates dagger in scene, so it points in direction of where it's going to move
    public GameObject RotateDagger(GameObject obj, float x, float y)
    {
        // Get ObjectRotation
        Vector3 targetedRotation = obj.transform.rotation.eulerAngles;

        // Sets rotation based on coordinates; more coordinates, more directions to rotate
        if (x == 1 && y == 0)
        {
            // Each angle is the travel direction's angle minus 45 degrees. Right (0°) gives -45
            // and up (90°) gives 45, which implies the sprite points up-right at rotation 0.
            targetedRotation.z = -45;
        }
        else if (x == -1 && y == 0)
        {
            targetedRotation.z = 135;
        }
        else if (x == 0 && y == 1)
        {
            targetedRotation.z = 45;
        }
        else if (x == 0 && y == -1)
        {
            targetedRotation.z = -135;
        }
        else if (x == 1 && y == -1)
        {
            targetedRotation.z = 270;
        }
        else if (x == -1 && y == -1)
        {
            targetedRotation.z = 180;
        }
        else if (x == 1 && y == 1)
        {
            targetedRotation.z = 0;
        }
        else if (x == -1 && y == 1)
        {
            targetedRotation.z = 90;
        }
        else if (x == 0.75f && y == -1)
        {
            // Exact float comparison works here only because callers pass these same literals. A
            // vector that matches no branch keeps the template's rotation.
            targetedRotation.z = 240;
        }
        else if (x == -0.75f && y == -1)
        {
            targetedRotation.z = 180;
        }

        // Makes use of targetedRotation variable
        obj.transform.rotation = Quaternion.Euler(targetedRotation);

        // Rotation function returns obj (so it can be used after initial call of the function)
        return obj;
    }

    // Instantiated dagger movemet first use
    public void StartDagger(GameObject obj, float x, float y)
    {
        // Sets dagger-obj x,y coordinates
        Vector3 pos = player.transform.position;

        // Sets behind player (x+=) movement
        pos.x += x * 1.3f;
        // Sets onto player (y+=) movement
        pos.y += y * 1.3f;

        // z coordinate is set absolute due to sorting layers
        pos.z = -0.6f;

        // Sets prefab's position to the pos we had just created
        obj.transform.position = pos;
        // Shows prefab
        obj.SetActive(true);

        // Moves prefab further
        StartCoroutine(DaggerMove(obj, x, y));
    }

    // Move dagger second use
    public IEnumerator DaggerMove(GameObject obj, float x, float y)
    {
        // Checks if our dagger still exists (doesn't null function)
        if (obj != null)
        {
            // Makes assumption of current position
            Vector3 pos = obj.transform.position;
            
            // Speed refers to the DaggerSpeed value
            pos.x += DaggerSpeed * Time.deltaTime * x;
            pos.y += DaggerSpeed * Time.deltaTime * y;
            // A 0.001 s wait ends on the next frame at any normal frame rate, so the dagger steps
            // about once per frame. Each step starts a new coroutine, and the chain stops once the
            // destroyed object compares equal to null.
            obj.transform.position = pos;

            // Slow-down is added to avoid maximal allowed location redraws per second
            yield return new WaitForSeconds(0.001f);

            // Ability to move dagger (snowball effect until dagger gets to max distance & gets destroyed)
            StartCoroutine(DaggerMove(obj, x, y));
        }
    }

    // ------------------ 
    // Pulse attack
    // ------------------ 

    // Checks pulse level
    public void PulseAttack()
    {
        // The pulse object follows and damages on its own (FirePulseAI). This only toggles its
        // visibility from the level.
        if (PulseLevel != 0)
        {
            pulse.SetActive(true);
        }
        else
        {
            // Disables pulse object if unbought
            pulse.SetActive(false);
        }
    }


    // ------------------ 
    // Shot attack
    // ------------------ 

    // Shot attack code
    public IEnumerator ShotAttack()
    {
        // Pause at the beginning
        yield return new WaitForSeconds(0.5f);

        // Checks if attack is enabled
        if (ShotLevel != 0)
        {
            while (true)
            {
                // ShotAmount shots per cycle. Each gets a random heading from 0 to 360 degrees and
                // moves along its transform.up.
                for (int i = 1; i <= ShotAmount; i++)
                {
                    // Instantiates a shot prefab (copy)
                    GameObject Instantiated = Instantiate(shot);

                    // Sets shot prefab position to player's
                    Instantiated.transform.position = player.transform.position;

                    // Random range for ball rotation
                    // - in all directions (because of seekers (hurt)
                    float angle = Random.Range(0f, 360f);
                    // Essentaionally rotates vector around z axis to random angle
                    var targetedRotation = Quaternion.Euler(0, 0, angle);       
                    // Applies that rotation
                    Instantiated.transform.rotation = targetedRotation;

                    // Shows prefab
                    Instantiated.SetActive(true);

                    // Destruction cooldown
                    float time = 1f;
                    // A 1 s life at ShotSpeed 22 gives about 22 units of travel.
                    StartCoroutine(DestroyObj(Instantiated, time));

                    // Moves prefab (snowball effect until dagger gets to max distance & gets destroyed)
                    StartCoroutine(MoveShot(Instantiated));
                }

                // Damage / shot cooldown
                yield return new WaitForSeconds(ShotCooldown);
            }
        }
        // Creates a snowball of commands to ensure repeating event on code invokation.
        StartCoroutine(ShotAttack());
    }

    // Moves in direction of shot's rotation
    public IEnumerator MoveShot(GameObject obj)
    {
        // Direction is based on up of the sprite
        obj.transform.position += (obj.transform.up) * (ShotSpeed) * Time.deltaTime;

        // Chops movement to timestamp (milisec) to avoid max frame redraws during motion
        yield return new WaitForSeconds(0.001f);

        // Checks if obj exists
        if (obj != null)
        {
            // Ability to move shot (snowball effect until dagger gets to max distance & gets destroyed)
            StartCoroutine(MoveShot(obj));
        }
    }


    // ------------------ 
    // Rain attack
    // ------------------ 

    public IEnumerator RainAttack()
    {
        // Pause time at the beginning
        yield return new WaitForSeconds(0.5f);

        if (RainLevel != 0)
        {
            while (true)
            {
                // Waits for no reason (caps max redraws)
                float pause = 0.1f;
                // This 0.1 s tick is the only pause in the loop. Without it the loop would spawn
                // drops without ever yielding.
                yield return new WaitForSeconds(pause);
                for (int i = 0; i < RainPower; i++)
                {
                    // drops counts live drops. CountDropGone decrements it after the same lifetime
                    // used for Destroy, so the two stay in step.
                    drops++;

                    // Instantiates a rain prefab (copy)
                    GameObject Instantiated = Instantiate(LavaRain);

                    // Sets rain prefab position slightly higher, to mimic rain effect
                    float x = Random.Range(-17.0f, 30.0f);
                    // The x range is skewed right (-17 to 30) because the drops drift left as they
                    // fall. The y range spawns them 10 to 12 units above the player.
                    float y = Random.Range(10.0f, 12.0f);

                    // Gets starting point
                    Vector3 set_place = Instantiated.transform.position;

                    set_place.x = player.transform.position.x + x;
                    set_place.y = player.transform.position.y + y;

                    // Applies current position
                    Instantiated.transform.position = set_place;

                    // Rotation of drop
                    float angle = Random.Range(157.5f, 162.5f);
                    // An angle near 160 degrees turns transform.up to about (-0.34, -0.94). At
                    // RainSpeed 15 that is roughly 14 units down and 5 left per second.
                    var targetedRotation = Quaternion.Euler(0, 0, angle);       
                    Instantiated.transform.rotation = targetedRotation;

                    // Shows prefab
                    Instantiated.SetActive(true);


                    // Destruction cooldown
                    float time = Random.Range(1.0f, 2.5f);
                    // The random 1-2.5 s lifetime is shared with CountDropGone.
                    StartCoroutine(DestroyObj(Instantiated, time));
                    // Delays down number of elements
                    StartCoroutine(CountDropGone(time));


                    // Moves prefab (snowball effect until dagger gets to max distance & gets destroyed)
                    StartCoroutine(MoveRain(Instantiated));
                }
            }
        }
        // Creates a snowball of commands to ensure repeating event on code invokation.
        StartCoroutine(RainAttack());
    }

    // Moves in direction of shot's rotation
    public IEnumerator MoveRain(GameObject obj)
    {
        // Direction is based of up of the sprite
        obj.transform.position += (obj.transform.up) * (RainSpeed) * Time.deltaTime;

        // Chops movement to timestamp (milisec) to avoid max frame redraws during motion
        yield return new WaitForSeconds(0.001f);

        // Checks if obj exists
        if (obj != null)
        {
            // Ability to move shot (snowball effect until dagger gets to max distance & gets destroyed)
            StartCoroutine(MoveRain(obj));
        }
    }

    public IEnumerator CountDropGone(float time)
    {
        yield return new WaitForSeconds(time);
        // Runs once per spawned drop, time seconds after it was spawned.
        drops--;
    }




    // ------------------ 
    // Candy Bomb attack
    // ------------------ 


    public IEnumerator CandyBombAttack()
    {
       
        // Minimal deley to spawn attack
        yield return new WaitForSeconds(0.5f);

        if (CandyBombLevel != 0)
        {
            while (true)
            {
                for (int i = 0; i < CandyBombDrops; i++)
                {
                    // Instantiates a candy prefab (copy)
                    GameObject Explosion = Instantiate(candy_explosion);
                    // The explosion clone stays as instantiated until Explode_candy activates it
                    // on landing. The indicator is shown at once to mark the landing spot.
                    GameObject Indicator = Instantiate(candy_indicator);
                    float x = player.transform.position.x + Random.Range(-9.0f, 9.0f);
                    // The target lies within ±9 units horizontally and 1 to 7 units below the
                    // player.
                    float y = player.transform.position.y + Random.Range(-7.0f, -1.0f);

                    // Instantiates a candy prefab (copy)
                    GameObject Candy = Instantiate(candy);

                    // Sets candy origin at height and central position
                    float y_origin = player.transform.position.y + 1f;
                    float x_origin = player.transform.position.x;

                    // The candy is launched from 1 unit above the player's center.
                    Candy.transform.position = new Vector3(x_origin, y_origin, 0);
                    Explosion.transform.position = new Vector3(x, y, 0);
                    // The indicator sits 3 above the explosion. Move_candy adds the same 3 to its
                    // target, so the candy lands on the indicator.
                    Indicator.transform.position = new Vector3(x, y+3, 0);
                    Indicator.SetActive(true);

                    // The position is passed as a Vector3 copy, so changes to to_pos inside
                    // Move_candy do not move the explosion.
                    StartCoroutine(Move_candy(Explosion.transform.position, Candy, Explosion, Indicator));
                }

                // Damage / shot cooldown
                yield return new WaitForSeconds(CandyBombCooldown);
            }
        }
        
        // Recursive call makes attack happen indefinetly
        StartCoroutine(CandyBombAttack());
    }

    // Displays candy user bumbs make;
    // Like how haze bombs work in Counter-Strike
    private IEnumerator Move_candy(Vector3 to_pos, GameObject candy,
        GameObject explosion, GameObject indicator)
    {
        // Modifiers for a pretty candy
        to_pos.y += 3f;
        // The climb phase lasts while the candy still has more than 3/4 of this horizontal
        // distance left to cover.
        float init_delta_x = Mathf.Abs(to_pos.x - candy.transform.position.x);
        // Apex height is at least 5 above the player. With the player at y 0, a start at 1 and a
        // target at -1, the average is 0, so the apex is 5.
        float go_to_y = Mathf.Max((candy.transform.position.y + to_pos.y) / 2, player.transform.position.y + 5f);

        // Move candy to position; check for every pixel
        while (Vector3.Distance(to_pos, candy.transform.position) > 0.2f)
        {
            // Move candy to upper bound
            if (Mathf.Abs(to_pos.x - candy.transform.position.x) > init_delta_x * 3 / 4)
            {
                // Smooth candy motion on x axis
                Vector3 clone = candy.transform.position;
                // Each frame the candy climbs 1/30 of the remaining gap, easing out. Abs means
                // this is always upward.
                clone.y += Mathf.Abs(go_to_y - clone.y) / 30;
                candy.transform.position = clone;

                // Move candy directly to goal position
                candy.transform.position =
                    Vector3.MoveTowards(candy.transform.position,
                    new Vector3(to_pos.x, candy.transform.position.y, candy.transform.position.z),
                    candy_speed * Time.deltaTime);
            }
            // Move candy down
            else
            {
                // Move candy directly to goal position
                candy.transform.position =
                    Vector3.MoveTowards(candy.transform.position, to_pos,
                    candy_speed * Time.deltaTime* Mathf.Max(Mathf.Abs(go_to_y - candy.transform.position.y), 1f));
            }
            // One step per frame. The loop ends once the candy is within 0.2 units of the target.
            yield return null;
        }

        // Play explosion sound
        SoundFXManager.instance.PlaySoundFXClip(CandyExplosionSound, transform, 1f);

        // Destroy candy
        StartCoroutine(DestroyObj(candy, 0.1f));
        // Destroy candy location indicator
        StartCoroutine(DestroyObj(indicator, 0));
        // Explode candy
        Explode_candy(explosion);
    }

    private void Explode_candy(GameObject ist)
    {
        ist.SetActive(true);
        // The explosion shows for 0.65 s, during which CandyBombAI hits whatever enters it.
        StartCoroutine(DestroyObj(ist, 0.65f));
    }


    // ------------------ 
    // Common
    // ------------------ 

    // Destroy object function
    public IEnumerator DestroyObj(GameObject obj, float time)
    {
        // Empty function utilises debounce (one instance -> one destruction)
        yield return new WaitForSeconds(time);
        // Shared delayed destroy. Each call destroys exactly the object passed in, after the given
        // number of seconds.
        Destroy(obj);
    }

}
