/*
 * At Start, fills a 400 by 160 unit area with randomly placed decoration prefabs, using either the
 * grass or the snow set depending on NewGameButtons.map_type. Each scatter method draws integer
 * cells with Random.Range, re-rolls until it finds one the shared Decorations grid does not mark
 * as taken, instantiates a prefab picked by a 1..100 roll, and usually marks the cell. The call
 * order in Start therefore sets priority: barrels, stones, mushrooms and torches claim cells
 * before grass, leaves, ice and snowflakes. A coroutine then keeps adding one apple at a time for
 * as long as the component runs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class NdMapGenerator : MonoBehaviour
{
    /// <summary>
    /// Prefab references assigned in the Inspector; each generator instantiates copies and never
    /// modifies these originals.
    /// </summary>
    public GameObject mushroom1, mushroom2, mushroom3, mushroom4;
    public GameObject stone1, stone2, stone3, stone4;
    public GameObject stone1_snow, stone2_snow, stone3_snow, stone4_snow;
    public GameObject grass1, grass2, grass3, grass4;
    public GameObject smallgrass1, smallgrass2, smallgrass3;
    public GameObject leaf1, leaf2;
    public GameObject torch;
    public GameObject wall, verticalwall;
    public GameObject player;
    public GameObject barrel, barrel2, apple;
    public GameObject ice1, ice2, ice3;
    public GameObject snowflake1, snowflake2, snowflake3, snowflake4, snowflake5;

    public GameObject map;
    public ParticleSystem snow_trail;
    public ParticleSystem Default_Particles;
    public ParticleSystem Snow_Particles;

    public GameObject egg1;

    //Prob
    private int[] Mush_grass = new int[] { 36, 72, 97, 100 };
    private int[] Mush_snow = new int[] { 4, 8, 50, 100 };



    /// <summary>
    /// Occupancy grid where 1 means taken, indexed by world cell plus Dec_Eq so that negative
    /// coordinates become valid indices. Generated x is -200..199 and y is -80..79, so indices stay
    /// within 799..1200 even with the ±1 neighbours that barrels and stones mark. Being static, it
    /// is shared by every instance and is never cleared here.
    /// </summary>
    public static int[,] Decorations = new int[2005, 2005];
    public static int Dec_Eq = 1000;
    /// <summary>
    /// Cell drawn on the previous MushroomGenerate iteration, used as the anchor for clustered
    /// mushrooms.
    /// </summary>
    public int LastX, LastY;


    /// <summary>
    /// Most recently instantiated object, kept so RotateObj_Hor and RotateObj_Ver can flip it after
    /// each branch assigns it.
    /// </summary>
    GameObject Ist;
    /// <summary>
    /// Points at Mush_grass or Mush_snow once MushroomGenerate has chosen the set.
    /// </summary>
    int[] Mush;

    // Start is called before the first frame update
    void Start()
    {
        // Runs first so that the snow tint, particles and scene stones match the map type before
        // anything is scattered.
        Map_Updates();
        // Barrels and stones come early because they reserve the surrounding cells too, so later
        // small decorations keep clear of them.
        WallGenerate();
        BarrelGenerate();
        StoneGenerate();
        MushroomGenerate();
        TorchGenerate();
        AppleGenerate();
        // Grass, leaves and the egg belong only to map type 0, and ice and snowflakes only to type
        // 1. They run last because the large counts would otherwise fill the cells the earlier
        // objects need.
        if (NewGameButtons.map_type == 0)
        {
            GrassGenerate();
        }
        if (NewGameButtons.map_type == 0)
        {
            LeavesGenerate();
        }
        if (NewGameButtons.map_type == 0)
        {
            EasterEggs();
        }
        if (NewGameButtons.map_type == 1)
        {
            IceGenerate();
        }
        if (NewGameButtons.map_type == 1)
        {
            SnowflakeGenerate();
        }
        // Begins the endless apple respawn loop once the initial layout exists.
        StartCoroutine(Regenerate());
    }

    void Map_Updates()
    {
        Debug.Log("Map: " + NewGameButtons.map_type.ToString());
        // Type 1 is the snow map. Any other value gets the default particles, and the four snow
        // stone objects already in the scene are hidden.
        if(NewGameButtons.map_type == 1)
        {
            map.GetComponent<SpriteRenderer>().color = Color.white;
            snow_trail.gameObject.SetActive(true);
            Snow_Particles.gameObject.SetActive(true);
            
        }
        else
        {
            stone1_snow.SetActive(false); stone2_snow.SetActive(false); stone3_snow.SetActive(false); stone4_snow.SetActive(false);
            Default_Particles.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Places one egg object near the left or right edge. It reads the grid but does not mark its
    /// own cell.
    /// </summary>
    void EasterEggs()
    {
        Debug.Log("EggsPlaced");
        int x, y;
        x = UnityEngine.Random.Range(-200, 200);
        y = UnityEngine.Random.Range(-80, 80);

        // Keeps re-rolling until the cell is free and x lies outside -149..149, which leaves x in
        // -200..-150 or 150..199.
        while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1 || (x < 150 && x > -150))
        {
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
        }
        Instantiate(egg1, new Vector3(x, y, 10), transform.rotation);
    }

    /// <summary>
    /// Places 15 apples (i runs 0..14) on free cells and marks each one.
    /// </summary>
    void AppleGenerate()
    {
        Debug.Log("ApplesPlaced");
        for (int i = 0; i <= 14; i++)
        {
            int x, y;
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = UnityEngine.Random.Range(-200, 200);
                y = UnityEngine.Random.Range(-80, 80);
            }
            Ist = Instantiate(apple, new Vector3(x, y, 10), transform.rotation);
            RotateObj_Hor(Ist);
            Decorations[x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }
    /// <summary>
    /// Builds the border from wall segments. These sit just outside the scatter range and are not
    /// recorded in Decorations.
    /// </summary>
    void WallGenerate()
    {
        Debug.Log("WallsPlaced");
        // About 94 horizontal segments per edge, 4.3 units apart, from x = -201 up to just under
        // 201.
        for (float i = -201; i < 201; i += 4.3f)
        {
            Instantiate(wall, new Vector3(i, 80.5f, 0.1f), transform.rotation);
            Instantiate(wall, new Vector3(i, -82.5f, -0.5f), transform.rotation);
        }
        // About 324 vertical segments per side, 0.5 units apart, covering y from -81 up to just
        // under 81.
        for (float i = -81; i < 81; i += 0.5f)
        {
            Instantiate(verticalwall, new Vector3(201, i, -0.5f), transform.rotation);
            Instantiate(verticalwall, new Vector3(-202, i, -0.5f), transform.rotation);
        }
    }

    /// <summary>
    /// Mirrors the object horizontally half the time by negating its x scale.
    /// </summary>
    void RotateObj_Hor(GameObject obj)
    {
        // The upper bound of the int overload of Random.Range is exclusive, so r is 1 or 2.
        int r = UnityEngine.Random.Range(1, 3);
        Vector3 localscale = obj.transform.localScale;

        if (r == 1) { localscale.x = -localscale.x; }

        obj.transform.localScale = localscale;
    }
    /// <summary>
    /// Same coin flip as RotateObj_Hor, applied to the y scale.
    /// </summary>
    void RotateObj_Ver(GameObject obj)
    {
        int r = UnityEngine.Random.Range(1, 3);
        Vector3 localscale = obj.transform.localScale;

        if (r == 1) { localscale.y = -localscale.y; }

        obj.transform.localScale = localscale;
    }

    /// <summary>
    /// Places 73 barrels (i runs 0..72). A roll of 1..10 gives barrel2 and 11..100 gives barrel, so
    /// barrel2 appears about 10% of the time.
    /// </summary>
    void BarrelGenerate()
    {
        Debug.Log("BarrelsPlaced");
        for (int i = 0; i <= 72; i++)
        {
            int x, y;
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
            // p is rolled before the cell search, and re-rolling the position leaves it unchanged.
            int p = UnityEngine.Random.Range(1, 101);

            while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = UnityEngine.Random.Range(-200, 200);
                y = UnityEngine.Random.Range(-80, 80);
            }

            if (p <= 10)
            {
                Ist = Instantiate(barrel2, new Vector3(x, y, -0.5f), transform.rotation);
            }
            else if (p <= 100)
            {
                Ist = Instantiate(barrel, new Vector3(x, y, -0.5f), transform.rotation);
            }
            RotateObj_Hor(Ist);
            // Marks a plus shape: the cell and its four neighbours. No later decoration can then
            // sit directly beside a barrel.
            Decorations[x + Dec_Eq, y + Dec_Eq] = 1;
            Decorations[x + 1 + Dec_Eq, y + Dec_Eq] = 1;
            Decorations[x - 1 + Dec_Eq, y + Dec_Eq] = 1;
            Decorations[x + Dec_Eq, y - 1 + Dec_Eq] = 1;
            Decorations[x + Dec_Eq, y + 1 + Dec_Eq] = 1;
        }
    }

    /// <summary>
    /// Spawns one apple on a cell that is currently free, waits, then starts a new copy of itself.
    /// The current coroutine ends after the wait, so only one spawn chain runs at a time.
    /// </summary>
    IEnumerator Regenerate()
    {
        int x, y;
        x = UnityEngine.Random.Range(-200, 200);
        y = UnityEngine.Random.Range(-80, 80);

        while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
        {
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
        }
        Ist = Instantiate(apple, new Vector3(x, y, -0.5f), transform.rotation);
        RotateObj_Hor(Ist);
        // The wait shrinks as Movement.LevelCounter rises and never drops below 10 seconds. A
        // LevelCounter of 0 waits 30 seconds, 50 waits 20 seconds, and 100 or more waits 10
        // seconds.
        yield return new WaitForSeconds(Mathf.Max(10, 30 - Movement.LevelCounter / 5));
        StartCoroutine(Regenerate());
    }
    /// <summary>
    /// Scatters 221 mushrooms on grass or 341 on snow. Some land in a free random cell and others
    /// cluster beside the previous iteration's cell.
    /// </summary>
    void MushroomGenerate()
    {
        Debug.Log("ShroomsPlaced");
        if (NewGameButtons.map_type == 1)
        {
            Mush = Mush_snow;
        }
        else
        {
            Mush = Mush_grass;
        }
        int x, y;
        int num = 220;
        if (NewGameButtons.map_type == 1)
        {
            num += 120;
        }
        // The loop runs inclusively, so num = 220 gives 221 iterations.
        for (int i = 0; i <= num; i++)
        {
            int p = UnityEngine.Random.Range(1, 101);
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = UnityEngine.Random.Range(-200, 200);
                y = UnityEngine.Random.Range(-80, 80);
            }

            // Range(1, 40) yields 1..39, so about 10 in 39 iterations try to cluster instead of
            // using the fresh cell.
            if (UnityEngine.Random.Range(1, 40) <= 10)
            {
                int x1, y1;
                // The offsets are only 1 or 2 in each axis, so a clustered mushroom always lies up
                // and to the right of the anchor. Example: anchor (5, -3) with x1 = 2, y1 = 1
                // places it at (7, -2).
                x1 = UnityEngine.Random.Range(1, 3);
                y1 = UnityEngine.Random.Range(1, 3);
                int countx = 10;
                // Allows up to 10 re-rolls of the offset. If all of them hit taken cells, countx
                // reaches 0 and this iteration places nothing.
                while (Decorations[LastX + x1 + Dec_Eq, LastY + y1 + Dec_Eq] == 1)
                {
                    x1 = UnityEngine.Random.Range(1, 3);
                    y1 = UnityEngine.Random.Range(1, 3);
                    countx--;
                    if (countx == 0)
                    {
                        break;
                    }
                }
                if (countx != 0)
                {
                    // Walks the cumulative thresholds. With Mush_snow and p = 30, the roll is
                    // above 4 and 8 but within 50, so mushroom3 is placed.
                    if (p <= Mush[0])
                    {
                        Ist = Instantiate(mushroom1, new Vector3(LastX + x1, LastY + y1, 10), transform.rotation);
                    }
                    else if (p <= Mush[1])
                    {
                        Ist = Instantiate(mushroom2, new Vector3(LastX + x1, LastY + y1, 10), transform.rotation);
                    }
                    else if (p <= Mush[2])
                    {
                        Ist = Instantiate(mushroom3, new Vector3(LastX + x1, LastY + y1, 10), transform.rotation);
                    }
                    else if (p <= Mush[3])
                    {
                        Ist = Instantiate(mushroom4, new Vector3(LastX + x1, LastY + y1, 10), transform.rotation);
                    }
                    RotateObj_Hor(Ist);
                    Decorations[LastX + x1 + Dec_Eq, LastY + y1 + Dec_Eq] = 1;
                }
            }
            else
            {
                if (p <= Mush[0])
                {
                    Ist = Instantiate(mushroom1, new Vector3(x, y, 10), transform.rotation);
                }
                else if (p <= Mush[1])
                {
                    Ist = Instantiate(mushroom2, new Vector3(x, y, 10), transform.rotation);
                }
                else if (p <= Mush[2])
                {
                    Ist = Instantiate(mushroom3, new Vector3(x, y, 10), transform.rotation);
                }
                else if (p <= Mush[3])
                {
                    Ist = Instantiate(mushroom4, new Vector3(x, y, 10), transform.rotation);
                }
                RotateObj_Hor(Ist);
                Decorations[x + Dec_Eq, y + Dec_Eq] = 1;
            }
            // The anchor becomes the freshly drawn cell, even when the mushroom itself was placed
            // at the cluster offset.
            LastX = x;
            LastY = y;
        }
    }
    /// <summary>
    /// Scatters 181 stones, or 331 on snow. stone2 takes 30% of rolls (31..60) and is placed at z
    /// 10, while the other three use z -0.5.
    /// </summary>
    void StoneGenerate()
    {
        Debug.Log("StonesPlaced");
        int x, y;
        int num = 180;
        if (NewGameButtons.map_type == 1)
        {
            num += 150;
        }
        for (int i = 0; i <= num; i++)
        {
            int p = UnityEngine.Random.Range(1, 101);
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = UnityEngine.Random.Range(-200, 200);
                y = UnityEngine.Random.Range(-80, 80);
            }
            if (p <= 30)
            {
                Ist = Instantiate(stone1, new Vector3(x, y, -0.5f), transform.rotation);
            }
            else if (p <= 60)
            {
                Ist = Instantiate(stone2, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 90)
            {
                Ist = Instantiate(stone3, new Vector3(x, y, -0.5f), transform.rotation);
            }
            else if (p <= 100)
            {
                Ist = Instantiate(stone4, new Vector3(x, y, -0.5f), transform.rotation);
            }
            Decorations[x + Dec_Eq, y + Dec_Eq] = 1;
            // Only stone2 also reserves its four neighbouring cells, as barrels do. The other
            // stones occupy a single cell.
            if (30 < p && p <= 60)
            {
                Decorations[x + 1 + Dec_Eq, y + Dec_Eq] = 1;
                Decorations[x - 1 + Dec_Eq, y + Dec_Eq] = 1;
                Decorations[x + Dec_Eq, y - 1 + Dec_Eq] = 1;
                Decorations[x + Dec_Eq, y + 1 + Dec_Eq] = 1;
            }
        }
    }
    /// <summary>
    /// Places 21 torches, or 63 on snow where num is tripled to 60. The roll p does not affect
    /// which prefab is used.
    /// </summary>
    void TorchGenerate()
    {
        Debug.Log("TorchPlaced");
        int x, y;
        int num = 20;
        if (NewGameButtons.map_type == 1)
        {
            num *= 3;
        }
        for (int i = 0; i <= num; i++)
        {
            int p = UnityEngine.Random.Range(1, 101);
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = UnityEngine.Random.Range(-200, 200);
                y = UnityEngine.Random.Range(-80, 80);
            }
            Ist = Instantiate(torch, new Vector3(x, y, 10), transform.rotation);
            Decorations[x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }
    /// <summary>
    /// Grass map only. Fills 2301 free cells with grass after the larger objects have taken theirs:
    /// grass1 to grass4 take 14% each, smallgrass1 14%, and smallgrass2 and smallgrass3 15% each.
    /// </summary>
    void GrassGenerate()
    {
        Debug.Log("GrassPlaced");
        int x, y;
        int num = 2300;
        for (int i = 0; i <= num; i++)
        {
            int p = UnityEngine.Random.Range(1, 101);
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = UnityEngine.Random.Range(-200, 200);
                y = UnityEngine.Random.Range(-80, 80);
            }

            if (p <= 14)
            {
                Ist = Instantiate(grass1, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 28)
            {
                Ist = Instantiate(grass2, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 42)
            {
                Ist = Instantiate(grass3, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 56)
            {
                Ist = Instantiate(grass4, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 70)
            {
                Ist = Instantiate(smallgrass1, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 85)
            {
                Ist = Instantiate(smallgrass2, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 100)
            {
                Ist = Instantiate(smallgrass3, new Vector3(x, y, 10), transform.rotation);
            }
            RotateObj_Hor(Ist);
            Decorations[x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }
    /// <summary>
    /// Places 26 leaves split evenly between the two prefabs, each flipped on both axes
    /// independently. The snow doubling applies only if this is called on map type 1, which Start
    /// does not do.
    /// </summary>
    void LeavesGenerate()
    {
        Debug.Log("LeavesPlaced");
        int x, y;
        int num = 25;
        if (NewGameButtons.map_type == 1)
        {
            num *= 2;
        }
        for (int i = 0; i <= num; i++)
        {
            int p = UnityEngine.Random.Range(1, 101);
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = UnityEngine.Random.Range(-200, 200);
                y = UnityEngine.Random.Range(-80, 80);
            }
            if (p <= 50)
            {
                Ist = Instantiate(leaf1, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 100)
            {
                Ist = Instantiate(leaf2, new Vector3(x, y, 10), transform.rotation);
            }
            RotateObj_Hor(Ist);
            RotateObj_Ver(Ist);
            Decorations[x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }
    /// <summary>
    /// Snow map only. Fills 2001 free cells with ice: ice3 takes 60% of rolls, ice1 20% and ice2
    /// 20%, each flipped on both axes at random.
    /// </summary>
    void IceGenerate()
    {
        Debug.Log("IcePlaced");
        int x, y;
        int num = 2000;
        for (int i = 0; i <= num; i++)
        {
            int p = UnityEngine.Random.Range(1, 101);
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = UnityEngine.Random.Range(-200, 200);
                y = UnityEngine.Random.Range(-80, 80);
            }
            if (p <= 60)
            {
                Ist = Instantiate(ice3, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 80)
            {
                Ist = Instantiate(ice1, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 100)
            {
                Ist = Instantiate(ice2, new Vector3(x, y, 10), transform.rotation);
            }
            RotateObj_Hor(Ist);
            RotateObj_Ver(Ist);
            Decorations[x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }
    /// <summary>
    /// Snow map only. Places 301 snowflakes: snowflake5 30%, snowflake4 25%, snowflake3 25%,
    /// snowflake2 10% and snowflake1 10%, none of them flipped.
    /// </summary>
    void SnowflakeGenerate()
    {
        Debug.Log("SnowflakePlaced");
        int x, y;
        int num = 300;
        for (int i = 0; i <= num; i++)
        {
            int p = UnityEngine.Random.Range(1, 101);
            x = UnityEngine.Random.Range(-200, 200);
            y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = UnityEngine.Random.Range(-200, 200);
                y = UnityEngine.Random.Range(-80, 80);
            }
            if (p <= 30)
            {
                Ist = Instantiate(snowflake5, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 55)
            {
                Ist = Instantiate(snowflake4, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 80)
            {
                Ist = Instantiate(snowflake3, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 90)
            {
                Ist = Instantiate(snowflake2, new Vector3(x, y, 10), transform.rotation);
            }
            else if (p <= 100)
            {
                Ist = Instantiate(snowflake1, new Vector3(x, y, 10), transform.rotation);
            }
            Decorations[x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }

}
