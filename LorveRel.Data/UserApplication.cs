/*
 * Maps one row of dbo.UserApplications, linking a User (by UserId) to an Application (by
 * ApplicationId) and holding the Track rows that share its UserApplicationId. Each scalar setter
 * runs its steps in a fixed order: the partial Changing hook, then PropertyChanging, the field
 * write, PropertyChanged and the Changed hook. Each foreign-key column is shared with its
 * reference property. Once that reference has been loaded or assigned, the key can only change
 * through the reference. Tracks live in an EntitySet whose attach and detach callbacks set each
 * Track's back reference.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UserApplications")]
	public partial class UserApplication : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One empty-named arguments object is reused for every PropertyChanging event, so
		/// listeners learn the entity is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _UserApplicationId;
		
		private string _UserId;
		
		private int _ApplicationId;
		
		private EntitySet<Track> _Tracks;
		
		private EntityRef<Application> _Application;
		
		private EntityRef<User> _User;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnUserApplicationIdChanging(int value);
    partial void OnUserApplicationIdChanged();
    partial void OnUserIdChanging(string value);
    partial void OnUserIdChanged();
    partial void OnApplicationIdChanging(int value);
    partial void OnApplicationIdChanged();
    #endregion

		public UserApplication()
		{
			this._Tracks = new EntitySet<Track>(new Action<Track>(this.attach_Tracks), new Action<Track>(this.detach_Tracks));
			// A default EntityRef holds no entity and reports nothing loaded or assigned, so the
			// key setters accept changes until a reference is set or loaded.
			this._Application = default(EntityRef<Application>);
			this._User = default(EntityRef<User>);
			OnCreated();
		}
		
		/// <summary>
		/// The database fills this identity value and it is read back after insert, so a new object
		/// holds 0 until it is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserApplicationId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int UserApplicationId
		{
			get
			{
				return this._UserApplicationId;
			}
			set
			{
				if ((this._UserApplicationId != value))
				{
					this.OnUserApplicationIdChanging(value);
					this.SendPropertyChanging();
					this._UserApplicationId = value;
					this.SendPropertyChanged("UserApplicationId");
					this.OnUserApplicationIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", DbType="NVarChar(32) NOT NULL", CanBeNull=false)]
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
					// Once User is loaded or assigned, UserId must stay equal to User.UserId, so a
					// direct change throws; assign User instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ApplicationId", DbType="Int NOT NULL")]
		public int ApplicationId
		{
			get
			{
				return this._ApplicationId;
			}
			set
			{
				if ((this._ApplicationId != value))
				{
					if (this._Application.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnApplicationIdChanging(value);
					this.SendPropertyChanging();
					this._ApplicationId = value;
					this.SendPropertyChanged("ApplicationId");
					this.OnApplicationIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="UserApplication_Track", Storage="_Tracks", ThisKey="UserApplicationId", OtherKey="UserApplicationId")]
		public EntitySet<Track> Tracks
		{
			get
			{
				return this._Tracks;
			}
			set
			{
				// Assign keeps this same set object and replaces its contents, so the attach and
				// detach callbacks still run for the Tracks it adds and removes.
				this._Tracks.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Application_UserApplication", Storage="_Application", ThisKey="ApplicationId", OtherKey="ApplicationId", IsForeignKey=true)]
		public Application Application
		{
			get
			{
				return this._Application.Entity;
			}
			set
			{
				Application previousValue = this._Application.Entity;
				// Also runs when nothing has been loaded or assigned yet, so assigning null to an
				// untouched reference still marks it assigned and blocks later ApplicationId
				// changes.
				if (((previousValue != value) 
							|| (this._Application.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Application.Entity = value;
					if ((value != null))
					{
						// The key goes straight into the field, skipping the ApplicationId hooks
						// and notification. For example, an Application with ApplicationId 7 sets
						// ApplicationId to 7, and a later ApplicationId = 9 throws. Unlike User,
						// no collection on the Application is updated.
						this._ApplicationId = value.ApplicationId;
					}
					else
					{
						this._ApplicationId = default(int);
					}
					this.SendPropertyChanged("Application");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_UserApplication", Storage="_User", ThisKey="UserId", OtherKey="UserId", IsForeignKey=true)]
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
					if ((previousValue != null))
					{
						// The reference is cleared before this object leaves the old user's
						// UserApplications, so anything that reads User during that removal sees
						// null.
						this._User.Entity = null;
						previousValue.UserApplications.Remove(this);
					}
					this._User.Entity = value;
					if ((value != null))
					{
						// Moving from user "a" to user "b" removes this object from a's
						// collection, adds it to b's and sets UserId to "b".
						value.UserApplications.Add(this);
						this._UserId = value.UserId;
					}
					else
					{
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_Tracks(Track entity)
		{
			this.SendPropertyChanging();
			entity.UserApplication = this;
		}
		
		private void detach_Tracks(Track entity)
		{
			this.SendPropertyChanging();
			entity.UserApplication = null;
		}
	}
}
