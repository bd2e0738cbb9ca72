/*
 * Maps a row of dbo.Clubs to a change-tracked object that has a City reference and two child
 * collections. Column setters skip unchanged values and otherwise run the Changing hook,
 * PropertyChanging, the write, PropertyChanged and the Changed hook. The City property and CityId
 * share one key field, so CityId can no longer be written directly once City is loaded or
 * assigned. The ClubMembers and ClubVisitors sets call back into this class whenever an item is
 * added or removed, and the callbacks set that item's Club so both ends of the relation agree.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Clubs")]
	public partial class Club : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One empty-named args object reused for all PropertyChanging events.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ClubId;
		
		private int _CityId;
		
		private string _ClubName;
		
		private string _Description;
		
		private string _LogoFileName;
		
		private bool _AddRule;
		
		private bool _PrivacyType;
		
		private int _ClubType;
		
		private System.DateTime _CreateDate;
		
		/// <summary>
		/// Child collections whose items point back to this club; their attach and detach callbacks
		/// keep each item's Club in step.
		/// </summary>
		private EntitySet<ClubMember> _ClubMembers;
		
		private EntitySet<ClubVisitor> _ClubVisitors;
		
		private EntityRef<City> _City;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnClubIdChanging(int value);
    partial void OnClubIdChanged();
    partial void OnCityIdChanging(int value);
    partial void OnCityIdChanged();
    partial void OnClubNameChanging(string value);
    partial void OnClubNameChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnLogoFileNameChanging(string value);
    partial void OnLogoFileNameChanged();
    partial void OnAddRuleChanging(bool value);
    partial void OnAddRuleChanged();
    partial void OnPrivacyTypeChanging(bool value);
    partial void OnPrivacyTypeChanged();
    partial void OnClubTypeChanging(int value);
    partial void OnClubTypeChanged();
    partial void OnCreateDateChanging(System.DateTime value);
    partial void OnCreateDateChanged();
    #endregion

		public Club()
		{
			// The collections are created here, not lazily, so the attach and detach callbacks are
			// registered before any item is added.
			this._ClubMembers = new EntitySet<ClubMember>(new Action<ClubMember>(this.attach_ClubMembers), new Action<ClubMember>(this.detach_ClubMembers));
			this._ClubVisitors = new EntitySet<ClubVisitor>(new Action<ClubVisitor>(this.attach_ClubVisitors), new Action<ClubVisitor>(this.detach_ClubVisitors));
			// Starts unloaded and unassigned so CityId can be set on a new club.
			this._City = default(EntityRef<City>);
			OnCreated();
		}
		
		/// <summary>
		/// Database identity filled on insert and copied back via AutoSync.OnInsert, so a new club
		/// reads 0 until saved.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClubId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnClubIdChanging(value);
					this.SendPropertyChanging();
					this._ClubId = value;
					this.SendPropertyChanged("ClubId");
					this.OnClubIdChanged();
				}
			}
		}
		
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
					// Once City is loaded or assigned, a direct CityId change throws
					// ForeignKeyReferenceAlreadyHasValueException; assign City instead.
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
		/// Required name of at most 100 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClubName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string ClubName
		{
			get
			{
				return this._ClubName;
			}
			set
			{
				if ((this._ClubName != value))
				{
					this.OnClubNameChanging(value);
					this.SendPropertyChanging();
					this._ClubName = value;
					this.SendPropertyChanged("ClubName");
					this.OnClubNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Optional text limited to 1000 characters, unlike the 4000 allowed for an activity
		/// description.
		/// </summary>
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
		/// Optional text of up to 100 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LogoFileName", DbType="NVarChar(100)")]
		public string LogoFileName
		{
			get
			{
				return this._LogoFileName;
			}
			set
			{
				if ((this._LogoFileName != value))
				{
					this.OnLogoFileNameChanging(value);
					this.SendPropertyChanging();
					this._LogoFileName = value;
					this.SendPropertyChanged("LogoFileName");
					this.OnLogoFileNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Required bit stored as is; the setter attaches no behavior to it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddRule", DbType="Bit NOT NULL")]
		public bool AddRule
		{
			get
			{
				return this._AddRule;
			}
			set
			{
				if ((this._AddRule != value))
				{
					this.OnAddRuleChanging(value);
					this.SendPropertyChanging();
					this._AddRule = value;
					this.SendPropertyChanged("AddRule");
					this.OnAddRuleChanged();
				}
			}
		}
		
		/// <summary>
		/// Bool stored in a required bit column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrivacyType", DbType="Bit NOT NULL")]
		public bool PrivacyType
		{
			get
			{
				return this._PrivacyType;
			}
			set
			{
				if ((this._PrivacyType != value))
				{
					this.OnPrivacyTypeChanging(value);
					this.SendPropertyChanging();
					this._PrivacyType = value;
					this.SendPropertyChanged("PrivacyType");
					this.OnPrivacyTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClubType", DbType="Int NOT NULL")]
		public int ClubType
		{
			get
			{
				return this._ClubType;
			}
			set
			{
				if ((this._ClubType != value))
				{
					this.OnClubTypeChanging(value);
					this.SendPropertyChanging();
					this._ClubType = value;
					this.SendPropertyChanged("ClubType");
					this.OnClubTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Required date; nothing here fills it in, so a new club holds DateTime.MinValue until it
		/// is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreateDate", DbType="DateTime NOT NULL")]
		public System.DateTime CreateDate
		{
			get
			{
				return this._CreateDate;
			}
			set
			{
				if ((this._CreateDate != value))
				{
					this.OnCreateDateChanging(value);
					this.SendPropertyChanging();
					this._CreateDate = value;
					this.SendPropertyChanged("CreateDate");
					this.OnCreateDateChanged();
				}
			}
		}
		
		/// <summary>
		/// ClubId on both sides links each ClubMember to this club; IsForeignKey is absent, so this
		/// is the side without the key column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Club_ClubMember", Storage="_ClubMembers", ThisKey="ClubId", OtherKey="ClubId")]
		public EntitySet<ClubMember> ClubMembers
		{
			get
			{
				return this._ClubMembers;
			}
			set
			{
				// Assign replaces the set's contents with the given items rather than swapping the
				// collection object, so the callbacks stay registered.
				this._ClubMembers.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Club_ClubVisitor", Storage="_ClubVisitors", ThisKey="ClubId", OtherKey="ClubId")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="City_Club", Storage="_City", ThisKey="CityId", OtherKey="CityId", IsForeignKey=true)]
		public City City
		{
			get
			{
				return this._City.Entity;
			}
			set
			{
				City previousValue = this._City.Entity;
				// Proceeds on a first assignment even when the value equals the current one, so
				// the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._City.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._City.Entity = value;
					if ((value != null))
					{
						// Written to the field directly since the CityId setter would throw once
						// the reference is set.
						this._CityId = value.CityId;
					}
					else
					{
						// A null city resets CityId to 0.
						this._CityId = default(int);
					}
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
		
		/// <summary>
		/// Runs when a ClubMember is added to ClubMembers: raises this club's PropertyChanging,
		/// then points the member's Club at this club.
		/// </summary>
		private void attach_ClubMembers(ClubMember entity)
		{
			this.SendPropertyChanging();
			entity.Club = this;
		}
		
		/// <summary>
		/// Runs when a ClubMember is removed: raises PropertyChanging and clears the member's Club.
		/// </summary>
		private void detach_ClubMembers(ClubMember entity)
		{
			this.SendPropertyChanging();
			entity.Club = null;
		}
		
		/// <summary>
		/// Same pattern as attach_ClubMembers, for ClubVisitors.
		/// </summary>
		private void attach_ClubVisitors(ClubVisitor entity)
		{
			this.SendPropertyChanging();
			entity.Club = this;
		}
		
		/// <summary>
		/// Same pattern as detach_ClubMembers, clearing the visitor's Club.
		/// </summary>
		private void detach_ClubVisitors(ClubVisitor entity)
		{
			this.SendPropertyChanging();
			entity.Club = null;
		}
	}
}
