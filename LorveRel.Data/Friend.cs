/*
 * Maps rows of dbo.Friends, keyed by the pair UserId and FriendId, with an acceptance flag and
 * optional request text. Each key column is also tied to a User through a lazily loaded reference:
 * User follows UserId and FriendUser follows FriendId. Assigning a reference copies that user's
 * UserId into the matching key field. Changing a key after its reference has been loaded or
 * assigned throws, which keeps each key and its reference in step.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Friends")]
	public partial class Friend : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _UserId;
		
		private string _FriendId;
		
		private bool _IsAccepted;
		
		private string _Request;
		
		private EntityRef<User> _User;
		
		private EntityRef<User> _FriendUser;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnUserIdChanging(string value);
    partial void OnUserIdChanged();
    partial void OnFriendIdChanging(string value);
    partial void OnFriendIdChanged();
    partial void OnIsAcceptedChanging(bool value);
    partial void OnIsAcceptedChanged();
    partial void OnRequestChanging(string value);
    partial void OnRequestChanged();
    #endregion

		public Friend()
		{
			// Both references start empty and unloaded. The key setters and association setters
			// read HasLoadedOrAssignedValue to decide what is allowed.
			this._User = default(EntityRef<User>);
			this._FriendUser = default(EntityRef<User>);
			OnCreated();
		}
		
		/// <summary>
		/// Together with FriendId this forms the primary key, so a row from user a to friend b and
		/// a row from b to a are distinct rows.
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
					// Once User holds an entity, rewriting the key here would leave the key and
					// the reference disagreeing, so the change is refused; assign User instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FriendId", DbType="NVarChar(32) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string FriendId
		{
			get
			{
				return this._FriendId;
			}
			set
			{
				if ((this._FriendId != value))
				{
					if (this._FriendUser.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFriendIdChanging(value);
					this.SendPropertyChanging();
					this._FriendId = value;
					this.SendPropertyChanged("FriendId");
					this.OnFriendIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsAccepted", DbType="Bit NOT NULL")]
		public bool IsAccepted
		{
			get
			{
				return this._IsAccepted;
			}
			set
			{
				if ((this._IsAccepted != value))
				{
					this.OnIsAcceptedChanging(value);
					this.SendPropertyChanging();
					this._IsAccepted = value;
					this.SendPropertyChanged("IsAccepted");
					this.OnIsAcceptedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Request", DbType="NVarChar(200)")]
		public string Request
		{
			get
			{
				return this._Request;
			}
			set
			{
				if ((this._Request != value))
				{
					this.OnRequestChanging(value);
					this.SendPropertyChanging();
					this._Request = value;
					this.SendPropertyChanged("Request");
					this.OnRequestChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_Friend", Storage="_User", ThisKey="UserId", OtherKey="UserId", IsForeignKey=true)]
		public User User
		{
			get
			{
				return this._User.Entity;
			}
			set
			{
				User previousValue = this._User.Entity;
				// Proceeds when the user differs, or on the first assignment even of the same
				// value, so an unloaded reference becomes assigned.
				if (((previousValue != value) 
							|| (this._User.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._User.Entity = value;
					if ((value != null))
					{
						// Writes the key field directly, skipping the UserId setter's guard and
						// hooks, so only a "User" change event is raised. For example, assigning a
						// user whose UserId is "u7" sets UserId to "u7".
						this._UserId = value.UserId;
					}
					else
					{
						// A null key cannot be stored in the NOT NULL key column, so a reference
						// must be set again before submitting.
						this._UserId = default(string);
					}
					this.SendPropertyChanged("User");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_Friend1", Storage="_FriendUser", ThisKey="FriendId", OtherKey="UserId", IsForeignKey=true)]
		public User FriendUser
		{
			get
			{
				return this._FriendUser.Entity;
			}
			set
			{
				User previousValue = this._FriendUser.Entity;
				if (((previousValue != value) 
							|| (this._FriendUser.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._FriendUser.Entity = value;
					if ((value != null))
					{
						// Same pattern for the friend side: FriendId takes the assigned user's
						// UserId, and only "FriendUser" is announced.
						this._FriendId = value.UserId;
					}
					else
					{
						this._FriendId = default(string);
					}
					this.SendPropertyChanged("FriendUser");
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
	}
}
