using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;


namespace Fenvivan.VersionManagerFramework
{
	/// <summary>
	/// ELVOVEXVersionManager responsible for this framework, it would be call when Application would load
	/// after Unity SplashScreen is display. 
	/// 
	/// BEFORE INSTANCE TO RUN, CALL InitializeWithFilePath(String _path) OR Initialize(),
	/// SET THE RUNNING VERSION,
	/// AND SETUP THE ELVOVEXMigrationStrategyProvider with all the strategy declared
	/// AND REGISTER THE EVENTAWARE DELEGATE
	/// </summary>
	/// 
	public class ELVOVEXVersionManager
	{
		/// <summary>
		/// Files are read and written with BinaryFormatter as one boxed int.
		/// </summary>
		public String _filePathWithName;
		private ELVOVEXMigrationStrategyProvider _migrationStrategyProvider;
		private ELVOVEXVersionManagerConfiguration _versionManagerConfiguration;
		private ELVOVEXMigrationStrategyTemplate _strategy;
		private SMPIVersionManagerEventAware _eventDelegate;
		private List<SMPICustomVersionManagerBehaviour> _listCustomVersionManager;

		/// <summary>
		/// Static, so handlers are shared by all managers. The empty default delegates allow a call
		/// with no subscribers.
		/// </summary>
		public static Action OnStartMigration = delegate { };
		public static Action<bool> OnCompletedMigration = delegate { };

		/// <summary>
		/// Initializes the manager with the path of the version file.
		/// </summary>
		public void InitializeWithFilePath(String _path)
		{
			this._filePathWithName = _path;
			this.CreateMembers ();
		}
		/// <summary>
		/// Initializes the manager.  Takes no argument.
		/// 
		/// Basic Implementation for passing a file with a name of version.txt
		/// </summary>
		public void Initialize()
		{
			this._filePathWithName = Application.persistentDataPath +  "/version.txt";
			this.CreateMembers ();
		}

		/// <summary>
		/// Replaces the provider, configuration and custom list, so strategies or a running version
		/// set before initialization are lost.
		/// </summary>
		private void CreateMembers()
		{
			this._migrationStrategyProvider = new ELVOVEXMigrationStrategyProvider ();
			this._versionManagerConfiguration = new ELVOVEXVersionManagerConfiguration ();
			this._listCustomVersionManager = new List<SMPICustomVersionManagerBehaviour> ();
		}

		public void SetRunningVersion(int version)
		{
			this._versionManagerConfiguration.CURRENT_VERSION = version;
		}

		public void SetVersionManagerEventAware(SMPIVersionManagerEventAware eventAware)
		{
			this._eventDelegate = eventAware;
		}

		public SMPIVersionManagerEventAware GetVersionManagerEventAware()
		{
			return this._eventDelegate;
		}

		public void SetMigrationStrategyProvider(ELVOVEXMigrationStrategyProvider provider)
		{
			this._migrationStrategyProvider = provider;
		}

		public void SetVersionManagerConfiguration(ELVOVEXVersionManagerConfiguration config)
		{
			this._versionManagerConfiguration = config;
		}

		public ELVOVEXMigrationStrategyProvider GetMigrationStrategyProvider()
		{
			return this._migrationStrategyProvider;
		}

		public ELVOVEXVersionManagerConfiguration GetVersionManagerConfiguration()
		{
			return this._versionManagerConfiguration;
		}


		public void AddCustomVersionManager(SMPICustomVersionManagerBehaviour customVersionManager)
		{
			if(!this._listCustomVersionManager.Contains (customVersionManager))
			{
				this._listCustomVersionManager.Add (customVersionManager);
			}
		}

		public void RemoveCustomVersionManager(SMPICustomVersionManagerBehaviour customVersionManager)
		{
			if(this._listCustomVersionManager.Contains (customVersionManager))
			{
				this._listCustomVersionManager.Remove (customVersionManager);
			}
		}

		public List<SMPICustomVersionManagerBehaviour> GetCustomVersionManagerBehaviour()
		{
			return this._listCustomVersionManager;
		}
		/// <summary>
		/// This is the core method to run to perform the migration. If the method is not called the migration
		/// would not take place.
		/// 
		/// YOU SHOULD CALL THIS METHOD WHEN YOUR APPLICATION START FROM THERE MANAGE YOUR CUSTOMIZATION
		/// ON VERSIONING
		/// </summary>
		public void PerformMigrationIfNecessary()
		{
			// Order matters: resolve the installed version (file, then custom managers), compare
			// it with running, then migrate or write the running version. OnCompletedMigration is
			// true only when a strategy ran.
			OnStartMigration();

			bool _isDataMigrate = false;
			int _installedVersion = 0;

			///**
			/// if the version file is not found, the installed version is -1. 
			/// if there's a custom version to be use. If no, the migration would not happen.
			/// New Player !! Create New version file with the current running version
			/// **/
			_installedVersion = this.GetInstalledVersion ();
				
			// -1 means no version file. The custom managers are asked in order, and the first
			// value that is not -1 wins.
			if(_installedVersion == -1)
			{
				//Check Custom Version Manager if not null
			
				if(this._listCustomVersionManager != null && this._listCustomVersionManager.Count > 0)
				{	
					
					foreach(SMPICustomVersionManagerBehaviour v in this._listCustomVersionManager)
					{
						_installedVersion = v.GetInstalledVersion();
						if(_installedVersion != -1)
						{
							break;
						}
					}
					if(_installedVersion == -1)
					{
						Debug.Log ("Custom version available but not match any of the player data");
					}
				}
				else 
				{
					Debug.Log ("Can't find any version file or Custom version available\nThis player supposed to be new player");
				}
			}

			// The comparison reads the file again and ignores the version found by a custom
			// manager. A player found only through a custom manager still goes on to the strategy
			// lookup.
			if(!(this.IsInstalledVersionMatchRunningVersion(this.GetRunningVersion ())))
			{
				//Data is not matched or doesn't exist
				/// Check for registered migration strategy
				/// 
				if(this.ShouldImplementMigration(_installedVersion))
				{
					/// Get the strategy from the list
					/// 

					this._strategy = 
					this._migrationStrategyProvider.GetMigrationStrategyWithVersion(
						_installedVersion, this.GetRunningVersion ());

					// The version file is updated even when the migration cancelled or failed,
					// because ApplyMigrationTemplate catches MigrationException and returns
					// normally.
					this._strategy.ApplyMigrationTemplate ();
					Debug.Log ("Apply Existed strategy and update version file to running version");
					
					//Everything is fine, override the version file with running version
					this.CreateOrUpdateVersionNumber (this.GetRunningVersion ());

					_isDataMigrate = true;

				}
				else
				{
					// Reached both by new players and by installed versions that have no strategy,
					// so an unsupported upgrade just rewrites the file with no migration.
					Debug.Log ("New Player !! Create New version file with the current running version");
					this.CreateOrUpdateVersionNumber(this.GetRunningVersion());

					_isDataMigrate = false;
				} 
			}
			else
			{
				Debug.Log ("Version Installed is the same");

				// DidInstallVerified fires only on an exact version match.
				if(this._eventDelegate != null)
				{
					this._eventDelegate.DidInstallVerified ();
				}
				
				_isDataMigrate = false;
			}
			OnCompletedMigration(_isDataMigrate);
		}

