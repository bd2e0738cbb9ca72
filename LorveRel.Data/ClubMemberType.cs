/*
 * Maps one row of dbo.ClubMemberTypes, a named membership type with a numeric level, and holds the
 * set of ClubMember rows that use it. The id is generated by the database and read back after
 * insert. The ClubMembers set routes its add and remove callbacks through each member's
 * ClubMemberType property. Changes made from either side therefore keep both sides, and the
 * member's ClubMemberTypeId, in step.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ClubMemberTypes")]
	public partial class ClubMemberType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ClubMemberTypeId;
		
		private string _Name;
		
		private int _MemberLevel;
		
		private EntitySet<ClubMember> _ClubMembers;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnClubMemberTypeIdChanging(int value);
    partial void OnClubMemberTypeIdChanged();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnMemberLevelChanging(int value);
    partial void OnMemberLevelChanged();
    #endregion

		public ClubMemberType()
		{
			// The callbacks fire as members are added to or removed from the set, including
			// through Assign in the ClubMembers setter.
			this._ClubMembers = new EntitySet<ClubMember>(new Action<ClubMember>(this.attach_ClubMembers), new Action<ClubMember>(this.detach_ClubMembers));
			OnCreated();
		}
		
		/// <summary>
		/// IDENTITY column: the database supplies the value on insert and AutoSync copies it back
		/// into this object, so a new type's id stays at its default of 0 until then unless set by
		/// hand.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClubMemberTypeId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnClubMemberTypeIdChanging(value);
					this.SendPropertyChanging();
					this._ClubMemberTypeId = value;
					this.SendPropertyChanged("ClubMemberTypeId");
					this.OnClubMemberTypeIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Not nullable and limited to 255 characters in the table.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MemberLevel", DbType="Int NOT NULL")]
		public int MemberLevel
		{
			get
			{
				return this._MemberLevel;
			}
			set
			{
				if ((this._MemberLevel != value))
				{
					this.OnMemberLevelChanging(value);
					this.SendPropertyChanging();
					this._MemberLevel = value;
					this.SendPropertyChanged("MemberLevel");
					this.OnMemberLevelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ClubMemberType_ClubMember", Storage="_ClubMembers", ThisKey="ClubMemberTypeId", OtherKey="ClubMemberTypeId")]
		public EntitySet<ClubMember> ClubMembers
		{
			get
			{
				return this._ClubMembers;
			}
			set
			{
				// Assign replaces the set's contents with the given members rather than swapping
				// out the set object, so the attach and detach callbacks still run for each member
				// that comes or goes.
				this._ClubMembers.Assign(value);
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
		/// Signals a change on this type, then points the member back here; the member's setter
		/// also copies this ClubMemberTypeId into the member.
		/// </summary>
		private void attach_ClubMembers(ClubMember entity)
		{
			this.SendPropertyChanging();
			entity.ClubMemberType = this;
		}
		
		/// <summary>
		/// Clearing the member's type also resets its ClubMemberTypeId to 0 through the member's
		/// setter.
		/// </summary>
		private void detach_ClubMembers(ClubMember entity)
		{
			this.SendPropertyChanging();
			entity.ClubMemberType = null;
		}
	}
}
