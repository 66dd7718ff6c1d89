/*
 * A view-model for one stored connection entry. It copies a Loginitem's fields into observable
 * properties, reports HasChanged by comparing them with that Loginitem, and copies them back into
 * it with GetValue. Connect chooses a database implementation from DatabaseType and, when that
 * succeeds, builds AppKeys over it. The key methods then read and write application keys through
 * that AppKeys. LoginDetails is the baseline for change tracking: Update replaces it and GetValue
 * rewrites it.
 */
using JaldeDor.LoginInfo;
using JaldeDor.SQLDatabase;
using NNViewModel;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

namespace JaldeDor
{
	public class DatabaseItem : DatabaseViewModel
	{
		public UserLoginModel SelectedUser { get; set; } = new UserLoginModel();

		public DatabaseItem(Loginitem item) : base(item.AppKey, item.AppCode)
		{
			Update(item);
		}

		protected override void OnIdle(object sender, EventArgs e)
		{
		}

		protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
		{
			// Reports no change while LoginDetails is null. Update relies on this while it loads
			// fields.
			if (base.PropertyHasChanged(propertyName) == false || LoginDetails is null) { return false; }
			return true;
		}

		public async Task<bool> CreateDatabase()
		{
			// Stores pending edits through the shared collection before connecting, and keeps the
			// ID that storage returns.
			if (HasChanged) { ID = await DatabaseCollection.Instance.Apply(this); }
			return Connect() ? Database.ValidateDatabase() : false;
		}

		public bool Connect()
		{
			// A type with no case, None included, leaves Database null, so Connect returns false
			// and ApplicationKeys keeps its earlier value.
			switch (LoginDetails.DatabaseType)
			{
				case DatabaseTypeEnum.Access:
					Database = AccessDB.Create(LoginDetails);
					break;
				case DatabaseTypeEnum.MySQL:
					Database = MySqlDB.Create(LoginDetails);
					break;
				case DatabaseTypeEnum.SQLCompact:
					Database = CompactDB.Create(LoginDetails);
					break;
				default:
					Database = null;
					break;
			}
			if (Database is null) return false;
			ApplicationKeys = new AppKeys(Database);
			return true;
		}

		public Loginitem GetValue()
		{
			// Writes into the same Loginitem object, so HasChanged is false afterwards until the
			// next edit.
			LoginDetails.ID = ID;
			LoginDetails.DatabaseType = DatabaseType;
			LoginDetails.Location = Location;
			LoginDetails.IsSelected = IsSelected;
			LoginDetails.IP = IP;
			LoginDetails.Port = Port;
			LoginDetails.DataSource = DataSource;
			LoginDetails.DataSourcePath = DataSourcePath;
			LoginDetails.UserName = UserName;
			LoginDetails.Password = Password;
			LoginDetails.AppCode = AppCode;
			LoginDetails.AppKey = AppKey;
			return LoginDetails;
		}

		public async void GetKey()
		{
			// Reconnects on every call, which replaces both Database and ApplicationKeys.
			if (Connect() == false)
			{
				return;
			}
			AppKeyItem item = await ApplicationKeys.GetItem(DataSource, AppCode, DefaultPaths.ApplicationName);
			// When no key is stored for this data source and code, the item's current AppKey is
			// written to storage. Otherwise the stored key replaces the local one.
			if (string.IsNullOrEmpty(item.AppKey) == true)
			{
				ApplyKey(item);
			}
			else { AppKey = item.AppKey; }
			AppCode = item.AppCode;
		}

		public bool HasChanged
		{
			get
			{
				if (LoginDetails is null)
					return false;

				// A difference in any one of these fields counts as a change. GetValue clears the
				// change by copying the fields across.
				return ID != LoginDetails.ID ||
					DatabaseType != LoginDetails.DatabaseType ||
					Location != LoginDetails.Location ||
					IsSelected != LoginDetails.IsSelected ||
					IP != LoginDetails.IP ||
					Port != LoginDetails.Port ||
					DataSource != LoginDetails.DataSource ||
					DataSourcePath != LoginDetails.DataSourcePath ||
					UserName != LoginDetails.UserName ||
					Password != LoginDetails.Password ||
					AppCode != LoginDetails.AppCode ||
					AppKey != LoginDetails.AppKey;
			}
		}

		public bool ValidateDatabase()
		{
			try
			{
				// Unlike CreateDatabase, this only copies edits into LoginDetails and does not
				// save them.
				if (HasChanged) { GetValue(); }
				return Connect() ? Database.ValidateDatabase() : false;
			}
			catch (Exception ex)
			{
				// Errors are shown to the user and then reported as false.
				MessageBox.Show(ex.Message, "Validate Database", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			return false;
		}

		public async Task ApplyKey(string applicationKey)
		{
			// Connects only when no AppKeys exist yet.
			if (ApplicationKeys == null && Connect() == false) { return; }
			AppKeyItem item = await ApplicationKeys.GetItem(DataSource, AppCode, DefaultPaths.ApplicationName);
			// AppKey is set before the write because the private overload copies it into the
			// fetched record.
			AppKey = applicationKey;
			await ApplyKey(item);
		}

		private async Task ApplyKey(AppKeyItem applicationKey)
		{
			if (ApplicationKeys == null && Connect() == false) { return; }
			applicationKey.AppKey = AppKey;
			await ApplicationKeys.SetItem(applicationKey);
		}

		void Update(Loginitem item)
		{
			// Cleared first so that the setters below are not counted as changes by
			// PropertyHasChanged.
			LoginDetails = null;
			IsSelected = item.IsSelected;
			ID = item.ID;
			DatabaseType = item.DatabaseType;
			Location = item.Location;
			IsSelected = item.IsSelected;
			IP = item.IP;
			Port = item.Port;
			// Example: for a SQL Compact entry with DataSource "data\\a.sdf" and an empty path,
			// the result is DataSource "a.sdf" and DataSourcePath "data\\a.sdf". Both then differ
			// from LoginDetails, so HasChanged is true right after loading.
			if (DatabaseType == DatabaseTypeEnum.SQLCompact && string.IsNullOrEmpty(item.DataSourcePath) == true)
			{
				DataSource = System.IO.Path.GetFileName(item.DataSource);
				DataSourcePath = item.DataSource;
			}
			else
			{
				DataSource = item.DataSource;
				DataSourcePath = item.DataSourcePath;
			}
			UserName = item.UserName;
			Password = item.Password;
			AppCode = item.AppCode;
			AppKey = item.AppKey;
			// Assigned last, which makes item the baseline for HasChanged.
			LoginDetails = item;
		}

		public AppKeys ApplicationKeys { get; private set; }

		public IJaldeDor Database { get; private set; }


		public Loginitem LoginDetails { get; private set; }

		public int ID
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}

		public DatabaseTypeEnum DatabaseType
		{
			get { return GetValue<DatabaseTypeEnum>(); }
			set { SetValue(value); }
		}

		public bool IsSelected
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		public string Password
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Neither PasswordStatus nor RetypePassword is part of HasChanged or GetValue.
		/// </summary>
		public string PasswordStatus
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string RetypePassword
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string UserName
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string DataSource
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string DataSourcePath
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string Location
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string IP
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string Port
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string AppCode
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string AppKey
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

	}
}
