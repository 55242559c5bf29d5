// Stand-in for Prime31's Play Game Services plugin (PlayGameServices, GPGManager events, GPGSnapshot): sign-in and saved games.
// Sign-in succeeds when the setting PLAYGAMES_STANDIN_DIR names a folder; each snapshot is a file in that folder.
using System;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public enum GPGSnapshotConflictPolicy { Manual, LongestPlaytime, LastKnownGood, MostRecentlyModified, HighestProgress }

	public class GPGSnapshot
	{
		public byte[] snapshotData;
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;
		public static event Action<string> loadSnapshotFailedEvent;
		public static event Action saveSnapshotSucceededEvent;
		public static event Action<string> saveSnapshotFailedEvent;

		internal static void AuthSucceeded(string id) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(id); }
		internal static void AuthFailed(string e) { if (authenticationFailedEvent != null) authenticationFailedEvent(e); }
		internal static void LoadSucceeded(GPGSnapshot s) { if (loadSnapshotSucceededEvent != null) loadSnapshotSucceededEvent(s); }
		internal static void LoadFailed(string e) { if (loadSnapshotFailedEvent != null) loadSnapshotFailedEvent(e); }
		internal static void SaveSucceeded() { if (saveSnapshotSucceededEvent != null) saveSnapshotSucceededEvent(); }
		internal static void SaveFailed(string e) { if (saveSnapshotFailedEvent != null) saveSnapshotFailedEvent(e); }
	}

	public static class PlayGameServices
	{
		private static string _folder;

		public static void authenticate()
		{
			string folder = Environment.GetEnvironmentVariable("PLAYGAMES_STANDIN_DIR");
			StandInLater.Run(() =>
			{
				if (string.IsNullOrEmpty(folder))
				{
					GPGManager.AuthFailed("Sign-in failed: no Play Games account on this device (setting PLAYGAMES_STANDIN_DIR)");
					return;
				}
				Directory.CreateDirectory(folder);
				_folder = folder;
				GPGManager.AuthSucceeded("player:" + Path.GetFileName(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar)));
			});
		}

		public static void loadSnapshot(string snapshotName)
		{
			// Without a connection the download never comes back (the game times the pull out).
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				Debug.Log("[PlayGameServices] no connection: snapshot " + snapshotName + " is not loaded");
				return;
			}
			StandInLater.Run(() =>
			{
				if (_folder == null)
				{
					GPGManager.LoadFailed("Not signed in");
					return;
				}
				string file = SnapshotFile(snapshotName);
				byte[] data = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
				GPGManager.LoadSucceeded(new GPGSnapshot { snapshotData = data });
			});
		}

		public static void saveSnapshot(string snapshotName, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy conflictPolicy)
		{
			byte[] copy = data == null ? new byte[0] : (byte[])data.Clone();
			StandInLater.Run(() =>
			{
				string file = _folder == null ? null : SnapshotFile(snapshotName);
				if (file == null) GPGManager.SaveFailed("Not signed in");
				else if (!createIfMissing && !File.Exists(file)) GPGManager.SaveFailed("Snapshot not found: " + snapshotName);
				else
				{
					File.WriteAllBytes(file, copy);
					GPGManager.SaveSucceeded();
				}
			});
		}

		public static void showSnapshotList(int maxSavedGamesToShow, string title, bool allowAddButton, bool allowDelete)
		{
			string[] names = _folder == null ? new string[0] : Array.ConvertAll(Directory.GetFiles(_folder), Path.GetFileName);
			Debug.Log("[PlayGameServices] snapshot list \"" + title + "\": " + string.Join(", ", names));
		}

		private static string SnapshotFile(string snapshotName)
		{
			return Path.Combine(_folder, Path.GetFileName(snapshotName));
		}
	}
}
