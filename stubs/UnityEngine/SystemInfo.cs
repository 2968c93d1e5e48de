// Stand-in for UnityEngine.SystemInfo (Unity engine): the device id is a stable hash of this
// machine's id (/etc/machine-id), or of its host name when there is none.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string deviceId;

        /// <summary>32 lowercase hex digits, the same on every run on this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    string source = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
                    if (source.Length == 0) source = Environment.MachineName;
                    byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(source));
                    deviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return deviceId;
            }
        }
    }
}
