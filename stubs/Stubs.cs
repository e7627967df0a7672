// Stand-ins for BepInEx, Unity and the game, which no reachable registry serves: only the
// members that the plugin, the example and the tests call.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) => this.GUID = GUID;

        public string GUID { get; }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config { get; }

        public ManualLogSource Logger { get; } = new();

        protected BaseUnityPlugin() =>
            Config = new ConfigFile($"BepInEx/config/{GetType().GetCustomAttribute<BepInPlugin>().GUID}.cfg");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }

    // Reads "Key = Value" lines: no writing, no sections.
    public class ConfigFile(string path)
    {
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var entry = new ConfigEntry<T> { Value = defaultValue };
            foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : [])
            {
                var parts = line.Split('=', 2);
                if (parts.Length == 2 && parts[0].Trim() == key)
                    entry.Value = (T)Convert.ChangeType(parts[1].Trim(), typeof(T));
            }
            return entry;
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource { }
}

namespace UnityEngine
{
    public class MonoBehaviour { }

    public struct Vector3 { }

    public class GameObject
    {
        public bool activeSelf { get; private set; }

        public GameObject gameObject => this;

        public void SetActive(bool value) => activeSelf = value;

        // Creates the component and calls its private Awake, as the engine does.
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T();
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, null);
            return component;
        }
    }
}

public class Chat
{
    public GameObject m_chatWindow = new();

    private float m_hideTimer = 5.0f;

    // One frame of one second: the game shows the chat while the timer is below 5.
    public void Update()
    {
        m_chatWindow.SetActive(m_hideTimer < 5.0f);
        m_hideTimer += 1.0f;
    }

    public void OnNewChatMessage(GameObject go, long senderID, Vector3 pos, Talker.Type type, string user, string text) =>
        m_hideTimer = 0.0f;
}

public class Minimap
{
    public static Minimap instance = new();

    public GameObject m_largeRoot = new();
}

public class Talker
{
    public enum Type { Normal }
}
