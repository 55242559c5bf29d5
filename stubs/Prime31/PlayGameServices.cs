// Stand-in for Prime31's Play Game Services plugin (PlayGameServices, GPGManager events, GPGSnapshot): sign-in and saved games.
// Sign-in succeeds when the setting PLAYGAMES_STANDIN_DIR names a folder; each snapshot is a file in that folder.
using System;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public enum GPGSnapshotConflictPolicy { MostRecentlyModified }

	public class GPGSnapshot
	{
		public byte[] snapshotData;
	}

	public static class GPGManager
	{
		public static Action<string> authenticationSucceededEvent;
		public static Action<string> authenticationFailedEvent;
		public static Action<GPGSnapshot> loadSnapshotSucceededEvent;
		public static Action<string> loadSnapshotFailedEvent;
		public static Action saveSnapshotSucceededEvent;
		public static Action<string> saveSnapshotFailedEvent;
	}

	public static class PlayGameServices
	{
		private static string _folder;

		public static void authenticate()
		{
			string folder = Environment.GetEnvironmentVariable("PLAYGAMES_STANDIN_DIR");
			PlayerLoop.Later(() =>
			{
				if (string.IsNullOrEmpty(folder))
				{
					GPGManager.authenticationFailedEvent?.Invoke("Sign-in failed: no Play Games account on this device (setting PLAYGAMES_STANDIN_DIR)");
					return;
				}
				Directory.CreateDirectory(folder);
				_folder = folder;
				GPGManager.authenticationSucceededEvent?.Invoke("player:" + Path.GetFileName(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar)));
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
			PlayerLoop.Later(() =>
			{
				if (_folder == null)
				{
					GPGManager.loadSnapshotFailedEvent?.Invoke("Not signed in");
					return;
				}
				string file = SnapshotFile(snapshotName);
				byte[] data = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
				GPGManager.loadSnapshotSucceededEvent?.Invoke(new GPGSnapshot { snapshotData = data });
			});
		}

		/// <summary>
		/// This stub ignores createIfMissing, description and conflictPolicy and just overwrites
		/// the file, whereas Play Games saved games keep the description as snapshot metadata and
		/// settle conflicts by the given policy.
		/// </summary>
		public static void saveSnapshot(string snapshotName, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy conflictPolicy)
		{
			PlayerLoop.Later(() =>
			{
				if (_folder == null)
				{
					GPGManager.saveSnapshotFailedEvent?.Invoke("Not signed in");
					return;
				}
				File.WriteAllBytes(SnapshotFile(snapshotName), data);
				GPGManager.saveSnapshotSucceededEvent?.Invoke();
			});
		}

		/// <summary>
		/// This stub only logs the file names, whereas the plugin opens the saved-games screen.
		/// </summary>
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
