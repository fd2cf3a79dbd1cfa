// Stand-in for the Unity player: its frame loop (driven by the host program), Time, Input, Debug,
// PlayerPrefs (kept in memory), Application, and the UnitySendMessage callback it hands the native plug-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UnityEngine {
    public static class Player {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate void UnitySendMessageFunc(string obj, string method, string msg);

        static readonly UnitySendMessageFunc unitySendMessage = (obj, method, msg) =>
            GameObject.Find(obj)?.SendMessage(method, msg, SendMessageOptions.DontRequireReceiver);

        [DllImport("__Internal")]
        static extern void SetUnitySendMessage(UnitySendMessageFunc func);

        [ModuleInitializer]
        internal static void Init() {
            SetUnitySendMessage(unitySendMessage);
        }

        // One frame: Update on each enabled behaviour of each active object, then OnGUI; each gets Start once before.
        public static void Frame() {
            Time.frameCount++;
            foreach (Behaviour b in Live()) b.Call("Update");
            foreach (Behaviour b in Live()) b.Call("OnGUI");
        }

        static List<Behaviour> Live() {
            List<Behaviour> live = GameObject.all.Where(g => g.active && g).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
            foreach (Behaviour b in live.Where(b => !b.started)) {
                b.started = true;
                b.Call("Start");
            }
            return live;
        }
    }

    public static class Time {
        public static int frameCount;
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, Return }

    public static class Input {
        // The key the host presses or releases in this frame.
        public static KeyCode keyDown, keyUp;

        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
        public static bool GetKeyUp(KeyCode key) { return key == keyUp; }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) ? v as string : string.Empty; }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application {
        // The app package, set by the host.
        public static string dataPath = string.Empty;
        static NetworkReachability? reachability;

        // This machine's: reachable when an interface other than loopback is up, unless the host sets it.
        public static NetworkReachability internetReachability {
            get {
                return reachability ?? (NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            }
            set { reachability = value; }
        }
    }
}
