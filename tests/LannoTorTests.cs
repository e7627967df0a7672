/*
 * Tests the plugin against the stubs: each test writes a config file, loads the plugin through
 * AddComponent, then steps a fresh Chat a frame at a time and checks whether its window is shown.
 */
using System.IO;
using HarmonyLib;
using TelleTra;
using UnityEngine;
using Xunit;

public class LannoTorTests
{
    private static Chat Load(string config)
    {
        Directory.CreateDirectory("BepInEx/config");
        // Bind reads the file only when it is called, so the file has to be written before the
        // plugin is loaded.
        File.WriteAllText("BepInEx/config/TelleTra-VelriVik.cfg", config);
        new GameObject().AddComponent<LannoTor>();
        return new Chat();
    }

    [Fact]
    public void Loading_PatchesUnderGuid_GameDecidesWhenAlwaysOnIsFalse()
    {
        var chat = Load("AlwaysOn = false");
        Assert.True(Harmony.HasAnyPatches("TelleTra"));
        chat.Update();
        Assert.False(chat.m_chatWindow.activeSelf);
    }

    [Fact]
    public void AlwaysOn_ShowsChatUnlessLargeMapIsOpen()
    {
        var chat = Load("AlwaysOn = true");
        chat.Update();
        Assert.True(chat.m_chatWindow.activeSelf);
        Minimap.instance.m_largeRoot.SetActive(true);
        chat.Update();
        // The minimap is a shared static, so it is closed again before the next test runs.
        Minimap.instance.m_largeRoot.SetActive(false);
        Assert.False(chat.m_chatWindow.activeSelf);
    }

    [Fact]
    public void ChatOnDelay_ShowsChatThatManyFramesAfterAMessage()
    {
        var chat = Load("ChatOnDelay = 3");
        chat.OnNewChatMessage(new GameObject(), 1, new Vector3(), Talker.Type.Normal, "user", "hi");
        for (var frame = 0; frame < 4; frame++)
        {
            chat.Update();
            // The stub alone would show the chat for four frames, with timers 0 to 3, all below 5;
            // with a delay of 3 the fourth frame must be hidden.
            Assert.Equal(frame < 3, chat.m_chatWindow.activeSelf);
        }
    }
}
