/*
 * Stores strings, dates and string sets in a private Android SharedPreferences file that is opened
 * once, when the class is first used. Every method locks that same Prefs object, so the
 * read-modify-write in AddToList and RemoveFromList cannot interleave with another call through
 * this class. Each write uses Commit, which persists the change before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace com.with
{
    public static class ApplSettings
    {
        private static readonly ISharedPreferences Prefs = Application.Context.GetSharedPreferences("config_ss12", FileCreationMode.Private);
        public static void SaveData(string name, string val)
        {
            lock (Prefs)
            {
                using (var e = Prefs.Edit())
                {
                    e.PutString(name, val);
                    e.Commit();
                }
            }
        }

        public static string GetData(string name, string def = null)
        {
            lock (Prefs)
            {
                return Prefs.GetString(name, def);
            }
        }

        public static void SaveDateTime(string name, DateTime val)
        {
            lock (Prefs)
            {
                using (var e = Prefs.Edit())
                {
                    // ToBinary packs the ticks and the Kind into one long, and GetDateTime
                    // reverses this with FromBinary.
                    e.PutLong(name, val.ToBinary());
                    e.Commit();
                }
            }
        }

        public static DateTime GetDateTime(string name)
        {
            lock (Prefs)
            {
                // A missing key reads as 0, which gives DateTime.MinValue.
                return DateTime.FromBinary(Prefs.GetLong(name, 0));
            }
        }

        public static void SaveList(string name, string[] val)
        {
            lock (Prefs)
            {
                using (var e = Prefs.Edit())
                {
                    // A string set keeps no order and drops duplicates, so saving {"b","a","b"}
                    // reads back as two items in any order.
                    e.PutStringSet(name, val);
                    e.Commit();
                }
            }
        }

        public static string[] GetList(string name, string[] def = null)
        {
            // With no default, a missing key yields an empty array instead of null.
            if (def == null) def = new string[0];
            lock (Prefs)
            {
                return Prefs.GetStringSet(name, def).ToArray();
            }
        }

        public static void AddToList(string name, string v)
        {
            lock (Prefs)
            {
                using (var e = Prefs.Edit())
                {
                    var list = Prefs.GetStringSet(name, new List<string>()).ToList();
                    // Returning here disposes the editor without committing, so adding a value
                    // that is already present leaves the stored set as it was.
                    if (list.Contains(v)) return;
                    list.Add(v);
                    e.PutStringSet(name, list);
                    e.Commit();
                }
            }
        }

        public static void RemoveFromList(string name, string v)
        {
            lock (Prefs)
            {
                using (var e = Prefs.Edit())
                {
                    var list = Prefs.GetStringSet(name, new List<string>()).ToList();
                    // An absent value causes no write at all.
                    if (!list.Contains(v)) return;
                    list.Remove(v);
                    e.PutStringSet(name, list);
                    e.Commit();
                }
            }
        }
    }
}
