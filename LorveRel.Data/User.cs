/*
 * Maps dbo.Users rows to User objects keyed by a string UserId. Scalar columns use the usual
 * guarded setter order with change events. The class owns three child collections, ClubMembers,
 * ClubVisitors and UserApplications. Each is an EntitySet whose attach and detach callbacks set or
 * clear the child's User reference when an item is added or removed, keeping the child's key in
 * step. City is a one-way foreign-key link that copies its key into CityId. Once it is loaded or
 * assigned, CityId can no longer be set directly to a different value.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Users")]
	public partial class User : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single empty-name args instance is used for every PropertyChanging raise on a User.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Holds the primary key. Child rows match it through their UserId or VisitorId columns.
		/// </summary>
		private string _UserId;
		
		private string _FullName;
		
		private string _Email;
		
		/// <summary>
		/// Stored as a Bit column, so a new User defaults to false.
		/// </summary>
		private bool _Gender;
		
		private System.DateTime _Birthday;
		
		private string _FavoriteTechnical;
		
		private string _Description;
		
		private System.DateTime _RegistionDateTime;
		
		private System.Nullable<System.DateTime> _LastLoginDateTime;
		
		private string _LastLoginIp;
		
		private System.Nullable<int> _VisitTotal;
		
		private string _PhotoFileName;
		
		private string _PrivacySettings;
		
		/// <summary>
		/// Stored as a nullable string of up to 200 characters. No association in this class ties
		/// it to another entity.
		/// </summary>
		private string _TitleId;
		
		/// <summary>
		/// Shares its value with _City. The City setter writes this field directly.
		/// </summary>
		private System.Nullable<int> _CityId;
		
		private System.Nullable<int> _GrandTotalMark;
		
		private System.Nullable<int> _TodayMark;
		
		private System.Nullable<System.DateTime> _LastUpdateMarkDateTime;
		
		/// <summary>
		/// These collections are created in the constructor with callbacks. Their properties
		/// replace contents rather than the set objects.
		/// </summary>
		private EntitySet<ClubMember> _ClubMembers;
		
		private EntitySet<ClubVisitor> _ClubVisitors;
		
		private EntitySet<UserApplication> _UserApplications;
		
		/// <summary>
		/// The parent City reference. Its loaded-or-assigned flag locks CityId.
		/// </summary>
		private EntityRef<City> _City;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnUserIdChanging(string value);
    partial void OnUserIdChanged();
    partial void OnFullNameChanging(string value);
    partial void OnFullNameChanged();
    partial void OnEmailChanging(string value);
    partial void OnEmailChanged();
    partial void OnGenderChanging(bool value);
    partial void OnGenderChanged();
    partial void OnBirthdayChanging(System.DateTime value);
    partial void OnBirthdayChanged();
    partial void OnFavoriteTechnicalChanging(string value);
    partial void OnFavoriteTechnicalChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnRegistionDateTimeChanging(System.DateTime value);
    partial void OnRegistionDateTimeChanged();
    partial void OnLastLoginDateTimeChanging(System.Nullable<System.DateTime> value);
    partial void OnLastLoginDateTimeChanged();
    partial void OnLastLoginIpChanging(string value);
    partial void OnLastLoginIpChanged();
    partial void OnVisitTotalChanging(System.Nullable<int> value);
    partial void OnVisitTotalChanged();
    partial void OnPhotoFileNameChanging(string value);
    partial void OnPhotoFileNameChanged();
    partial void OnPrivacySettingsChanging(string value);
    partial void OnPrivacySettingsChanged();
    partial void OnTitleIdChanging(string value);
    partial void OnTitleIdChanged();
    partial void OnCityIdChanging(System.Nullable<int> value);
    partial void OnCityIdChanged();
    partial void OnGrandTotalMarkChanging(System.Nullable<int> value);
    partial void OnGrandTotalMarkChanged();
    partial void OnTodayMarkChanging(System.Nullable<int> value);
    partial void OnTodayMarkChanged();
    partial void OnLastUpdateMarkDateTimeChanging(System.Nullable<System.DateTime> value);
    partial void OnLastUpdateMarkDateTimeChanged();
    #endregion

		public User()
		{
			// EntitySet calls the first delegate when an item is added and the second when one is
			// removed. Wiring them here means every add or remove, including those done by Assign,
			// updates the child's User link.
			this._ClubMembers = new EntitySet<ClubMember>(new Action<ClubMember>(this.attach_ClubMembers), new Action<ClubMember>(this.detach_ClubMembers));
			this._ClubVisitors = new EntitySet<ClubVisitor>(new Action<ClubVisitor>(this.attach_ClubVisitors), new Action<ClubVisitor>(this.detach_ClubVisitors));
			this._UserApplications = new EntitySet<UserApplication>(new Action<UserApplication>(this.attach_UserApplications), new Action<UserApplication>(this.detach_UserApplications));
			// Starts unloaded, so CityId may be set directly until a City is loaded or assigned.
			this._City = default(EntityRef<City>);
			OnCreated();
		}
		
		/// <summary>
		/// This key is not database-generated. The caller must set it, up to 32 characters, before
		/// insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", DbType="NVarChar(32) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string UserId
		{
			get
			{
				return this._UserId;
			}
			set
			{
				// Strings compare by content, so re-assigning an equal id raises nothing.
				if ((this._UserId != value))
				{
					this.OnUserIdChanging(value);
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
					this.OnUserIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FullName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string FullName
		{
			get
			{
				return this._FullName;
			}
			set
			{
				if ((this._FullName != value))
				{
					this.OnFullNameChanging(value);
					this.SendPropertyChanging();
					this._FullName = value;
					this.SendPropertyChanged("FullName");
					this.OnFullNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Required. The setter does not check null or the 100-character limit; the database does
		/// on write.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string Email
		{
			get
			{
				return this._Email;
			}
			set
			{
				if ((this._Email != value))
				{
					this.OnEmailChanging(value);
					this.SendPropertyChanging();
					this._Email = value;
					this.SendPropertyChanged("Email");
					this.OnEmailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Gender", DbType="Bit NOT NULL")]
		public bool Gender
		{
			get
			{
				return this._Gender;
			}
			set
			{
				if ((this._Gender != value))
				{
					this.OnGenderChanging(value);
					this.SendPropertyChanging();
					this._Gender = value;
					this.SendPropertyChanged("Gender");
					this.OnGenderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Birthday", DbType="DateTime NOT NULL")]
		public System.DateTime Birthday
		{
			get
			{
				return this._Birthday;
			}
			set
			{
				if ((this._Birthday != value))
				{
					this.OnBirthdayChanging(value);
					this.SendPropertyChanging();
					this._Birthday = value;
					this.SendPropertyChanged("Birthday");
					this.OnBirthdayChanged();
				}
			}
		}
		
		/// <summary>
		/// Optional NVarChar(200), so null is allowed.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FavoriteTechnical", DbType="NVarChar(200)")]
		public string FavoriteTechnical
		{
			get
			{
				return this._FavoriteTechnical;
			}
			set
			{
				if ((this._FavoriteTechnical != value))
				{
					this.OnFavoriteTechnicalChanging(value);
					this.SendPropertyChanging();
					this._FavoriteTechnical = value;
					this.SendPropertyChanged("FavoriteTechnical");
					this.OnFavoriteTechnicalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(1000)")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		/// <summary>
		/// Required DateTime, so an unset value is DateTime.MinValue in memory.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegistionDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime RegistionDateTime
		{
			get
			{
				return this._RegistionDateTime;
			}
			set
			{
				if ((this._RegistionDateTime != value))
				{
					this.OnRegistionDateTimeChanging(value);
					this.SendPropertyChanging();
					this._RegistionDateTime = value;
					this.SendPropertyChanged("RegistionDateTime");
					this.OnRegistionDateTimeChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable, so null and a real timestamp are distinct states.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastLoginDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastLoginDateTime
		{
			get
			{
				return this._LastLoginDateTime;
			}
			set
			{
				if ((this._LastLoginDateTime != value))
				{
					this.OnLastLoginDateTimeChanging(value);
					this.SendPropertyChanging();
					this._LastLoginDateTime = value;
					this.SendPropertyChanged("LastLoginDateTime");
					this.OnLastLoginDateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastLoginIp", DbType="NVarChar(50)")]
		public string LastLoginIp
		{
			get
			{
				return this._LastLoginIp;
			}
			set
			{
				if ((this._LastLoginIp != value))
				{
					this.OnLastLoginIpChanging(value);
					this.SendPropertyChanging();
					this._LastLoginIp = value;
					this.SendPropertyChanged("LastLoginIp");
					this.OnLastLoginIpChanged();
				}
			}
		}
		
		/// <summary>
		/// A nullable counter. Null to 0 counts as a change and raises events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VisitTotal", DbType="Int")]
		public System.Nullable<int> VisitTotal
		{
			get
			{
				return this._VisitTotal;
			}
			set
			{
				if ((this._VisitTotal != value))
				{
					this.OnVisitTotalChanging(value);
					this.SendPropertyChanging();
					this._VisitTotal = value;
					this.SendPropertyChanged("VisitTotal");
					this.OnVisitTotalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhotoFileName", DbType="NVarChar(100)")]
		public string PhotoFileName
		{
			get
			{
				return this._PhotoFileName;
			}
			set
			{
				if ((this._PhotoFileName != value))
				{
					this.OnPhotoFileNameChanging(value);
					this.SendPropertyChanging();
					this._PhotoFileName = value;
					this.SendPropertyChanged("PhotoFileName");
					this.OnPhotoFileNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrivacySettings", DbType="NVarChar(100)")]
		public string PrivacySettings
		{
			get
			{
				return this._PrivacySettings;
			}
			set
			{
				if ((this._PrivacySettings != value))
				{
					this.OnPrivacySettingsChanging(value);
					this.SendPropertyChanging();
					this._PrivacySettings = value;
					this.SendPropertyChanged("PrivacySettings");
					this.OnPrivacySettingsChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleId", DbType="NVarChar(200)")]
		public string TitleId
		{
			get
			{
				return this._TitleId;
			}
			set
			{
				if ((this._TitleId != value))
				{
					this.OnTitleIdChanging(value);
					this.SendPropertyChanging();
					this._TitleId = value;
					this.SendPropertyChanged("TitleId");
					this.OnTitleIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CityId", DbType="Int")]
		public System.Nullable<int> CityId
		{
			get
			{
				return this._CityId;
			}
			set
			{
				if ((this._CityId != value))
				{
					// Once a City is loaded or assigned, a differing CityId would contradict it,
					// so the setter throws ForeignKeyReferenceAlreadyHasValueException.
					if (this._City.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCityIdChanging(value);
					this.SendPropertyChanging();
					this._CityId = value;
					this.SendPropertyChanged("CityId");
					this.OnCityIdChanged();
				}
			}
		}
		
		/// <summary>
		/// GrandTotalMark and TodayMark are independent nullable integers. Nothing in this class
		/// keeps them consistent with each other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GrandTotalMark", DbType="Int")]
		public System.Nullable<int> GrandTotalMark
		{
			get
			{
				return this._GrandTotalMark;
			}
			set
			{
				if ((this._GrandTotalMark != value))
				{
					this.OnGrandTotalMarkChanging(value);
					this.SendPropertyChanging();
					this._GrandTotalMark = value;
					this.SendPropertyChanged("GrandTotalMark");
					this.OnGrandTotalMarkChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TodayMark", DbType="Int")]
		public System.Nullable<int> TodayMark
		{
			get
			{
				return this._TodayMark;
			}
			set
			{
				if ((this._TodayMark != value))
				{
					this.OnTodayMarkChanging(value);
					this.SendPropertyChanging();
					this._TodayMark = value;
					this.SendPropertyChanged("TodayMark");
					this.OnTodayMarkChanged();
				}
			}
		}
		
		/// <summary>
		/// A nullable timestamp with no logic tying it to the mark fields here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastUpdateMarkDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastUpdateMarkDateTime
		{
			get
			{
				return this._LastUpdateMarkDateTime;
			}
			set
			{
				if ((this._LastUpdateMarkDateTime != value))
				{
					this.OnLastUpdateMarkDateTimeChanging(value);
					this.SendPropertyChanging();
					this._LastUpdateMarkDateTime = value;
					this.SendPropertyChanged("LastUpdateMarkDateTime");
					this.OnLastUpdateMarkDateTimeChanged();
				}
			}
		}
		
		/// <summary>
		/// The getter always returns the same set. The setter uses Assign to replace its contents,
		/// so the attach and detach callbacks stay wired and run for each item.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_ClubMember", Storage="_ClubMembers", ThisKey="UserId", OtherKey="UserId")]
		public EntitySet<ClubMember> ClubMembers
		{
			get
			{
				return this._ClubMembers;
			}
			set
			{
				this._ClubMembers.Assign(value);
			}
		}
		
		/// <summary>
		/// OtherKey is VisitorId, so a ClubVisitor belongs to this user through its VisitorId
		/// column rather than a UserId column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_ClubVisitor", Storage="_ClubVisitors", ThisKey="UserId", OtherKey="VisitorId")]
		public EntitySet<ClubVisitor> ClubVisitors
		{
			get
			{
				return this._ClubVisitors;
			}
			set
			{
				this._ClubVisitors.Assign(value);
			}
		}
		
		/// <summary>
		/// As with the other sets, Assign swaps the contents and runs the callbacks for every item.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_UserApplication", Storage="_UserApplications", ThisKey="UserId", OtherKey="UserId")]
		public EntitySet<UserApplication> UserApplications
		{
			get
			{
				return this._UserApplications;
			}
			set
			{
				this._UserApplications.Assign(value);
			}
		}
		
		/// <summary>
		/// This link is one-way from this side. No collection on City is updated here.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="City_User", Storage="_City", ThisKey="CityId", OtherKey="CityId", IsForeignKey=true)]
		public City City
		{
			get
			{
				return this._City.Entity;
			}
			set
			{
				City previousValue = this._City.Entity;
				// The body runs for a different City, or on the first assignment even of null,
				// which marks the reference as assigned and locks CityId.
				if (((previousValue != value) 
							|| (this._City.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._City.Entity = value;
					if ((value != null))
					{
						// The key is copied from the City. For example, a City with CityId 12
						// leaves _CityId at 12.
						this._CityId = value.CityId;
					}
					else
					{
						// Clearing the City sets CityId to null, which this nullable column
						// allows.
						this._CityId = default(Nullable<int>);
					}
					// Only events named "City" are raised. CityId's hooks and events do not fire.
					this.SendPropertyChanged("City");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_ClubMembers(ClubMember entity)
		{
			// Marks this User as changing before the child is linked, then the child's own User
			// setter updates its reference and key.
			this.SendPropertyChanging();
			entity.User = this;
		}
		
		private void detach_ClubMembers(ClubMember entity)
		{
			this.SendPropertyChanging();
			// Clearing the child's User goes through the child's setter, which also clears its
			// stored key.
			entity.User = null;
		}
		
		private void attach_ClubVisitors(ClubVisitor entity)
		{
			this.SendPropertyChanging();
			entity.User = this;
		}
		
		private void detach_ClubVisitors(ClubVisitor entity)
		{
			this.SendPropertyChanging();
			entity.User = null;
		}
		
		private void attach_UserApplications(UserApplication entity)
		{
			// Same pattern for applications: signal the change on this User, then point the
			// application at it.
			this.SendPropertyChanging();
			entity.User = this;
		}
		
		private void detach_UserApplications(UserApplication entity)
		{
			// Removing an application from the set unlinks it by setting its User to null.
			this.SendPropertyChanging();
			entity.User = null;
		}
	}
}
