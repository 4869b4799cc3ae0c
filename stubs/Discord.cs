// Stand-in for the Discord Game SDK (Discord): keeps the activity it is given and answers each request
// with Result.Ok on the next RunCallbacks. No Discord client is reached. Not the SDK's code.
using System;
using System.Collections.Generic;

namespace Discord
{
    public enum Result { Ok, NotRunning }

    public enum CreateFlags { Default, NoRequireDiscord }

    public struct Activity
    {
        public string State;
        public string Details;
    }

    public class ActivityManager
    {
        internal readonly Queue<Action> pending = new Queue<Action>();

        // The presence last set, as Discord would show it.
        public Activity Current { get; private set; }

        public delegate void UpdateActivityHandler(Result result);

        public void UpdateActivity(Activity activity, UpdateActivityHandler callback)
        {
            Current = activity;
            pending.Enqueue(() => callback(Result.Ok));
        }
    }

    public class Discord
    {
        readonly ActivityManager activities = new ActivityManager();

        public Discord(long clientId, ulong flags) { }

        public ActivityManager GetActivityManager() => activities;

        public void RunCallbacks()
        {
            while (activities.pending.Count > 0) activities.pending.Dequeue()();
        }

        // Lets go of the connection: requests not yet answered are dropped.
        public void Dispose() => activities.pending.Clear();
    }
}
