/*
 * Binds two settings when the plugin starts, then uses Harmony postfixes on the game's Chat class.
 * One postfix can keep the chat window visible except while the large map is open; the other
 * changes how long chat stays after a new message. Both postfixes read the static Settings entries
 * bound in Awake.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace TelleTra
{
    /// <summary>
    /// The plugin id combines Guid and Name, while the Harmony instance uses Guid alone.
    /// </summary>
    [BepInPlugin(PluginInfo.Guid + "-" + PluginInfo.Name, PluginInfo.Guid, PluginInfo.Version)]
    public class LannoTor : BaseUnityPlugin
    {
        public static ManualLogSource Log { get; private set; }

        public static class Settings
        {
            public static ConfigEntry<bool> AlwaysOn { get; set; }

            public static ConfigEntry<int> ChatOnDelay { get; set; }

            public static void BindConfig(ConfigFile configFile)
            {
                AlwaysOn = configFile.Bind("ChatView", "AlwaysOn", false,
                    "true 라면 채팅창을 언제나 보이게 합니다. 맵을 켰을때만 사라집니다. false 라면 원래 게임 설정대로 작동합니다. ");
                ChatOnDelay = configFile.Bind("ChatView", "ChatOnDelay", 10,
                    "다른이에게 채팅이 오면 10초간 노출됩니다. 초단위로 입력하세요. AlwaysOn 과 별도로 작동합니다.");
            }
        }

        private void Awake()
        {
            // Settings are bound before PatchAll so their entries exist before any patched method
            // reads them.
            Settings.BindConfig(Config);
            var harmony = new Harmony(PluginInfo.Guid);
            harmony.PatchAll();
            Log = this.Logger;
        }
    }

    [HarmonyPatch]
    public static class Patches
    {
        [HarmonyPostfix, HarmonyPatch(typeof(Chat), "Update")]
        public static void Chat_Update(Chat __instance)
        {
            // When AlwaysOn is false, nothing is changed and the game's own visibility logic
            // stands.
            if (LannoTor.Settings.AlwaysOn.Value)
            {
                // Runs after every Chat.Update, so it overrides whatever visibility the game set
                // that frame.
                if(!Minimap.instance.m_largeRoot.gameObject.activeSelf)
                    __instance.m_chatWindow.gameObject.SetActive(true);
                else
                    __instance.m_chatWindow.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Gives read and write access to Chat's m_hideTimer field, looked up by name.
        /// </summary>
        private static AccessTools.FieldRef<Chat, float> m_hideTimer =
            AccessTools.FieldRefAccess<Chat, float>("m_hideTimer");

        [HarmonyPostfix, HarmonyPatch(typeof(Chat), "OnNewChatMessage")]
        public static void Chat_OnNewChatMessage(Chat __instance, GameObject go, long senderID, Vector3 pos, Talker.Type type, string user, string text)
        {
            // With the default ChatOnDelay of 10, this writes -5; larger delays give more negative
            // values.
            m_hideTimer(__instance) = 5.0f - LannoTor.Settings.ChatOnDelay.Value;
        }
    }
}
