/*
 * Runs the player character: keyboard movement with a timed dash, a camera that follows within
 * fixed bounds, health regeneration, levelling, and the per-frame health, XP and stat text. It
 * also holds the player's stats and upgrade state as static fields, along with static helpers for
 * damage, crits, XP drops and a hit flash, so these can be used without an instance. Start places
 * the player and starts the background coroutines. Update refreshes the UI, then checks for a
 * level-up and for death. FixedUpdate applies movement and clears the dash latch. A level-up
 * starts StartShuffle, which picks three distinct offers with Shuffle and then pauses the game
 * with the upgrade panels shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using TMPro;

public class Movement : MonoBehaviour
{
    //xp pickup
    public static GameObject xp;
    public static GameObject bigxp;

    public GameObject Camera;

    public GameObject PlayerBack;
    public GameObject PlayerEyes;
    //attack controller stuff
    public GameObject BaseAttack;
    public GameObject Shot;
    public GameObject rain;
    public GameObject ring;

    //health and xp bar UI
    public GameObject XpFill;
    /// <summary>
    /// The fill transforms are rescaled on x in DisplayBars, using the scales saved in Start as the
    /// full-bar width.
    /// </summary>
    public GameObject HpBarfill;
    public GameObject pause;
    public GameObject XpUnFill;
    public GameObject HpBarUnfill;
    private Vector3 XPPos;
    private Vector3 HPPos;
    private Vector3 HPScale;
    private Vector3 XPScale;

    //dash cooldown UI
    public GameObject DashSensor;

    //upgrading UI

    public GameObject BackgroundBlack;
    public GameObject Upgrade1;
    public GameObject Upgrade2;
    public GameObject Upgrade3;

    //all text
    public TMP_Text FullDisplay;
    public TMP_Text StatDisplay;
    public TMP_Text XpDisplay;
    public TMP_Text LevelDisplay;
    public TMP_Text FPSDisplay;
    public TMP_Text CoordsDisplay;
    public TMP_Text HpDisplay;
    public TMP_Text GeneralDisplay;

    //dash particles
    public GameObject DashParticles;

    //player stats
    public static float speed = 10f;
    public static float health = 100f;
    public static float maxhealth = 100f;
    public static float critmultiplier = 2f;
    /// <summary>
    /// Read as a percentage by crit: 1 means a roll of 1 on a 1..100 draw, i.e. 1%.
    /// </summary>
    public static float critchance = 1f;
    public static float regen = 1.0f;
    public static float defence = 0f;
    public static float xprange = 1.5f;
    public static float xpcount = 0f;
    /// <summary>
    /// XP needed for the next level; it grows in UpdateXp with integer arithmetic.
    /// </summary>
    private int LevelThreshold = 10;
    public static int LevelCounter = 1;
    public static bool Is_dead = false;

    //choosing upgrade
    public static int UpgradeCategory1 = 0;
    public static int UpgradeCategory2 = 0;
    public static int UpgradeCategory3 = 0;
    public static int UpgradeType1 = 0;
    public static int UpgradeType2 = 0;
    public static int UpgradeType3 = 0;

    //maximum types ov attacks
    private static int max_attacks = 5;

    //number wich determines regenarion
    public int regenmultiplier = 1;

    /// <summary>
    /// Raised by TakeDamage by twice the damage taken, at most 100 per hit.
    /// </summary>
    public static int Damage_aura = 0;

    private static Color aura;

    /// <summary>
    /// Set on level-up; while true, UpdateXp will not start another level-up, even if xpcount is
    /// still above the threshold.
    /// </summary>
    public static bool IsUpgrading = false;
    
    public bool DoHeal;

    public AudioClip LevelUP;

    //chat manager
    public GameObject chat_manager;

    //dash
    public bool DoDash;
    //dash key pressed since the last physics step
    private bool DashPressed;
    public static float DashCooldown = 3f;
    public static float DashSpeed = 2f;
    public static float DashDuration = 0.2f;

    /// <summary>
    /// Speed actually used by CharacterMove: speed normally, speed*DashSpeed during a dash (e.g.
    /// 10*2 = 20).
    /// </summary>
    public float techspeed;

    //movement
    private Vector3 movement;

    private void Start()
    {
        //load with speed
        techspeed = speed;

        // Must run before anything reads the upgrade table Upgrading.upg used by Shuffle.
        Upgrading.Reset_Abilities();

        // GameObject.Find does not return inactive objects, so the templates are looked up first
        // and only then deactivated.
        xp = GameObject.Find("xp");
        bigxp = GameObject.Find("bigxp");
        xp.SetActive(false);
        bigxp.SetActive(false);

        XPPos = XpFill.transform.position;
        HPPos = HpBarfill.transform.position;
        HPScale = HpBarfill.transform.localScale;
        XPScale = XpFill.transform.localScale;
        StartCoroutine(FPS());
        StartCoroutine(Coords());
        StartCoroutine(RegenHealth());

        // Random.Range with int bounds excludes the maximum, so x is -30..29 and y is -12..11.
        int randx = UnityEngine.Random.Range(-30, 30);
        int randy = UnityEngine.Random.Range(-12, 12);
        Vector3 start_pos = new Vector3(randx, randy, 0f);
        gameObject.transform.position = start_pos;
        // Marks a plus-shaped set of five Decorations cells around the start point, with both
        // coordinates shifted by Dec_Eq to form array indices.
        NdMapGenerator.Decorations[randx + NdMapGenerator.Dec_Eq, randy + NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[randx + 1 + NdMapGenerator.Dec_Eq, randy + NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[randx - 1 + NdMapGenerator.Dec_Eq, randy + NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[randx + NdMapGenerator.Dec_Eq, randy - 1 + NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[randx + NdMapGenerator.Dec_Eq, randy + 1 + NdMapGenerator.Dec_Eq] = 1;

        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null)
        {
            // More solver iterations, continuous collision detection and interpolation, applied to
            // whatever Rigidbody is present; all of it is skipped if there is none.
            rb.solverIterations = 10;
            rb.solverVelocityIterations = 10;
            rb.collisionDetectionMode = CollisionDetectionMode.Continuous;
            rb.interpolation = RigidbodyInterpolation.Interpolate;
        }

        Collider col = GetComponent<Collider>();
        if (col != null)
        {
            // A new material with fixed friction and bounciness replaces the collider's material.
            PhysicMaterial physMat = new PhysicMaterial();
            physMat.dynamicFriction = 0.6f;
            physMat.staticFriction = 0.6f;
            physMat.bounciness = 0.2f;

            col.material = physMat;

        }
    }

    private void Update()
    {
        //display bars
        DisplayBars();
        StatsDisplay();
        UpdateXp();
        // Update runs per frame and FixedUpdate per physics step, so a press is latched here until
        // FixedUpdate clears it; presses while timeScale is 0 (the upgrade screen) are ignored.
        DashPressed |= Input.GetKeyDown(KeyCode.Space) && Time.timeScale > 0f;
        //check death
            if (Movement.health <= 0f && !Is_dead)
            {
                StartCoroutine(DeathAnim());
            }

            // Runs every frame, so the stored records track the current run as it goes.
            SetHighScore();
    }

    private IEnumerator DeathAnim()
    {
        // Shows the death text and moves the player and camera to a fixed spot, enlarges both,
        // waits 7 seconds and then loads "Main Screen".
        GeneralDisplay.SetText("You died! Better luck next time.\nSurvived for: "+(EnemyManager.waves).ToString()+" waves",true);
        Vector3 fontscale = GeneralDisplay.transform.localScale;
        fontscale.x*=1.15f;
        fontscale.y*=1.15f;
        GeneralDisplay.transform.localScale = fontscale;
        health = 0f;
        Vector3 cur_pos = transform.position;
        cur_pos.y = -350f;
        cur_pos.z = 2f;
        cur_pos.x = 0f;
        transform.position = cur_pos;
        cur_pos.y = -348f;
        cur_pos.z = 0f;
        Camera.transform.position = cur_pos;
        Vector3 playersize = gameObject.transform.localScale;
        playersize.x*=1.35f;
        playersize.y*=1.35f;
        gameObject.transform.localScale = playersize;
        Is_dead = true;
        yield return new WaitForSeconds(7f);
        SceneManager.LoadScene("Main Screen");
    }

    private void SetHighScore()
    {
        // GetInt returns 0 when a key was never saved, so the first run's values always win. Waves
        // are stored minus one; e.g. during wave 4 the score becomes 3.
        int hs = PlayerPrefs.GetInt("highscore");
        int ht = PlayerPrefs.GetInt("hightime");
        if (EnemyManager.waves - 1 > hs)
        {
            hs = EnemyManager.waves - 1;
        }
        if (TimeManager.ActualTime > ht)
        {
            ht = TimeManager.ActualTime;
        }
        PlayerPrefs.SetInt("highscore",hs);
        PlayerPrefs.SetInt("hightime",ht);
    }

    private void FixedUpdate()
    {
        //unfreeze
        if (!chat_manager.activeSelf && !Is_dead)
        {
            CharacterMove();
        }

        //camera
        if (!Is_dead)
        {   
            CameraMove();
        }
        DashPressed = false;
    }

    /// <summary>
    /// Picks one upgrade offer by rejection sampling and stores it in slot `type` (1..3). Each pass
    /// rolls a category, then a type inside it. If that type has reached its cap, continue rerolls
    /// both the category and the type. An attack's type 1 is offered only while that attack is not
    /// yet owned, and only while fewer than max_attacks are owned.
    /// </summary>
    public static void Shuffle(int type){
        int cat;
        int ty=0;
        while (true){
            // percent lies in [1,100): about 20% goes to category 1 and 5% to category 6. Category
            // 2 gets the band from 25 up to 25 + 12*(6 - AttackNumber); e.g. 1 attack gives 25..85
            // and 5 attacks give 25..37. The rest goes to attacks.
            float percent = UnityEngine.Random.Range(1f,100f);
            if (percent <= 20.0f){
                cat = 1;
            }
            else if (percent <= 25.0f)
            {
                cat = 6;
            }
            else
            {
                float additional = 6 - IconManager.AttackNumber;
                if (percent <= 25+additional*12)
                {
                    cat = 2;
                }

                else
                {
                    // Below the attack limit, any attack category in Attack_idx can be drawn,
                    // including ones not owned. At the limit, only the owned entries
                    // AttacksList[1..AttackNumber] can be drawn.
                    if (IconManager.AttackNumber<max_attacks){
                        int attIdx = UnityEngine.Random.Range(0,IconManager.Attack_idx.Length);
                        cat = IconManager.Attack_idx[attIdx];
                    }
                    else{
                        int attIdx = UnityEngine.Random.Range(1,IconManager.AttackNumber+1);
                        cat = IconManager.AttacksList[attIdx];
                    }
                }
            }

            // The int max is exclusive, so category 1 types are 1..7. For attack categories, type
            // 1 (acquiring the attack) is the only choice until upg[c,1] is set, and after that
            // only the higher types can come up.
            if (cat==1){
                ty = UnityEngine.Random.Range(1,8);
            }

            else if (cat==2){
                ty = UnityEngine.Random.Range(1,5);
            }

            else if (cat==3){
                if (Upgrading.upg[3,1]==0){
                    ty = 1;
                }
                else{
                    ty = UnityEngine.Random.Range(2,6);
                }
            }

            else if (cat==4){
                if (Upgrading.upg[4,1]==0){
                    ty = 1;
                }
                else{
                    ty = UnityEngine.Random.Range(2,6);
                }
            }

            else if (cat==5){
                if (Upgrading.upg[5,1]==0){
                    ty = 1;
                }
                else{
                    ty = UnityEngine.Random.Range(2,5);
                }
            }

            else if (cat==6){
                ty = UnityEngine.Random.Range(1,3);
            }

            else if (cat==7){
                if (Upgrading.upg[7,1]==0){
                    ty = 1;
                }
                else{
                    ty = UnityEngine.Random.Range(2,5);
                }
            }

            else if (cat==8){
                if (Upgrading.upg[8,1]==0){
                    ty = 1;
                }
                else{
                    ty = UnityEngine.Random.Range(2,6);
                }
            }

            // The per-type caps compare against the counts in Upgrading.upg; a capped pick loops
            // back instead of leaving.
            if (cat==1){
                if (ty==4 && Upgrading.upg[1,4]>=14){
                    continue;
                }
                if (ty==5 && Upgrading.upg[1,5]>=12){
                    continue;
                }
                if (ty==7 && Upgrading.upg[1,7]>=10){
                    continue;
                }
                break;
            }

            else if (cat==2){
                if (ty==1 && Upgrading.upg[2,1]>=5){
                    continue;
                }
                if (ty==2 && Upgrading.upg[2,2]>=4){
                    continue;
                }
                if (ty==3 && Upgrading.upg[2,3]>=3){
                    continue;
                }
                if (ty==4 && Upgrading.upg[2,4]>=2){
                    continue;
                }
                break;
            }

            else if (cat==3){
                if (ty==1 && (Upgrading.upg[3,1]>=1 || IconManager.AttackNumber>=max_attacks)){
                    continue;
                }
                if (ty==2 && Upgrading.upg[3,2]>=4){
                    continue;
                }
                if (ty==3 && Upgrading.upg[3,3]>=2){
                    continue;
                }
                if (ty==4 && Upgrading.upg[3,4]>=4){
                    continue;
                }
                if (ty==5 && Upgrading.upg[3,5]>=4){
                    continue;
                }
                break;
            }

            else if (cat==4){
                if (ty==1 && (Upgrading.upg[4,1]>=1 || IconManager.AttackNumber>=max_attacks)){
                    continue;
                }
                if (ty==2 && Upgrading.upg[4,2]>=4){
                    continue;
                }
                if (ty==3 && Upgrading.upg[4,3]>=4){
                    continue;
                }
                if (ty==4 && Upgrading.upg[4,4]>=3){
                    continue;
                }
                if (ty==5 && Upgrading.upg[4,5]>=3){
                    continue;
                }
                break;
            }

            else if (cat==5){
                if (ty==1 && (Upgrading.upg[5,1]>=1 || IconManager.AttackNumber>=max_attacks)){
                    continue;
                }
                if (ty==2 && Upgrading.upg[5,2]>=4){
                    continue;
                }
                if (ty==3 && Upgrading.upg[5,3]>=6){
                    continue;
                }
                if (ty==4 && Upgrading.upg[5,4]>=4){
                    continue;
                }
                break;
            }

            else if (cat==6){
                if (ty==1 && Upgrading.upg[6,1]>=3){
                    continue;
                }
                if (ty==2 && Upgrading.upg[6,2]>=3){
                    continue;
                }
                break;
            }

            else if (cat==7){
                if (ty==1 && (Upgrading.upg[7,1]>=1 || IconManager.AttackNumber>=max_attacks)){
                    continue;
                }
                if (ty==2 && Upgrading.upg[7,2]>=6){
                    continue;
                }
                if (ty==3 && Upgrading.upg[7,3]>=4){
                    continue;
                }
                if (ty==4 && Upgrading.upg[7,4]>=4){
                    continue;
                }
                break;
            }

            else if (cat==8){
                if (ty==1 && (Upgrading.upg[8,1]>=1 || IconManager.AttackNumber>=max_attacks)){
                    continue;
                }
                if (ty==2 && Upgrading.upg[8,2]>=5){
                    continue;
                }
                if (ty==3 && Upgrading.upg[8,3]>=4){
                    continue;
                }
                if (ty==4 && Upgrading.upg[8,4]>=3){
                    continue;
                }
                if (ty==5 && Upgrading.upg[8,5]>=2){
                    continue;
                }
                break;
            }
        }

        // A slot outside 1..3 computes an offer but stores nothing.
        if (type==1){
            UpgradeCategory1 = cat;
            UpgradeType1 = ty;
        }
        else if (type==2){
            UpgradeCategory2 = cat;
            UpgradeType2 = ty;
        }
        else if (type==3){
            UpgradeCategory3 = cat;
            UpgradeType3 = ty;
        }
    }

    /// <summary>
    /// Rerolls all three slots until no two share the same category and type, then pauses by
    /// setting timeScale to 0 and shows the three upgrade panels over a black background, hiding
    /// the pause control.
    /// </summary>
    public IEnumerator StartShuffle()
    {
        Shuffle(1);
        Shuffle(2);
        Shuffle(3);
        while (((UpgradeCategory1==UpgradeCategory2) && (UpgradeType1==UpgradeType2)) || ((UpgradeCategory2==UpgradeCategory3) && (UpgradeType2==UpgradeType3)) || ((UpgradeCategory3==UpgradeCategory1) && (UpgradeType3==UpgradeType1))){
            Shuffle(1);
            Shuffle(2);
            Shuffle(3);
        }
        // Yields once before pausing, so the panels appear only after this frame's update has run.
        yield return new WaitForSeconds(0.001f);
        BackgroundBlack.SetActive(true);
        Time.timeScale = 0f;
        Upgrade1.SetActive(true);
        Upgrade2.SetActive(true);
        Upgrade3.SetActive(true);
        pause.SetActive(false);
        
    }



    public void UpdateXp(){
        // The overflow carries over: with threshold 10, 13 XP leaves 3. The threshold grows by
        // threshold*(10 - threshold/51)/100 in integer steps, e.g. 10→11, 100→109. Once
        // threshold/51 reaches 10 the growth is 0, e.g. 509→514, and it then stays at 514.
        if (xpcount >= this.LevelThreshold && !IsUpgrading)
        {
            IsUpgrading = true;
            xpcount-=this.LevelThreshold;
            this.LevelThreshold+=this.LevelThreshold*(10-this.LevelThreshold/51)/100;
            LevelCounter+=1;
            //sound
            SoundFXManager.instance.PlaySoundFXClip(LevelUP, transform, 0.6f);
            StartCoroutine(StartShuffle());
            // Clears any dash speed boost that was active at the moment of the level-up.
            techspeed = speed;

        }
    }

    private void StatsDisplay(){
        // Rebuilt every frame from the static attack values and the current scale of the attack
        // objects; several values are rounded to 2 decimals through decimal. Orb count is
        // upg[2,4]+1.
        FullDisplay.SetText("Candy Bomb Damage: "+AttackController.CandyBombDamage.ToString()+"\nCandy Bomb Cooldown: "+AttackController.CandyBombCooldown.ToString()+"\nCandy Bomb Drops: "+AttackController.CandyBombDrops.ToString()+"\n\nFire Ring Size: "+ring.transform.localScale.x.ToString()+"\nFire Ring Power: "+AttackController.FirePulsePower.ToString()+"\nFire Ring Damage: "+AttackController.FirePulseDamage.ToString()+"\n\nRain Size: "+rain.transform.localScale.x.ToString()+"\nRain Intensity: "+((AttackController.RainPower)*10f).ToString()+"drops/s\nRain speed: "+((AttackController.RainSpeed)).ToString()+"m/s\nRain damage: "+AttackController.RainDamage.ToString()+"\n\nShot size: "+Shot.transform.localScale.x.ToString()+"\nShot Cooldown: "+AttackController.ShotCooldown.ToString()+"s"+"\nShot Amount: "+(AttackController.ShotAmount).ToString()+"\nShot Damage: "+(AttackController.ShotDamage).ToString()+"\n\nDagger Directions: "+(AttackController.DaggerDirection).ToString()+"\nDagger Pulses: "+(AttackController.DaggerAmount).ToString()+"\nDagger Cooldown: "+Decimal.Round((decimal)AttackController.DaggerCooldown,2).ToString()+"s"+"\nDagger Damage: "+Decimal.Round((decimal)AttackController.DaggerDamage,2).ToString()+"\n\nOrb Count: "+(Upgrading.upg[2,4]+1).ToString()+"\nOrb Speed: "+(Decimal.Round((decimal)AttackController.OrbitSpeed,2).ToString())+"m/s\nOrb Size: "+(Decimal.Round((decimal)BaseAttack.transform.localScale.x,2).ToString())+"\nOrb Damage: "+(AttackController.OrbitDamage).ToString()+"\n",true);
        StatDisplay.SetText("Speed: "+(Decimal.Round((decimal)Movement.speed,2).ToString())+"m/s\n\nRegen: "+Movement.regen.ToString()+"hp/s\n\nMax Health: "+Movement.maxhealth.ToString()+"hp\n\nCrit Chance : "+Decimal.Round((decimal)Movement.critchance,2).ToString()+"%\n\nCrit Multiplier : "+Decimal.Round((decimal)Movement.critmultiplier,2).ToString()+"x\n\nDefence: "+Movement.defence.ToString()+"\n\nMagnetism: "+Movement.xprange.ToString()+" m",true);
        var xp = Movement.xpcount.ToString() + "/" + this.LevelThreshold.ToString();
        XpDisplay.SetText("Xp: " + xp, true);
        var hp = Movement.health.ToString();
        HpDisplay.SetText(hp, true);
        //display levels
        var level = Movement.LevelCounter.ToString();
        LevelDisplay.SetText(level, true);
        // Three- and four-digit levels get smaller fonts so they fit; below 100 the font size is
        // left as is.
        if (Movement.LevelCounter >= 1000){
            LevelDisplay.fontSize = 15;
        }
        else if (Movement.LevelCounter >= 100)
        {
            LevelDisplay.fontSize = 18;
        }

        //display dash partices
        if (DoDash){
            DashParticles.SetActive(false);
        }
        else{
            DashParticles.SetActive(true);
        }
    }
    private void CharacterMove()
    {
        //initialize vars
        float hori = Input.GetAxis("Horizontal");
        float verti = Input.GetAxis("Vertical");

        // GetKeyDown is also checked here, besides the latch set in Update; either one starts a
        // dash, and only when no dash or cooldown is running.
        if ((Input.GetKeyDown(KeyCode.Space) || DashPressed) && !DoDash){
            DoDash = true;
            techspeed = speed*DashSpeed;
            StartCoroutine(StopDash());
        }

        // Showing the back and hiding the eyes while moving up makes the sprite face away from the
        // camera.
        if (verti > 0)
        {
            PlayerBack.SetActive(true);
            PlayerEyes.SetActive(false);
        }
        else
        {
            PlayerBack.SetActive(false);
            PlayerEyes.SetActive(true); 
        }
        movement = new Vector3(hori, verti, 0f);
        // Keeps diagonal input from being faster: (1,1) has magnitude 1.414 and becomes
        // (0.707,0.707). Analog input below 1 keeps its partial speed.
        if (movement.magnitude >= 1.0f) {
            movement.Normalize();
        }
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        transform.Translate(movement * this.techspeed * Time.deltaTime);
    }

    /// <summary>
    /// The camera follows the player on x and y, clamped to fixed bounds, at z = -5; past an edge
    /// the player moves but the camera stays put.
    /// </summary>
    private void CameraMove(){
        Vector3 cur_pos = transform.position;
        //check if position is in borders
        if (cur_pos.y > 75.0f)
        {
            cur_pos.y = 75.0f;
        }
        if (cur_pos.y < -75.75)
        {
            cur_pos.y = -75.75f;
        }
        if (cur_pos.x > 189.75)
        {
            cur_pos.x = 189.75f;
        }
        if (cur_pos.x < -190.75)
        {
            cur_pos.x = -190.75f;
        }
        cur_pos.z = -5f;
        Camera.transform.position = cur_pos;
    }

    /// <summary>
    /// After DashDuration the speed returns to normal, and then the cooldown runs. Each frame, the
    /// sensor width is set to 45*(1 - remaining/cooldown), e.g. 1.5 s left of 3 gives 22.5. DoDash
    /// is cleared only when the countdown ends.
    /// </summary>
    private IEnumerator StopDash(){
        //wait for the player to stop dashing
        yield return new WaitForSeconds(DashDuration);
        techspeed = speed;
        float time = DashCooldown;
        while (time>0){
            // Waiting for the last frame's deltaTime makes roughly one iteration per frame, each
            // taking away about one frame's time.
            RectTransform sensor = DashSensor.GetComponent<RectTransform>();
            Vector2 siz = sensor.sizeDelta;
            siz.x = 45.0f-time/DashCooldown*45.0f;
            sensor.sizeDelta = siz;
            float cur_time = Time.deltaTime;
            yield return new WaitForSeconds(cur_time);
            time-=cur_time;
        }
        DoDash = false;
    }

    private void DisplayBars(){
        Vector3 xpsize = XpFill.transform.localScale;
        // The ratio is capped at 1 so the bar never grows past full width, e.g. 5/10 XP gives half
        // of XPScale.x.
        xpsize.x = Math.Min(1,Movement.xpcount/this.LevelThreshold)*XPScale.x;
        XpFill.transform.localScale = xpsize;
        Vector3 hpsize = HpBarfill.transform.localScale;
        hpsize.x = Math.Min(1,health/maxhealth)*HPScale.x;
        HpBarfill.transform.localScale = hpsize;
    }


    
    /// <summary>
    /// Static, so the caller must run it through some MonoBehaviour's StartCoroutine. It flashes
    /// the victim's material to 70% alpha and back twice, 0.1 s per step (0.4 s in all). The null
    /// checks after each wait stop it if the object was destroyed in between, since destroyed Unity
    /// objects compare equal to null.
    /// </summary>
    public static IEnumerator DamageTaken(GameObject victim)
    {
        // Change the victim's material color to indicate damage
        Renderer renderer = victim.GetComponent<Renderer>();
        if(renderer != null){
            Color VictimColor = renderer.material.color;
            for (int i = 0; i < 2; i++)
            {
                if(renderer == null) break;
                VictimColor.a = 0.7f;
                renderer.material.color = VictimColor;
                yield return new WaitForSeconds(0.1f);

                if (renderer == null) break;

                VictimColor.a = 1f;
                renderer.material.color = VictimColor;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Splits amount into big orbs of 5 plus small ones for the rest, e.g. 13 gives 2 big and 3
    /// small. Each orb is placed within ±1.1 of pos on x and y at z = -0.6. Clones copy the
    /// inactive template, so each must be activated.
    /// </summary>
    public static void SpawnXP(int amount, Vector3 pos){
        int x1 = amount%5;
        int x2 = amount/5;
        for (int i=1; i<=x1; i++){
            float rand_x = UnityEngine.Random.Range(-1.1f,1.1f);
            float rand_y = UnityEngine.Random.Range(-1.1f,1.1f);
            GameObject xpgive = Instantiate(xp, new Vector3(pos.x+rand_x,pos.y+rand_y,-0.6f), xp.transform.rotation);
            xpgive.SetActive(true);
        }
        for (int i=1; i<=x2; i++){
            float rand_x = UnityEngine.Random.Range(-1.1f,1.1f);
            float rand_y = UnityEngine.Random.Range(-1.1f,1.1f);
            GameObject xpgive = Instantiate(bigxp, new Vector3(pos.x+rand_x,pos.y+rand_y,-0.6f), bigxp.transform.rotation);
            xpgive.SetActive(true);
        }
    }

    /// <summary>
    /// Each tick heals regenmultiplier hp, capped at maxhealth, then waits regenmultiplier/regen
    /// seconds, which keeps the rate at regen hp/s. When that wait drops below 0.02 s the
    /// multiplier is raised; e.g. regen 100 gives 0.01 s, then the next tick waits 0.02 s and heals
    /// 2 hp.
    /// </summary>
    public IEnumerator RegenHealth(){
        if (health < maxhealth){
            health = Mathf.Min(health + regenmultiplier, maxhealth);
        }
        yield return new WaitForSeconds((1/regen)*regenmultiplier);
        if ((1/regen)*regenmultiplier < 0.02f){
            regenmultiplier+=1;
        }

        // Each tick starts a new coroutine rather than looping.
        StartCoroutine(RegenHealth());
    }


    public static float crit(){
        // The int max is exclusive, so rnd is 1..100. With critchance 25, rolls 1..25 return
        // critmultiplier.
        int rnd = UnityEngine.Random.Range(1,101);
        if (rnd<=critchance){
            return critmultiplier;
        }
        else{
            return 1f;
        }
    }

    public static void TakeDamage(float dmg){
        // Defence is a flat reduction floored at 0, e.g. 12 damage with 5 defence gives 7. The
        // aura gain truncates first, so 7.9 counts as 7 and adds 14.
        float real_dmg = Mathf.Max(0f, dmg - defence);
        health-=real_dmg;
        Damage_aura += Math.Min(2*(int)real_dmg,100);
    }

    //fps
    private IEnumerator FPS()
    {
        while(true)
        {
            // Instant frame rate from the last frame's unscaled time, sampled once per second and
            // not averaged.
            count = 1f/Time.unscaledDeltaTime;
            FPSDisplay.SetText(Decimal.Round((decimal)count,0).ToString()+" fps", true);
            yield return new WaitForSeconds(1.0f);
        }
    }

    //coords
    private IEnumerator Coords()
    {
        while(true)
        {
            // Position rounded to whole units, refreshed every 0.1 s.
            CoordsDisplay.SetText("X: "+Decimal.Round((decimal)gameObject.transform.position.x, 0).ToString()+"  Y: "+Decimal.Round((decimal)gameObject.transform.position.y, 0).ToString(), true);
            yield return new WaitForSeconds(0.1f);
        }
    }
    
    //count for fps
    private float count;
}
