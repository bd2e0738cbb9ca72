/*
 * Maps one row of dbo.ClubMembers, keyed by the pair of ClubId and UserId, and keeps those scalar
 * keys and ClubMemberTypeId in step with the Club, User and ClubMemberType objects they point to.
 * Each scalar setter ignores an equal value. For a key column it also refuses the change once the
 * matching reference is loaded or assigned. Otherwise it runs the partial Changing hook, raises
 * PropertyChanging, stores the value, raises PropertyChanged and runs the Changed hook. Each
 * association setter takes this row out of the old parent's ClubMembers and puts it in the new
 * parent's. It then copies that parent's key into the scalar field, so the key follows the object
 * and not the other way round.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ClubMembers")]
	public partial class ClubMember : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One args instance is reused for every PropertyChanging raise on this type, whichever
		/// property is changing, so no args object is allocated per call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ClubId;
		
		private string _UserId;
		
		private System.DateTime _JoinDateTime;
		
		private int _VisitTimes;
		
		private int _ClubMemberTypeId;
		
		/// <summary>
		/// Lazy handles to the parent rows; HasLoadedOrAssignedValue on each tells the matching key
		/// setter whether that key is now locked.
		/// </summary>
		private EntityRef<Club> _Club;
		
		private EntityRef<ClubMemberType> _ClubMemberType;
		
		private EntityRef<User> _User;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnClubIdChanging(int value);
    partial void OnClubIdChanged();
    partial void OnUserIdChanging(string value);
    partial void OnUserIdChanged();
    partial void OnJoinDateTimeChanging(System.DateTime value);
    partial void OnJoinDateTimeChanged();
    partial void OnVisitTimesChanging(int value);
    partial void OnVisitTimesChanged();
    partial void OnClubMemberTypeIdChanging(int value);
    partial void OnClubMemberTypeIdChanged();
    #endregion

		public ClubMember()
		{
			// A default EntityRef starts empty with HasLoadedOrAssignedValue false, so the key
			// properties can be set freely until a parent object is loaded or assigned.
			this._Club = default(EntityRef<Club>);
			this._ClubMemberType = default(EntityRef<ClubMemberType>);
			this._User = default(EntityRef<User>);
			// The partial hook runs after the references are reset, so an implementation sees them
			// empty.
			OnCreated();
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
				// Assigning the current value does nothing: no hooks run and no events are raised.
				if ((this._ClubId != value))
				{
					// Once Club is loaded or assigned, the key can only change through the Club
					// property; otherwise ClubId and Club could name different clubs.
					if (this._Club.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					// The hook sees the incoming value while the field still holds the old one;
					// the two events bracket the actual write.
					this.OnClubIdChanging(value);
					this.SendPropertyChanging();
					this._ClubId = value;
					this.SendPropertyChanged("ClubId");
					this.OnClubIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Second half of the composite key together with ClubId; limited to 32 characters and not
		/// nullable in the table.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VisitTimes", DbType="Int NOT NULL")]
		public int VisitTimes
		{
			get
			{
				return this._VisitTimes;
			}
			set
			{
				if ((this._VisitTimes != value))
				{
					this.OnVisitTimesChanging(value);
					this.SendPropertyChanging();
					this._VisitTimes = value;
					this.SendPropertyChanged("VisitTimes");
					this.OnVisitTimesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClubMemberTypeId", DbType="Int NOT NULL")]
		public int ClubMemberTypeId
		{
			get
			{
				return this._ClubMemberTypeId;
			}
			set
			{
				if ((this._ClubMemberTypeId != value))
				{
					// Same lock as ClubId: once ClubMemberType is set, the type id must be changed
					// through that property.
					if (this._ClubMemberType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnClubMemberTypeIdChanging(value);
					this.SendPropertyChanging();
					this._ClubMemberTypeId = value;
					this.SendPropertyChanged("ClubMemberTypeId");
					this.OnClubMemberTypeIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Club_ClubMember", Storage="_Club", ThisKey="ClubId", OtherKey="ClubId", IsForeignKey=true)]
		public Club Club
		{
			get
			{
				return this._Club.Entity;
			}
			set
			{
				Club previousValue = this._Club.Entity;
				// Runs on a real change, or on the first assignment even of an equal value (such
				// as null on a fresh row), which marks the reference as assigned and locks ClubId.
				if (((previousValue != value) 
							|| (this._Club.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if removal calls back into
						// this setter, it finds nothing to change and stops.
						this._Club.Entity = null;
						previousValue.ClubMembers.Remove(this);
					}
					// Stored before Add for the same reason: a callback that sets Club again finds
					// the same object already in place.
					this._Club.Entity = value;
					if ((value != null))
					{
						value.ClubMembers.Add(this);
						// The key is copied from the parent. For example, joining a club whose
						// ClubId is 7 sets ClubId to 7 without going through the ClubId setter, so
						// no ClubId hooks or events fire.
						this._ClubId = value.ClubId;
					}
					else
					{
						// With no club, the key falls back to 0.
						this._ClubId = default(int);
					}
					this.SendPropertyChanged("Club");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ClubMemberType_ClubMember", Storage="_ClubMemberType", ThisKey="ClubMemberTypeId", OtherKey="ClubMemberTypeId", IsForeignKey=true)]
		public ClubMemberType ClubMemberType
		{
			get
			{
				return this._ClubMemberType.Entity;
			}
			set
			{
				ClubMemberType previousValue = this._ClubMemberType.Entity;
				if (((previousValue != value) 
							|| (this._ClubMemberType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing first means that detach_ClubMembers on the old type, which sets
						// this property to null, finds the value already null and returns without
						// repeating the removal.
						this._ClubMemberType.Entity = null;
						previousValue.ClubMembers.Remove(this);
					}
					this._ClubMemberType.Entity = value;
					if ((value != null))
					{
						value.ClubMembers.Add(this);
						this._ClubMemberTypeId = value.ClubMemberTypeId;
					}
					else
					{
						this._ClubMemberTypeId = default(int);
					}
					this.SendPropertyChanged("ClubMemberType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_ClubMember", Storage="_User", ThisKey="UserId", OtherKey="UserId", IsForeignKey=true)]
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
						previousValue.ClubMembers.Remove(this);
					}
					this._User.Entity = value;
					if ((value != null))
					{
						value.ClubMembers.Add(this);
						this._UserId = value.UserId;
					}
					else
					{
						// With no user, UserId is reset to null.
						this._UserId = default(string);
					}
					this.SendPropertyChanged("User");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before each write without naming a property; setters reach it only after their
		/// no-change and lock checks pass.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// The null check makes raising a no-op when nothing has subscribed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
