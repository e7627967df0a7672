/*
 * Constants that identify the plugin, used by LannoTor's attribute and Harmony.
 */
using System;

namespace TelleTra
{
    public static class PluginInfo
    {
        public const string Name = "VelriVik";
        public const string Guid = "TelleTra";
        public const string Version = "1.0.0";
    }
}
