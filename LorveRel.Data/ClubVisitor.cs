/*
 * Maps one row of dbo.ClubVisitors, recording when a user last visited a club, keyed by the pair
 * of VisitorId and ClubId. VisitorId holds a User's UserId, so the User association joins on
 * VisitorId and not on a column named UserId. As in ClubMember, a key setter is locked once the
 * matching reference is loaded or assigned. The Club and User setters move the row between the
 * parents' ClubVisitors collections and copy the parent's key into the scalar field.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ClubVisitors")]
	public partial class ClubVisitor : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _VisitorId;
		
		private int _ClubId;
		
		private System.DateTime _LastVisitDateTime;
		
		private EntityRef<Club> _Club;
		
		private EntityRef<User> _User;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnVisitorIdChanging(string value);
    partial void OnVisitorIdChanged();
    partial void OnClubIdChanging(int value);
    partial void OnClubIdChanged();
    partial void OnLastVisitDateTimeChanging(System.DateTime value);
    partial void OnLastVisitDateTimeChanged();
    #endregion

		public ClubVisitor()
		{
			// Both references start unloaded and unassigned, which leaves VisitorId and ClubId
			// free to be set directly.
			this._Club = default(EntityRef<Club>);
			this._User = default(EntityRef<User>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VisitorId", DbType="NVarChar(32) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string VisitorId
		{
			get
			{
				return this._VisitorId;
			}
			set
			{
				if ((this._VisitorId != value))
				{
					// The lock is tied to the User reference because the association maps
					// VisitorId to User.UserId.
					if (this._User.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnVisitorIdChanging(value);
					this.SendPropertyChanging();
					this._VisitorId = value;
					this.SendPropertyChanged("VisitorId");
					this.OnVisitorIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClubId", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// Once Club is set, ClubId must change through Club so the two stay in
					// agreement.
					if (this._Club.HasLoadedOrAssignedValue)
					{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastVisitDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime LastVisitDateTime
		{
			get
			{
				return this._LastVisitDateTime;
			}
			set
			{
				// Only a different timestamp raises events; writing the same value again does
				// nothing.
				if ((this._LastVisitDateTime != value))
				{
					this.OnLastVisitDateTimeChanging(value);
					this.SendPropertyChanging();
					this._LastVisitDateTime = value;
					this.SendPropertyChanged("LastVisitDateTime");
					this.OnLastVisitDateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Club_ClubVisitor", Storage="_Club", ThisKey="ClubId", OtherKey="ClubId", IsForeignKey=true)]
		public Club Club
		{
			get
			{
				return this._Club.Entity;
			}
			set
			{
				Club previousValue = this._Club.Entity;
				// Also runs on the first assignment of an equal value, which marks the reference
				// as assigned and locks ClubId.
				if (((previousValue != value) 
							|| (this._Club.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the row leaves the old club's
						// collection, so a callback into this setter sees no change.
						this._Club.Entity = null;
						previousValue.ClubVisitors.Remove(this);
					}
					this._Club.Entity = value;
					if ((value != null))
					{
						value.ClubVisitors.Add(this);
						// For example, visiting a club whose ClubId is 7 sets ClubId to 7
						// directly, bypassing the ClubId setter and its hooks.
						this._ClubId = value.ClubId;
					}
					else
					{
						// With no club, ClubId falls back to 0.
						this._ClubId = default(int);
					}
					this.SendPropertyChanged("Club");
				}
			}
		}
		
		/// <summary>
		/// ThisKey is VisitorId and OtherKey is UserId: this row's VisitorId matches the UserId of
		/// the user it points to.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_ClubVisitor", Storage="_User", ThisKey="VisitorId", OtherKey="UserId", IsForeignKey=true)]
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
						this._User.Entity = null;
						previousValue.ClubVisitors.Remove(this);
					}
					// Stored before Add, so a callback that sets User again finds the same object
					// already in place.
					this._User.Entity = value;
					if ((value != null))
					{
						value.ClubVisitors.Add(this);
						// Copies the user's id into VisitorId, so a user with UserId "abc" gives
						// VisitorId "abc", bypassing the VisitorId setter and its hooks.
						this._VisitorId = value.UserId;
					}
					else
					{
						// With no user, VisitorId is reset to null.
						this._VisitorId = default(string);
					}
					this.SendPropertyChanged("User");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Every change on this row raises the same shared args object, so listeners learn only
		/// that something on this row is about to change.
		/// </summary>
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
