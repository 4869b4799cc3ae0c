/*
 * Holds the run-wide upgrade state and drives the upgrade choice cards. Reset_Abilities puts the
 * static stats on Movement, AttackController and the other managers back to their starting values
 * and zeroes the pick-count table. Each card instance copies its category and type from one of
 * Movement's three slot pairs every frame, chosen by the card's tag, and shows the matching title
 * and description. When a card's Ugrade is called, it dispatches on the category to a handler that
 * changes stats or object scales, counts the pick in upg, then hides all cards and resumes play.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class Upgrading : MonoBehaviour
{
    /// <summary>
    /// Pick counter indexed [category, type], incremented once per chosen card. Being static, it is
    /// shared by every card and keeps its counts across scene loads until MakeArrayZero runs.
    /// Categories handled here are 1–8 and types 1–7, so most cells stay zero.
    /// </summary>
    public static int[,] upg = new int[105, 105];

    /// <summary>
    /// The three orbit objects. A scale pick copies Orb1's grown scale to all three, so they stay
    /// the same size.
    /// </summary>
    public GameObject Orb1;
    public GameObject Orb2;
    public GameObject Orb3;
    public GameObject Upgrade;
    /// <summary>
    /// Objects whose localScale is grown in place by size picks. Reset_Abilities does not touch
    /// their scale.
    /// </summary>
    public GameObject shot;
    public GameObject rain;
    public GameObject pulse;
    public GameObject candybomb_exp;

    /// <summary>
    /// The three choice cards. Every card hides all three after a pick, whichever one was chosen.
    /// </summary>
    public GameObject Upgrade1;
    public GameObject Upgrade2;
    public GameObject Upgrade3;

    /// <summary>
    /// Rewritten every frame by ShowText from the current category and type.
    /// </summary>
    public TMP_Text UpTitle;
    public TMP_Text UpDesc;

    /// <summary>
    /// Restored after a pick: the dark backdrop is hidden and the pause object is shown again.
    /// </summary>
    public GameObject BackgroundBlack;
    public GameObject pause;


    /// <summary>
    /// The pair this card offers. Update overwrites both each frame when the tag is Upgrade1,
    /// Upgrade2 or Upgrade3; under any other tag they keep whatever was set in the inspector.
    /// </summary>
    public int UpgradeCategory;
    public int UpgradeType;

    /// <summary>
    /// Starts at 0.45 and grows by 0.11 per Fire Ring Size pick, so two picks give 0.67;
    /// Reset_Abilities sets it back to 0.45.
    /// </summary>
    public static float ringoffset = 0.45f;

    /// <summary>
    /// Sets all 105×105 pick counts to zero; Reset_Abilities calls it so a new run starts with no
    /// recorded picks.
    /// </summary>
    public static void MakeArrayZero()
    {
        for(int i = 0; i<105; i++)
        {
            for(int j = 0; j<105; j++)
            {
                Upgrading.upg[i,j] = 0;
            }
        }
    }

    /// <summary>
    /// Restores every static stat this class upgrades, plus level, XP, wave, time and attack-slot
    /// state. Static fields outlive scene loads, so without this call a new run would inherit the
    /// previous run's values.
    /// </summary>
    public static void Reset_Abilities() {

        // Main Abilities
        Movement.speed = 10f;
        Movement.health = 100f;
        Movement.maxhealth = 100f;
        Movement.critmultiplier = 2f;
        Movement.critchance = 1f;
        Movement.regen = 1f;
        Movement.defence = 0f;
        Movement.xprange = 1.5f;
        XpAI.xpspeed = 10f;
        // Pick counts are cleared alongside the stats they describe, so the two stay consistent.
        Upgrading.MakeArrayZero();

        // Dagger Abilities

        AttackController.DaggerDirection = 0f;
        AttackController.DaggerLevel = 0;
        AttackController.DaggerDamage = 3f;
        AttackController.DaggerAmount = 3f;
        AttackController.DaggerCooldown = 2.5f;
        AttackController.DaggerSpeed = 18f;

        //Orbit Abilities

        AttackController.OrbitDamage = 10f;
        AttackController.OrbitSpeed = 4f;

        // Shot Abilities
        AttackController.ShotLevel = 0;
        AttackController.ShotDamage = 28f;
        AttackController.ShotAmount = 1f;
        AttackController.ShotCooldown = 8f;
        AttackController.ShotSpeed = 22f;

        // Rain Abilities
        AttackController.RainLevel = 0;
        AttackController.RainDamage = 0.6f;
        AttackController.RainSpeed = 15f;
        AttackController.RainPower = 4f;

        //Active Abilities
        Movement.DashCooldown = 3f;
        Movement.DashSpeed = 2f;
        Movement.DashDuration = 0.2f;

        // Fire Pulse Attack
        AttackController.PulseLevel = 0;
        AttackController.FirePulseDamage = 1.5f;
        AttackController.FirePulsePower = 0.2f;
        // ringoffset is put back here, but the pulse object's scale is not reset in this method.
        Upgrading.ringoffset = 0.45f;

        // Candybomb Abilities
        AttackController.CandyBombLevel = 0;
        AttackController.CandyBombDamage = 20f;
        AttackController.CandyBombCooldown = 4f;
        AttackController.CandyBombDrops = 1;

        // TimeManager
        TimeManager.time = 0.5f;
        EnemyManager.waves = 0;

        // Day Night Cycle
        DayNightCycleManager.time = true;

        // Clears every attack slot. Unlock handlers below write an icon id into AttacksList at
        // AttackNumber, which is set back to 1 just after.
        for( int i = 0; i < IconManager.AttacksList.Length; i++ )
        {
            IconManager.AttacksList[i] = 0;
        }

        Movement.xpcount = 0;
        Movement.LevelCounter = 1;
        IconManager.AttackNumber = 1;
        Movement.Is_dead = false;
        Movement.IsUpgrading = false;
        // Sets the time scale back to 1 so a run started while time was stopped does not begin
        // paused.
        Time.timeScale = 1f;

        Movement.Damage_aura = 0;
        // Clears every Decorations element to its type's default value.
        System.Array.Clear(NdMapGenerator.Decorations, 0, NdMapGenerator.Decorations.Length);
    }

    /// <summary>
    /// The tag decides which of Movement's three slot pairs feeds this card. Reading them every
    /// frame means a fresh roll is shown without any extra call.
    /// </summary>
    public void Update()
    {
        if (gameObject.CompareTag("Upgrade1")) {

            UpgradeCategory = Movement.UpgradeCategory1;
            UpgradeType = Movement.UpgradeType1;

        } else if (gameObject.CompareTag("Upgrade2")) {

            UpgradeCategory = Movement.UpgradeCategory2;
            UpgradeType = Movement.UpgradeType2;

        } else if (gameObject.CompareTag("Upgrade3")) {

            UpgradeCategory = Movement.UpgradeCategory3;
            UpgradeType = Movement.UpgradeType3;

        }
        
        // Text is refreshed every frame, even when the pair has not changed.
        ShowText();
    }

    /// <summary>
    /// Maps the current pair to display text: category 1 main stats, 2 orbs, 3 daggers, 4
    /// powershot, 5 rain, 6 dash, 7 fire ring, 8 candy bomb, matching Ugrade's dispatch. For
    /// example, category 7 with type 2 shows "Fire Ring Size". A pair with no branch leaves the
    /// previous text in place.
    /// </summary>
    public void ShowText()
    {

        if (UpgradeCategory == 1)
        {
            if (UpgradeType == 1)
            {
                UpTitle.SetText("Max Health");
                UpDesc.SetText("Increases your health by 20%");
            }
            else if (UpgradeType == 2)
            {
                UpTitle.SetText("Speed");
                UpDesc.SetText("Increases your speed by 0.25 m/s");
            }
            else if (UpgradeType == 3)
            {
                UpTitle.SetText("Health Regen");
                UpDesc.SetText("Increases your health regeneration by 20%");
            }
            else if (UpgradeType == 4)
            {
                UpTitle.SetText("Crit Hit Rate");
                UpDesc.SetText("Increases your critical hit chance by 1%");
            }
            else if (UpgradeType == 5)
            {
                UpTitle.SetText("Crit Hit Damage");
                UpDesc.SetText("Increases your critical hit damage multiplier by 0.1x");
            }
            else if (UpgradeType == 6)
            {
                UpTitle.SetText("Defense");
                UpDesc.SetText("Increases your defense by 3");
            }
            else if (UpgradeType == 7)
            {
                UpTitle.SetText("Magnetism");
                UpDesc.SetText("Increases your Magnetism by 0.25 m");
            }
        }

        else if (UpgradeCategory == 2)
        {
            if (UpgradeType == 1)
            {
                UpTitle.SetText("Orb Damage");
                UpDesc.SetText("Your orb's damage is increased by 2");
            }
            else if (UpgradeType == 2)
            {
                UpTitle.SetText("Orb Speed");
                UpDesc.SetText("Your orb's speed is increased by 0.5 m/s");
            }
            else if (UpgradeType == 3)
            {
                UpTitle.SetText("Orb Scale");
                UpDesc.SetText("Your orb's scale is increased by 0.15 on both axis");
            }
            else if (UpgradeType == 4)
            {
                UpTitle.SetText("Number of Orbs");
                UpDesc.SetText("You now have one more orb");
            }
        }

        else if (UpgradeCategory == 3)
        {
            if (UpgradeType == 1)
            {
                UpTitle.SetText("UNLOCK DAGGERS");
                UpDesc.SetText("Unlocks the daggers, a set of knives thrown in a fixed direction at constant intervals");
            }
            else if (UpgradeType == 2)
            {
                UpTitle.SetText("Dagger Damage");
                UpDesc.SetText("Increases each dagger's damage by 1");
            }
            else if (UpgradeType == 3)
            {
                UpTitle.SetText("Dagger Pulses");
                UpDesc.SetText("Increases the number of daggers per pulse by 1");
            }
            else if (UpgradeType == 4)
            {
                UpTitle.SetText("Dagger Cooldown");
                UpDesc.SetText("Daggers fire 0.3 seconds faster");
            }
            else if (UpgradeType == 5)
            {
                UpTitle.SetText("Number of Directions");
                UpDesc.SetText("Adds more Dagger Waves in different directions");
            }
        }

        else if (UpgradeCategory == 4)
        {
            if (UpgradeType == 1)
            {
                UpTitle.SetText("UNLOCK POWERSHOT");
                UpDesc.SetText("Unlocks the Powershot, a powerful randomized attack that deals huge damage to whoever gets hit");
            }
            else if (UpgradeType == 2)
            {
                UpTitle.SetText("Shot Size");
                UpDesc.SetText("Increases shot's size by 1 on both axis");
            }
            else if (UpgradeType == 3)
            {
                UpTitle.SetText("Shot Damage");
                UpDesc.SetText("Increases the shot's damage by 3");
            }
            else if (UpgradeType == 4)
            {
                UpTitle.SetText("Shot Cooldown");
                UpDesc.SetText("The PowerShot fires 1 seconds faster");
            }
            else if (UpgradeType == 5)
            {
                UpTitle.SetText("Shot Amount");
                UpDesc.SetText("The PowerShot fires one more time in a random direction");
            }
        }

        else if (UpgradeCategory == 5)
        {
            if (UpgradeType == 1)
            {
                UpTitle.SetText("UNLOCK LAVA RAIN");
                UpDesc.SetText("Unlocks the Lava Rain, an acid passive attack that deals chip damage to enemies");
            }
            else if (UpgradeType == 2)
            {
                UpTitle.SetText("Rain Damage");
                UpDesc.SetText("Increases the damage of each drop by 0.2");
            }
            else if (UpgradeType == 3)
            {
                UpTitle.SetText("Rain Intensity");
                UpDesc.SetText("Increases the rain's intensity by 10 drops/second");
            }
            else if (UpgradeType == 4)
            {
                UpTitle.SetText("Rain Size");
                UpDesc.SetText("Increases size of each drop by 1 on both axis");
            }
        }

        else if (UpgradeCategory == 6)
        {
            if (UpgradeType == 1)
            {
                UpTitle.SetText("Dash Cooldown");
                UpDesc.SetText("Decreases Dash cooldown by 0.5s");
            }
            else if (UpgradeType == 2)
            {
                UpTitle.SetText("Dash Length");
                UpDesc.SetText("Increases Dash length by 10% of original power");
            }
        }

        else if (UpgradeCategory == 7)
        {
            if (UpgradeType == 1)
            {
                UpTitle.SetText("UNLOCK FIRE RING");
                UpDesc.SetText("Unlocks the Fire Ring, a fire aura that deals fire damage to enemies around you");
            }
            else if (UpgradeType == 2)
            {
                UpTitle.SetText("Fire Ring Size");
                UpDesc.SetText("Increases the ring's size by 0.5m");
            }
            else if (UpgradeType == 3)
            {
                UpTitle.SetText("Fire Ring Damage");
                UpDesc.SetText("Increases Fire Ring's damage by 0.25/interval");
            }
            else if (UpgradeType == 4)
            {
                UpTitle.SetText("Fire Ring Cooldown");
                UpDesc.SetText("Enemies damage interval is decreased by 0.02s");
            }
        }

        else if (UpgradeCategory == 8)
        {
            if (UpgradeType == 1)
            {
                UpTitle.SetText("UNLOCK CANDY BOMB");
                UpDesc.SetText("Unlocks the Candy Bomb, a sweet bomb that deals huge AOE and is randomly thrown on the battlefield");
            }
            else if (UpgradeType == 2)
            {
                UpTitle.SetText("Candy Bomb Damage");
                UpDesc.SetText("Increases the bomb's damage by 5");
            }
            else if (UpgradeType == 3)
            {
                UpTitle.SetText("Candy Bomb Cooldown");
                UpDesc.SetText("Decreases the bomb's cooldown by 0.5s");
            }
            else if (UpgradeType == 4)
            {
                UpTitle.SetText("Candy Bomb Size");
                UpDesc.SetText("Increases the bomb's size by 2 on both axis");
            }
            else if (UpgradeType == 5)
            {
                UpTitle.SetText("Candy Bomb Drops");
                UpDesc.SetText("Increases the number of Candy bombs dropped at a time by 1");
            }
        }
    }


    /// <summary>
    /// Runs the handler for the current category first, then records the pick, then closes the
    /// choice screen. The pick is counted even when no branch in the handler matched the type.
    /// </summary>
    public void Ugrade()
    {
        if (UpgradeCategory == 1)
        {
            UpgradeMain();
        }

        else if (UpgradeCategory == 2)
        {
            UpgradeBaseAttack();
        }

        else if (UpgradeCategory == 3)
        {
            UpgradeDaggers();
        }

        else if (UpgradeCategory == 4)
        {
            UpgradeShot();
        }

        else if (UpgradeCategory == 5)
        {
            UpgradeRain();
        }

        else if (UpgradeCategory == 6)
        {
            UpgradeActives();
        }

        else if (UpgradeCategory == 7)
        {
            UpgradePulse();
        }
        else if(UpgradeCategory == 8)
        {
            UpgradeBomb();
        }

        // Uses this card's current pair; choosing Speed, for example, increments upg[1,2].
        Upgrading.upg[UpgradeCategory, UpgradeType]++;


        Upgrade1.SetActive(false);
        Upgrade2.SetActive(false);
        Upgrade3.SetActive(false);
        // Hiding the backdrop, showing pause, restoring time scale and clearing IsUpgrading
        // together return the game to normal play.
        BackgroundBlack.SetActive(false);
        pause.SetActive(true);
        Time.timeScale = 1f;
        Movement.IsUpgrading = false;
    }

    /// <summary>
    /// Main-stat handler for category 1; each type changes one or two static values.
    /// </summary>
    public void UpgradeMain()
    {
        if (UpgradeType == 1)
        {
            // Max health grows by a fifth, rounded to a whole number: 100 → 120 → 144 → 173 (144/5
            // = 28.8 rounds to 29). Current health is not changed here.
            Movement.maxhealth = Movement.maxhealth + Mathf.Round(Movement.maxhealth / 5);
        }

        else if (UpgradeType == 2)
        {
            Movement.speed += 0.25f;
        }

        else if (UpgradeType == 3)
        {
            // Regen grows by a fifth, rounded to two decimals through decimal arithmetic: 1 → 1.2
            // → 1.44 → 1.73, since 1.44/5 = 0.288 rounds to 0.29. decimal.Round with no mode
            // rounds midpoints to even.
            Movement.regen = Movement.regen + (float)decimal.Round(((decimal)Movement.regen) / 5, 2);
        }

        else if (UpgradeType == 4)
        {
            Movement.critchance += 1f;
        }

        else if (UpgradeType == 5)
        {
            Movement.critmultiplier += 0.1f;
        }

        else if (UpgradeType == 6)
        {
            Movement.defence += 3f;
        }

        else if (UpgradeType == 7)
        {
            // Magnetism raises both the pickup range and the speed at which XP moves.
            Movement.xprange += 0.25f;
            XpAI.xpspeed += 0.5f;
        }
    }

    /// <summary>
    /// Orb handler for category 2; types 1–3 change damage, speed and scale.
    /// </summary>
    public void UpgradeBaseAttack()
    {
        if (UpgradeType == 1)
        {
            AttackController.OrbitDamage += 2f;
        }

        else if (UpgradeType == 2)
        {
            AttackController.OrbitSpeed += 0.5f;
        }

        else if (UpgradeType == 3)
        {
            // Scale is read from Orb1 only, and only x and y grow by 0.15 while z keeps its value.
            Vector3 upOrb = Orb1.transform.localScale;
            upOrb.x += 0.15f;
            upOrb.y += 0.15f;

            Orb1.transform.localScale = upOrb;
            Orb2.transform.localScale = upOrb;
            Orb3.transform.localScale = upOrb;
        }
    }

    public void UpgradeDaggers()
    {
        // Unlock raises the level and records icon id 3 in the current attack slot. The other
        // unlocks use 4 for the shot, 5 for rain, 7 for the fire ring and 8 for the candy bomb.
        if (UpgradeType == 1)
        {
            AttackController.DaggerLevel++;
            IconManager.AttacksList[IconManager.AttackNumber] = 3;
        }

        else if (UpgradeType == 2)
        {
            AttackController.DaggerDamage += 1f;
        }

        else if (UpgradeType == 3)
        {
            // Each extra dagger per pulse also adds 3 to dagger speed.
            AttackController.DaggerAmount += 1f;
            AttackController.DaggerSpeed += 3f;
        }

        else if (UpgradeType == 4)
        {
            // Cooldown falls by 0.3 per pick from its starting 2.5, so three picks give 1.6.
            AttackController.DaggerCooldown -= 0.3f;
        }
    }

    /// <summary>
    /// Powershot handler for category 4; type 1 unlocks it and the others change size, damage,
    /// cooldown and amount.
    /// </summary>
    public void UpgradeShot()
    {
        if (UpgradeType == 1)
        {
            AttackController.ShotLevel++;
            IconManager.AttacksList[IconManager.AttackNumber] = 4;
        }

        else if (UpgradeType == 2)
        {
            // Grows the shot object's x and y scale by 1 each, leaving z unchanged.
            Vector3 upOrb = shot.transform.localScale;
            upOrb.x += 1f;
            upOrb.y += 1f;

            shot.transform.localScale = upOrb;
        }

        else if (UpgradeType == 3)
        {
            AttackController.ShotDamage += 3f;
        }

        else if (UpgradeType == 4)
        {
            // From the starting 8 seconds, each pick removes 1, so two picks give 6.
            AttackController.ShotCooldown -= 1f;
        }

        else if (UpgradeType == 5)
        {
            AttackController.ShotAmount += 1f;
        }
    }

    /// <summary>
    /// Rain handler for category 5; type 1 unlocks it and the others change damage, intensity and
    /// drop size.
    /// </summary>
    public void UpgradeRain()
    {
        if (UpgradeType == 1)
        {
            AttackController.RainLevel++;
            IconManager.AttacksList[IconManager.AttackNumber] = 5;
        }

        else if (UpgradeType == 2)
        {
            AttackController.RainDamage += 0.2f;
        }

        else if (UpgradeType == 3)
        {
            // Intensity raises RainPower by 1 and RainSpeed by 1.2 together.
            AttackController.RainPower += 1f;
            AttackController.RainSpeed += 1.2f;
        }

        else if (UpgradeType == 4)
        {
            // Grows each drop's x and y scale by 1 on the rain object.
            Vector3 upOrb = rain.transform.localScale;
            upOrb.x += 1f;
            upOrb.y += 1f;

            rain.transform.localScale = upOrb;
        }
    }

    /// <summary>
    /// Dash handler for category 6; only types 1 and 2 change anything.
    /// </summary>
    public void UpgradeActives()
    {
        if (UpgradeType == 1)
        {
            // From the starting 3 seconds, one pick gives 2.5.
            Movement.DashCooldown -= 0.5f;
        }

        else if (UpgradeType == 2)
        {
            // Both steps are a tenth of the starting values set in Reset_Abilities, speed 2 and
            // duration 0.2, so one pick gives 2.2 and 0.22.
            Movement.DashSpeed += 0.2f;
            Movement.DashDuration += 0.02f;
        }
    }

    //Pulse
    public void UpgradePulse()
    {
        // Unlock raises the pulse level and stores icon id 7 in the current attack slot.
        if (UpgradeType == 1)
        {
            AttackController.PulseLevel++;
            IconManager.AttacksList[IconManager.AttackNumber] = 7;
        }

        else if (UpgradeType == 2)
        {
            // Ring scale and ringoffset grow together, +0.5 on x and y and +0.11 on the offset, so
            // each Fire Ring Size pick changes both.
            Vector3 upOrb = pulse.transform.localScale;
            upOrb.x += 0.5f;
            upOrb.y += 0.5f;

            Upgrading.ringoffset = Upgrading.ringoffset + 0.11f;

            pulse.transform.localScale = upOrb;
        }

        else if (UpgradeType == 3)
        {
            // Damage rises by 0.25 per pick from the starting 1.5.
            AttackController.FirePulseDamage += 0.25f;
        }

        else if (UpgradeType == 4)
        {
            // FirePulsePower starts at 0.2 and drops 0.02 per pick, so three picks give 0.14.
            AttackController.FirePulsePower -= 0.02f;
        }
    }

    //bomb
    public void UpgradeBomb()
    {
        // Unlock raises the candy bomb level and stores icon id 8 in the current attack slot.
        if (UpgradeType == 1)
        {
            AttackController.CandyBombLevel++;
            IconManager.AttacksList[IconManager.AttackNumber] = 8;
        }

        else if (UpgradeType == 2)
        {
            AttackController.CandyBombDamage += 5f;
        }

        else if (UpgradeType == 3)
        {
            // From the starting 4 seconds, each pick removes 0.5.
            AttackController.CandyBombCooldown -= 0.5f;
        }

        else if (UpgradeType == 4)
        {
            // Grows the explosion object's x and y scale by 2 each, leaving z unchanged.
            Vector3 upOrb = candybomb_exp.transform.localScale;
            upOrb.x += 2;
            upOrb.y += 2;

            candybomb_exp.transform.localScale = upOrb;
        }

        else if (UpgradeType == 5)
        {
            // Drops start at 1 after a reset, so one pick gives 2 bombs per throw.
            AttackController.CandyBombDrops += 1;
        }
    }
}
