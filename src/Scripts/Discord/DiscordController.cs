/*
 * Connects to the Discord client through its game SDK when the scene starts and sets a presence of
 * "Playing Singleplayer", logging whether the update succeeded. The SDK only delivers results
 * through RunCallbacks, so Update pumps it every frame, and OnDestroy disposes the client.
 */
using Discord;
using UnityEngine;

public class DiscordController : MonoBehaviour
{
    public Discord.Discord discord;

    void Start()
    {
        discord = new Discord.Discord(0 /* application id */, (ulong)CreateFlags.Default);
        var activityManager = discord.GetActivityManager();

        var p = new Activity();
        p.Details = "";
        p.State = "Playing Singleplayer";

        // The result lambda only runs from a later RunCallbacks call in Update, not inside this
        // call.
        activityManager.UpdateActivity(p, (res) =>
        {
            if (res == Discord.Result.Ok)
            {
                Debug.Log("Discord status set!");
            }
            else
            {
                Debug.LogError("Discord status failed");
            }
        });
    }
    // Update is called once per frame
    void Update()
    {
        // The null-conditional skips the call when discord was never assigned, for example if the
        // constructor threw.
        discord?.RunCallbacks();
    }

    void OnDestroy()
    {
        discord?.Dispose();
    }
}
