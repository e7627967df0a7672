// The host's part: loads the plugin as the mod loader does, then plays a frame of the game a line.
using System;
using TelleTra;
using UnityEngine;

new GameObject().AddComponent<LannoTor>();
var chat = new Chat();
var map = Minimap.instance.m_largeRoot;
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line == "map")
        map.SetActive(!map.activeSelf);
    else if (line.StartsWith("chat "))
        chat.OnNewChatMessage(new GameObject(), 1, new Vector3(), Talker.Type.Normal, "other", line.Substring(5));
    chat.Update();
    Console.WriteLine(chat.m_chatWindow.activeSelf ? "chat shown" : "chat hidden");
}
