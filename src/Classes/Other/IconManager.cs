/*
 * Keeps the attack icon bar in step with upgrades. Start finds six icons by name in the scene and
 * hides all but the orb. Every frame SetDisplayIcons adds up each attack's levels from
 * Upgrading.upg and writes them to the texts. When an attack's total is exactly 1 and its icon is
 * still hidden, LoadIcon reveals it in the next slot to the right of the orb icon, so icons line
 * up in the order attacks are first gained.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class IconManager : MonoBehaviour
{
    public static GameObject OrbIcon = null;
    public static GameObject DaggerIcon = null;
    public static GameObject ShotIcon = null;
    public static GameObject LavaRainIcon = null;
    public static GameObject FireRingIcon = null;
    public static GameObject CandyBombIcon = null;
    public TMP_Text OrbText;
    public TMP_Text DaggerText;
    public TMP_Text ShotText;
    public TMP_Text LavaRainText;
    public TMP_Text FireRingText;
    public TMP_Text CandyBombText;
    public static int[] AttacksList = new int[6] {0, 0, 0, 0, 0, 0};
    public static int[] Attack_idx = new int[5] { 3, 4, 5, 7, 8 };
    /// <summary>
    /// Index of the next free slot; the orb occupies slot 0.
    /// </summary>
    public static int AttackNumber = 1;


    void Start()
    {
        OrbIcon = GameObject.Find("OrbIcon");
        DaggerIcon = GameObject.Find("DaggerIcon");
        DaggerIcon.SetActive(false);
        ShotIcon = GameObject.Find("ShotIcon");
        ShotIcon.SetActive(false);
        LavaRainIcon = GameObject.Find("LavaRainIcon");
        LavaRainIcon.SetActive(false);
        FireRingIcon = GameObject.Find("FireRingIcon");
        FireRingIcon.SetActive(false);
        CandyBombIcon = GameObject.Find("CandyBombIcon");
        CandyBombIcon.SetActive(false);

    }

    // Update is called once per frame
    public void Update()
    {
        SetDisplayIcons();
    }


    public void LoadIcon(GameObject icon)
    {
        Vector3 Pos = OrbIcon.transform.position;

        // Slot spacing scales with screen width. At 2550 px it is 100 px, so the first added icon
        // sits 100 px right of the orb and the second 200 px.
        Pos.x += Screen.width / 25.5f * AttackNumber;

        icon.transform.position = Pos;
        icon.SetActive(true);

        AttackNumber++;
    }

    public void SetDisplayIcons()
    {
        // The orb counts from 1 and starts visible; the other attacks count from 0 and appear when
        // their first level is taken.
        int OrbDmg = Upgrading.upg[2,1] + Upgrading.upg[2,2] + Upgrading.upg[2,3] + Upgrading.upg[2,4] + 1;

        int DaggerDmg = Upgrading.upg[3,1] + Upgrading.upg[3,2] + Upgrading.upg[3,3] + Upgrading.upg[3,4] + Upgrading.upg[3,5];
        int ShotDmg = Upgrading.upg[4,1] + Upgrading.upg[4,2] + Upgrading.upg[4,3] + Upgrading.upg[4,4] + Upgrading.upg[4,5];
        int LavaDmg = Upgrading.upg[5,1] + Upgrading.upg[5,2] + Upgrading.upg[5,3] + Upgrading.upg[5,4];
        int RingDmg = Upgrading.upg[7, 1] + Upgrading.upg[7, 2] + Upgrading.upg[7, 3] + Upgrading.upg[7, 4];
        int BombDmg = Upgrading.upg[8, 1] + Upgrading.upg[8, 2] + Upgrading.upg[8, 3] + Upgrading.upg[8, 4] + Upgrading.upg[8, 5];

        // The activeSelf check stops the icon from being moved again on later frames while the
        // total stays at 1.
        if (DaggerDmg == 1 && !DaggerIcon.activeSelf) 
            LoadIcon(DaggerIcon);
        if (ShotDmg == 1 && !ShotIcon.activeSelf) 
            LoadIcon(ShotIcon);
        if (LavaDmg == 1 && !LavaRainIcon.activeSelf) 
            LoadIcon(LavaRainIcon);
        if (RingDmg == 1 && !FireRingIcon.activeSelf) 
            LoadIcon(FireRingIcon);
        if (BombDmg == 1 && !CandyBombIcon.activeSelf)
            LoadIcon(CandyBombIcon);

        OrbText.SetText(OrbDmg.ToString());
        DaggerText.SetText(DaggerDmg.ToString());
        ShotText.SetText(ShotDmg.ToString());
        LavaRainText.SetText(LavaDmg.ToString());
        FireRingText.SetText(RingDmg.ToString());
        CandyBombText.SetText(BombDmg.ToString());
    }



}
