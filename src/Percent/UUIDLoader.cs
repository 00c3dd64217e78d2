/*
 * Checks for and reads a UUID string stored in PlayerPrefs under one fixed key.
 */
using UnityEngine;

namespace Percent
{
    public static class UUIDLoader
    {
        const string KEY = "UUID";

        public static bool hasUUID()
        {
            return PlayerPrefs.HasKey(KEY);
        }

        public static string tryGetUUID()
        {
            return PlayerPrefs.GetString(KEY);
        }
    }
}
