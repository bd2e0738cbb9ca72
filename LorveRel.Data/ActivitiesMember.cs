/*
 * Maps one row of dbo.ActivitiesMembers, keyed by the pair ActivityId and UserId, to an object
 * that LINQ to SQL tracks through change events. Each column setter does nothing for an unchanged
 * value; otherwise it runs the partial Changing hook, raises PropertyChanging, stores the value,
 * raises PropertyChanged and runs the Changed hook. The Activity and User references share their
 * key fields with the ActivityId and UserId columns: assigning a reference copies its key, and
 * once a reference is loaded or assigned, setting that key column directly throws.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ActivitiesMembers")]
	public partial class ActivitiesMember : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single static args object with an empty property name is reused for every
		/// PropertyChanging event on every instance, so listeners learn only that something will
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ActivityId;
		
		private string _UserId;
		
		private string _ActivitiesMemberType;
		
		private System.DateTime _JoinDateTime;
		
		private int _SingleUserSignUpFemaleNum;
		
		private int _SingleUserSignUpMaleNum;
		
		/// <summary>
		/// Holds the related Activity; its key is kept in step with _ActivityId by the Activity
		/// setter.
		/// </summary>
		private EntityRef<Activity> _Activity;
		
		private EntityRef<User> _User;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Optional hooks that another partial declaration may implement; C# removes calls to any of
    /// these that has no implementing body.
    /// </summary>
    partial void OnCreated();
    partial void OnActivityIdChanging(int value);
    partial void OnActivityIdChanged();
    partial void OnUserIdChanging(string value);
    partial void OnUserIdChanged();
    partial void OnActivitiesMemberTypeChanging(string value);
    partial void OnActivitiesMemberTypeChanged();
    partial void OnJoinDateTimeChanging(System.DateTime value);
    partial void OnJoinDateTimeChanged();
    partial void OnSingleUserSignUpFemaleNumChanging(int value);
    partial void OnSingleUserSignUpFemaleNumChanged();
    partial void OnSingleUserSignUpMaleNumChanging(int value);
    partial void OnSingleUserSignUpMaleNumChanged();
    #endregion

		public ActivitiesMember()
		{
			// A default EntityRef has no loaded or assigned value, so the key setters accept
			// changes until a reference is attached.
			this._Activity = default(EntityRef<Activity>);
			this._User = default(EntityRef<User>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ActivityId
		{
			get
			{
				return this._ActivityId;
			}
			set
			{
				if ((this._ActivityId != value))
				{
					// Once the Activity reference is loaded or assigned, changing the key alone
					// would disagree with it, so the change must go through the Activity property
					// instead.
					if (this._Activity.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnActivityIdChanging(value);
					// Raised before the write so a listener such as the DataContext change tracker
					// can still see the old state.
					this.SendPropertyChanging();
					this._ActivityId = value;
					this.SendPropertyChanged("ActivityId");
					this.OnActivityIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Second half of the composite key, at most 32 characters; string != compares contents, so
		/// assigning an equal string raises no events.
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
				if ((this._UserId != value))
				{
					if (this._User.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnUserIdChanging(value);
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
					this.OnUserIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivitiesMemberType", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		public string ActivitiesMemberType
		{
			get
			{
				return this._ActivitiesMemberType;
			}
			set
			{
				if ((this._ActivitiesMemberType != value))
				{
					this.OnActivitiesMemberTypeChanging(value);
					this.SendPropertyChanging();
					this._ActivitiesMemberType = value;
					this.SendPropertyChanged("ActivitiesMemberType");
					this.OnActivitiesMemberTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JoinDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime JoinDateTime
		{
			get
			{
				return this._JoinDateTime;
			}
			set
			{
				if ((this._JoinDateTime != value))
				{
					this.OnJoinDateTimeChanging(value);
					this.SendPropertyChanging();
					this._JoinDateTime = value;
					this.SendPropertyChanged("JoinDateTime");
					this.OnJoinDateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SingleUserSignUpFemaleNum", DbType="Int NOT NULL")]
		public int SingleUserSignUpFemaleNum
		{
			get
			{
				return this._SingleUserSignUpFemaleNum;
			}
			set
			{
				if ((this._SingleUserSignUpFemaleNum != value))
				{
					this.OnSingleUserSignUpFemaleNumChanging(value);
					this.SendPropertyChanging();
					this._SingleUserSignUpFemaleNum = value;
					this.SendPropertyChanged("SingleUserSignUpFemaleNum");
					this.OnSingleUserSignUpFemaleNumChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SingleUserSignUpMaleNum", DbType="Int NOT NULL")]
		public int SingleUserSignUpMaleNum
		{
			get
			{
				return this._SingleUserSignUpMaleNum;
			}
			set
			{
				if ((this._SingleUserSignUpMaleNum != value))
				{
					this.OnSingleUserSignUpMaleNumChanging(value);
					this.SendPropertyChanging();
					this._SingleUserSignUpMaleNum = value;
					this.SendPropertyChanged("SingleUserSignUpMaleNum");
					this.OnSingleUserSignUpMaleNumChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Activity_ActivitiesMember", Storage="_Activity", ThisKey="ActivityId", OtherKey="ActivityId", IsForeignKey=true)]
		public Activity Activity
		{
			get
			{
				return this._Activity.Entity;
			}
			set
			{
				Activity previousValue = this._Activity.Entity;
				// Also runs when nothing has been loaded or assigned yet, so a first assignment of
				// the same entity or of null still marks the reference as set.
				if (((previousValue != value) 
							|| (this._Activity.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Activity.Entity = value;
					if ((value != null))
					{
						// Writes the field, not the ActivityId property, since that setter would
						// throw now that the reference holds a value.
						this._ActivityId = value.ActivityId;
					}
					else
					{
						// Clearing the reference resets the key to 0.
						this._ActivityId = default(int);
					}
					this.SendPropertyChanged("Activity");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_ActivitiesMember", Storage="_User", ThisKey="UserId", OtherKey="UserId", IsForeignKey=true)]
		public User User
		{
			get
			{
				return this._User.Entity;
			}
			set
			{
				User previousValue = this._User.Entity;
				if (((previousValue != value) 
							|| (this._User.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._User.Entity = value;
					if ((value != null))
					{
						this._UserId = value.UserId;
					}
					else
					{
						// Clearing the user reference sets UserId to null.
						this._UserId = default(string);
					}
					this.SendPropertyChanged("User");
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
				// Unlike the changing event, a new args object carrying the property name is
				// created for each call.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
