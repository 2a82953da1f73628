// Stand-in for the Percent SDK's UUIDLoader: the device UUID, made on first request and kept in
// PlayerPrefs under "Percent_UUID".
using UnityEngine;

namespace Percent
{
    public static class UUIDLoader
    {
        private const string Key = "Percent_UUID";

        public static bool hasUUID() { return PlayerPrefs.HasKey(Key); }

        public static string tryGetUUID()
        {
            if (!hasUUID()) PlayerPrefs.SetString(Key, System.Guid.NewGuid().ToString());
            return PlayerPrefs.GetString(Key, string.Empty);
        }
    }
}
