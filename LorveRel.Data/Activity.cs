/*
 * Maps a row of dbo.Activities to a change-tracked object with twenty-two column properties and
 * one Club reference. Every column setter skips unchanged values and otherwise runs, in order, the
 * partial Changing hook, PropertyChanging, the field write, PropertyChanged and the Changed hook;
 * none of them checks ranges or the relation between dates and limits. ClubId and the Club
 * property share one key field: assigning Club copies its ClubId, and once Club is loaded or
 * assigned, writing ClubId directly throws.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Activities")]
	public partial class Activity : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every instance: PropertyChanging always carries this empty-named args object,
		/// while PropertyChanged gets a new one per call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ActivityId;
		
		private string _ActivityName;
		
		private System.DateTime _BeginDateTime;
		
		private System.DateTime _EndDateTime;
		
		private string _Description;
		
		private int _ActivityType;
		
		private string _Subject;
		
		private string _TargetAudience;
		
		private System.DateTime _JoinDeadLine;
		
		private string _Address;
		
		private string _Expense;
		
		private int _SignUpLimit;
		
		private string _Phone;
		
		private string _Email;
		
		private string _MSN;
		
		private int _QQ;
		
		private int _ClubId;
		
		private int _CityId;
		
		private int _State;
		
		private bool _IsNeedPermission;
		
		private bool _IsPublic;
		
		private int _SingleUserSignUpLimit;
		
		/// <summary>
		/// Related Club row, kept in step with _ClubId by the Club setter; a default value counts
		/// as neither loaded nor assigned.
		/// </summary>
		private EntityRef<Club> _Club;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Optional hooks that another partial declaration may implement, for example OnCreated to set
    /// defaults after construction; calls to unimplemented ones are removed.
    /// </summary>
    partial void OnCreated();
    partial void OnActivityIdChanging(int value);
    partial void OnActivityIdChanged();
    partial void OnActivityNameChanging(string value);
    partial void OnActivityNameChanged();
    partial void OnBeginDateTimeChanging(System.DateTime value);
    partial void OnBeginDateTimeChanged();
    partial void OnEndDateTimeChanging(System.DateTime value);
    partial void OnEndDateTimeChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnActivityTypeChanging(int value);
    partial void OnActivityTypeChanged();
    partial void OnSubjectChanging(string value);
    partial void OnSubjectChanged();
    partial void OnTargetAudienceChanging(string value);
    partial void OnTargetAudienceChanged();
    partial void OnJoinDeadLineChanging(System.DateTime value);
    partial void OnJoinDeadLineChanged();
    partial void OnAddressChanging(string value);
    partial void OnAddressChanged();
    partial void OnExpenseChanging(string value);
    partial void OnExpenseChanged();
    partial void OnSignUpLimitChanging(int value);
    partial void OnSignUpLimitChanged();
    partial void OnPhoneChanging(string value);
    partial void OnPhoneChanged();
    partial void OnEmailChanging(string value);
    partial void OnEmailChanged();
    partial void OnMSNChanging(string value);
    partial void OnMSNChanged();
    partial void OnQQChanging(int value);
    partial void OnQQChanged();
    partial void OnClubIdChanging(int value);
    partial void OnClubIdChanged();
    partial void OnCityIdChanging(int value);
    partial void OnCityIdChanged();
    partial void OnStateChanging(int value);
    partial void OnStateChanged();
    partial void OnIsNeedPermissionChanging(bool value);
    partial void OnIsNeedPermissionChanged();
    partial void OnIsPublicChanging(bool value);
    partial void OnIsPublicChanged();
    partial void OnSingleUserSignUpLimitChanging(int value);
    partial void OnSingleUserSignUpLimitChanged();
    #endregion

		public Activity()
		{
			// Leaves the Club reference unloaded and unassigned so ClubId can still be set
			// directly on a new object; OnCreated runs last, after the fields exist.
			this._Club = default(EntityRef<Club>);
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns this identity value on insert and AutoSync.OnInsert copies it back,
		/// so a new Activity reads 0 until its row is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ActivityId
		{
			get
			{
				return this._ActivityId;
			}
			set
			{
				// Example: changing 0 to 7 runs OnActivityIdChanging(7), PropertyChanging, the
				// write, PropertyChanged("ActivityId"), then OnActivityIdChanged; assigning 7
				// again raises nothing.
				if ((this._ActivityId != value))
				{
					this.OnActivityIdChanging(value);
					// Raised before the write so a tracker such as DataContext can record the
					// original value.
					this.SendPropertyChanging();
					this._ActivityId = value;
					this.SendPropertyChanged("ActivityId");
					this.OnActivityIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Required text of at most 100 characters; CanBeNull=false declares the column
		/// non-nullable to LINQ to SQL, though the setter itself accepts null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ActivityName
		{
			get
			{
				return this._ActivityName;
			}
			set
			{
				if ((this._ActivityName != value))
				{
					this.OnActivityNameChanging(value);
					this.SendPropertyChanging();
					this._ActivityName = value;
					this.SendPropertyChanged("ActivityName");
					this.OnActivityNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Non-nullable DateTime, so it must be set before saving, since an unset value is
		/// DateTime.MinValue, which lies before the earliest date the SQL Server datetime type
		/// holds.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime BeginDateTime
		{
			get
			{
				return this._BeginDateTime;
			}
			set
			{
				if ((this._BeginDateTime != value))
				{
					this.OnBeginDateTimeChanging(value);
					this.SendPropertyChanging();
					this._BeginDateTime = value;
					this.SendPropertyChanged("BeginDateTime");
					this.OnBeginDateTimeChanged();
				}
			}
		}
		
		/// <summary>
		/// Stored independently of BeginDateTime; neither setter compares the two dates.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime EndDateTime
		{
			get
			{
				return this._EndDateTime;
			}
			set
			{
				if ((this._EndDateTime != value))
				{
					this.OnEndDateTimeChanging(value);
					this.SendPropertyChanging();
					this._EndDateTime = value;
					this.SendPropertyChanged("EndDateTime");
					this.OnEndDateTimeChanged();
				}
			}
		}
		
		/// <summary>
		/// Optional text of up to 4000 characters; null is allowed and maps to a NULL column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(4000)")]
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
		/// Integer code stored as is; the setter accepts any int.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityType", DbType="Int NOT NULL")]
		public int ActivityType
		{
			get
			{
				return this._ActivityType;
			}
			set
			{
				if ((this._ActivityType != value))
				{
					this.OnActivityTypeChanging(value);
					this.SendPropertyChanging();
					this._ActivityType = value;
					this.SendPropertyChanged("ActivityType");
					this.OnActivityTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Subject, TargetAudience and Address are optional text limited to 200 characters each.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Subject", DbType="NVarChar(200)")]
		public string Subject
		{
			get
			{
				return this._Subject;
			}
			set
			{
				if ((this._Subject != value))
				{
					this.OnSubjectChanging(value);
					this.SendPropertyChanging();
					this._Subject = value;
					this.SendPropertyChanged("Subject");
					this.OnSubjectChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TargetAudience", DbType="NVarChar(200)")]
		public string TargetAudience
		{
			get
			{
				return this._TargetAudience;
			}
			set
			{
				if ((this._TargetAudience != value))
				{
					this.OnTargetAudienceChanging(value);
					this.SendPropertyChanging();
					this._TargetAudience = value;
					this.SendPropertyChanged("TargetAudience");
					this.OnTargetAudienceChanged();
				}
			}
		}
		
		/// <summary>
		/// Required date with no check against the begin or end dates in this setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JoinDeadLine", DbType="DateTime NOT NULL")]
		public System.DateTime JoinDeadLine
		{
			get
			{
				return this._JoinDeadLine;
			}
			set
			{
				if ((this._JoinDeadLine != value))
				{
					this.OnJoinDeadLineChanging(value);
					this.SendPropertyChanging();
					this._JoinDeadLine = value;
					this.SendPropertyChanged("JoinDeadLine");
					this.OnJoinDeadLineChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address", DbType="NVarChar(200)")]
		public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				if ((this._Address != value))
				{
					this.OnAddressChanging(value);
					this.SendPropertyChanging();
					this._Address = value;
					this.SendPropertyChanged("Address");
					this.OnAddressChanged();
				}
			}
		}
		
		/// <summary>
		/// Kept as free text of up to 100 characters rather than a number.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Expense", DbType="NVarChar(100)")]
		public string Expense
		{
			get
			{
				return this._Expense;
			}
			set
			{
				if ((this._Expense != value))
				{
					this.OnExpenseChanging(value);
					this.SendPropertyChanging();
					this._Expense = value;
					this.SendPropertyChanged("Expense");
					this.OnExpenseChanged();
				}
			}
		}
		
		/// <summary>
		/// Required int with no lower or upper bound enforced here; zero and negative values are
		/// stored unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SignUpLimit", DbType="Int NOT NULL")]
		public int SignUpLimit
		{
			get
			{
				return this._SignUpLimit;
			}
			set
			{
				if ((this._SignUpLimit != value))
				{
					this.OnSignUpLimitChanging(value);
					this.SendPropertyChanging();
					this._SignUpLimit = value;
					this.SendPropertyChanged("SignUpLimit");
					this.OnSignUpLimitChanged();
				}
			}
		}
		
		/// <summary>
		/// Optional text of up to 30 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone", DbType="NVarChar(30)")]
		public string Phone
		{
			get
			{
				return this._Phone;
			}
			set
			{
				if ((this._Phone != value))
				{
					this.OnPhoneChanging(value);
					this.SendPropertyChanging();
					this._Phone = value;
					this.SendPropertyChanged("Phone");
					this.OnPhoneChanged();
				}
			}
		}
		
		/// <summary>
		/// Optional text of up to 100 characters; no format check is made here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="NVarChar(100)")]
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
		
		/// <summary>
		/// Optional text of up to 100 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MSN", DbType="NVarChar(100)")]
		public string MSN
		{
			get
			{
				return this._MSN;
			}
			set
			{
				if ((this._MSN != value))
				{
					this.OnMSNChanging(value);
					this.SendPropertyChanging();
					this._MSN = value;
					this.SendPropertyChanged("MSN");
					this.OnMSNChanged();
				}
			}
		}
		
		/// <summary>
		/// Required int column; a value that was never set is stored as 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QQ", DbType="Int NOT NULL")]
		public int QQ
		{
			get
			{
				return this._QQ;
			}
			set
			{
				if ((this._QQ != value))
				{
					this.OnQQChanging(value);
					this.SendPropertyChanging();
					this._QQ = value;
					this.SendPropertyChanged("QQ");
					this.OnQQChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClubId", DbType="Int NOT NULL")]
		public int ClubId
		{
			get
			{
				return this._ClubId;
			}
			set
			{
				if ((this._ClubId != value))
				{
					if (this._Club.HasLoadedOrAssignedValue)
					{
						// Once Club is loaded or assigned, ClubId may change only by assigning
						// another Club, which keeps the key and the reference in agreement.
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnClubIdChanging(value);
					this.SendPropertyChanging();
					this._ClubId = value;
					this.SendPropertyChanged("ClubId");
					this.OnClubIdChanged();
				}
			}
		}
		
		/// <summary>
		/// No association is declared for this key here, so unlike ClubId it can be rewritten at
		/// any time.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CityId", DbType="Int NOT NULL")]
		public int CityId
		{
			get
			{
				return this._CityId;
			}
			set
			{
				if ((this._CityId != value))
				{
					this.OnCityIdChanging(value);
					this.SendPropertyChanging();
					this._CityId = value;
					this.SendPropertyChanged("CityId");
					this.OnCityIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Integer stored as is; no set of allowed values is checked.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_State", DbType="Int NOT NULL")]
		public int State
		{
			get
			{
				return this._State;
			}
			set
			{
				if ((this._State != value))
				{
					this.OnStateChanging(value);
					this.SendPropertyChanging();
					this._State = value;
					this.SendPropertyChanged("State");
					this.OnStateChanged();
				}
			}
		}
		
		/// <summary>
		/// Required bit; an Activity created in code starts as false until set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsNeedPermission", DbType="Bit NOT NULL")]
		public bool IsNeedPermission
		{
			get
			{
				return this._IsNeedPermission;
			}
			set
			{
				if ((this._IsNeedPermission != value))
				{
					this.OnIsNeedPermissionChanging(value);
					this.SendPropertyChanging();
					this._IsNeedPermission = value;
					this.SendPropertyChanged("IsNeedPermission");
					this.OnIsNeedPermissionChanged();
				}
			}
		}
		
		/// <summary>
		/// Required bit, independent of IsNeedPermission.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPublic", DbType="Bit NOT NULL")]
		public bool IsPublic
		{
			get
			{
				return this._IsPublic;
			}
			set
			{
				if ((this._IsPublic != value))
				{
					this.OnIsPublicChanging(value);
					this.SendPropertyChanging();
					this._IsPublic = value;
					this.SendPropertyChanged("IsPublic");
					this.OnIsPublicChanged();
				}
			}
		}
		
		/// <summary>
		/// Required int with no check against SignUpLimit; the two limits are stored independently.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SingleUserSignUpLimit", DbType="Int NOT NULL")]
		public int SingleUserSignUpLimit
		{
			get
			{
				return this._SingleUserSignUpLimit;
			}
			set
			{
				if ((this._SingleUserSignUpLimit != value))
				{
					this.OnSingleUserSignUpLimitChanging(value);
					this.SendPropertyChanging();
					this._SingleUserSignUpLimit = value;
					this.SendPropertyChanged("SingleUserSignUpLimit");
					this.OnSingleUserSignUpLimitChanged();
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey pair Activity.ClubId with Club.ClubId; IsForeignKey marks this side
		/// as holding the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Club_Activity", Storage="_Club", ThisKey="ClubId", OtherKey="ClubId", IsForeignKey=true)]
		public Club Club
		{
			get
			{
				return this._Club.Entity;
			}
			set
			{
				// Remembers the current entity so an unchanged assignment can be skipped.
				Club previousValue = this._Club.Entity;
				// The second condition lets a first assignment proceed even when the new value
				// equals the current Entity, such as null on a fresh object, so the reference
				// becomes assigned.
				if (((previousValue != value) 
							|| (this._Club.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Club.Entity = value;
					if ((value != null))
					{
						// Writes the field directly because the ClubId setter would now throw.
						this._ClubId = value.ClubId;
					}
					else
					{
						// Setting Club to null resets the key to 0.
						this._ClubId = default(int);
					}
					this.SendPropertyChanged("Club");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Protected and virtual so a subclass can change how the notification is raised.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Checks for subscribers first; with none attached nothing is raised.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Each call builds a new args object naming the changed property, which listeners
				// can use to refresh only that value.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