		public int GetRunningVersion()
		{
			return this._versionManagerConfiguration.CURRENT_VERSION;
		}

		/// <summary>
		/// This method is use only if you want to create the version file or 
		/// no match is found for versioning file. Make sure that 
		/// this method is only to call by happy flow.
		/// 
		/// 
		/// On your migration strategy make sure to call this to update version file
		/// </summary>
		public void CreateOrUpdateVersionNumber(int version)
		{
			// File.Create truncates any existing file. An exception before Close leaves the stream
			// open.
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = File.Create (this._filePathWithName);
			bf.Serialize (file, version);
			file.Close ();
		}

		/// <summary>
		/// Use to check if the installed version is matched
		/// the running version.
		/// </summary>
		/// <returns><c>true</c>, if installed version match running version was ised,
		/// <c>false</c> otherwise. </returns>
		/// 
		public bool IsInstalledVersionMatchRunningVersion(int version)
		{
			if(version == this.GetInstalledVersion ())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Determines whether this instance should implement migration.  
		/// 
		/// This method uses to check if current installed
		/// version is supported by the running version. If not match return
		/// false. This stating that the installed version does not support
		/// in the running version.
		/// </summary>
		/// <returns><c>true</c> if this instance should implement migration; otherwise, <c>false</c>.</returns>
		public bool ShouldImplementMigration(int version)
		{
			return this._migrationStrategyProvider.ShouldImplementMigration (version, this.GetRunningVersion ());
		}

		/// <summary>
		/// Use to return the installed version in the file path.
		/// </summary>
		/// <remarks>
		/// If there's no version file found, return -1 since it's a new player.  Check your logic the value of -1.
		/// </remarks>
		/// <returns>The installed version.</returns>
		public int GetInstalledVersion()
		{
			// A file with a version is read back as an int. The binder rejects any other type,
			// which throws a SerializationException instead of returning -1.
			if (File.Exists (this._filePathWithName)) {
				BinaryFormatter bf = new BinaryFormatter ();
				bf.Binder = new VersionNumberBinder ();
				// Closed even when Deserialize throws.
				using (FileStream file = File.Open (this._filePathWithName, FileMode.Open)) {
					return (int)bf.Deserialize (file);
				}
			}
			return -1;
		}


		/// <summary>
		/// Resets the version.  
		/// 
		/// Use only to reset the version and delete the file.
		/// </summary>
		public void ResetVersion()
		{
			if (File.Exists (this._filePathWithName)) {
				File.Delete (this._filePathWithName);
			} 
		}

		public List<ELVOVEXMigrationStrategyTemplate> GetStrategies()
		{
			return this._migrationStrategyProvider.GetAllMigrationStrategies ();
		}

		public bool IsCurrentVersionSupported()
		{
			return false;
		}

		public ELVOVEXMigrationStrategyTemplate FindMigrationStrategies(int installedVersion)
		{
			return this._migrationStrategyProvider.GetMigrationStrategyWithVersion (installedVersion, this.GetRunningVersion ());
		}

		public void AddMigrationStrategy(ELVOVEXMigrationStrategyTemplate strategy)
		{
			this._migrationStrategyProvider.AddMigrationStrategy (strategy);
		}

		public void RemoveMigrationStrategy(ELVOVEXMigrationStrategyTemplate strategy)
		{
			this._migrationStrategyProvider.RemoveMigrationStrategy (strategy);
		}

		public void SetEventDelegate(SMPIVersionManagerEventAware eventDelegate)
		{
			this._eventDelegate = eventDelegate;
		}

		/// <summary>
		/// Only lets the version number type be read back from the version file.
		/// </summary>
		private sealed class VersionNumberBinder : SerializationBinder
		{
			/// <summary>
			/// Only the System.Int32 type name is accepted, whatever assembly name comes with it.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(int).FullName)
				{
					return typeof(int);
				}
				throw new SerializationException ("Unexpected type in version file: " + typeName);
			}
		}
	}
}
