/*
 * Maps dbo.Posts rows to Post objects using the same per-property pattern: skip equal values,
 * hook, PropertyChanging, field write, PropertyChanged, hook. It adds a foreign-key link to User,
 * and UserId and User share one stored key: the User setter writes _UserId directly. Once the User
 * reference has been loaded or assigned, setting UserId to a different value throws, so after that
 * point the key can change only through User. ParentId, Viewed and LastReplyDateTime are nullable;
 * the other columns are required.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Posts")]
	public partial class Post : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared empty-name instance is used for every PropertyChanging raise on this object,
		/// so no allocation happens per set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _PostId;
		
		private string _UserId;
		
		private System.Nullable<int> _ParentId;
		
		private string _Title;
		
		private string _Content;
		
		private System.DateTime _CreateDateTime;
		
		private bool _IsTop;
		
		private int _ObjectType;
		
		private int _ObjectId;
		
		private System.Nullable<int> _Viewed;
		
		private System.Nullable<System.DateTime> _LastReplyDateTime;
		
		/// <summary>
		/// Holds the associated User. Its HasLoadedOrAssignedValue flag decides whether UserId may
		/// still be set directly.
		/// </summary>
		private EntityRef<User> _User;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnPostIdChanging(int value);
    partial void OnPostIdChanged();
    partial void OnUserIdChanging(string value);
    partial void OnUserIdChanged();
    partial void OnParentIdChanging(System.Nullable<int> value);
    partial void OnParentIdChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnContentChanging(string value);
    partial void OnContentChanged();
    partial void OnCreateDateTimeChanging(System.DateTime value);
    partial void OnCreateDateTimeChanged();
    partial void OnIsTopChanging(bool value);
    partial void OnIsTopChanged();
    partial void OnObjectTypeChanging(int value);
    partial void OnObjectTypeChanged();
    partial void OnObjectIdChanging(int value);
    partial void OnObjectIdChanged();
    partial void OnViewedChanging(System.Nullable<int> value);
    partial void OnViewedChanged();
    partial void OnLastReplyDateTimeChanging(System.Nullable<System.DateTime> value);
    partial void OnLastReplyDateTimeChanged();
    #endregion

		public Post()
		{
			// Starts the reference empty and not loaded, so UserId can be set freely until a User
			// is loaded or assigned.
			this._User = default(EntityRef<User>);
			OnCreated();
		}
		
		/// <summary>
		/// The key is an identity value assigned by the database. AutoSync.OnInsert copies it back
		/// after insert, so it reads 0 on a new Post.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int PostId
		{
			get
			{
				return this._PostId;
			}
			set
			{
				if ((this._PostId != value))
				{
					this.OnPostIdChanging(value);
					this.SendPropertyChanging();
					this._PostId = value;
					this.SendPropertyChanged("PostId");
					this.OnPostIdChanged();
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
					// Once a User is loaded or assigned, a differing key would disagree with the
					// referenced entity, so the setter throws. For example, after post.User = u,
					// setting post.UserId to another id throws, while setting it to u's own id is
					// caught by the equality check above and does nothing.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentId", DbType="Int")]
		public System.Nullable<int> ParentId
		{
			get
			{
				return this._ParentId;
			}
			set
			{
				// This is a lifted Nullable<int> comparison. Going from null to null counts as
				// equal and raises nothing, while going from null to 5 counts as a change.
				if ((this._ParentId != value))
				{
					this.OnParentIdChanging(value);
					this.SendPropertyChanging();
					this._ParentId = value;
					this.SendPropertyChanged("ParentId");
					this.OnParentIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(100)")]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				if ((this._Title != value))
				{
					this.OnTitleChanging(value);
					this.SendPropertyChanging();
					this._Title = value;
					this.SendPropertyChanged("Title");
					this.OnTitleChanged();
				}
			}
		}
		
		/// <summary>
		/// The setter does not check the NVarChar(4000) length or null. Those limits apply when the
		/// row is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Content", DbType="NVarChar(4000) NOT NULL", CanBeNull=false)]
		public string Content
		{
			get
			{
				return this._Content;
			}
			set
			{
				if ((this._Content != value))
				{
					this.OnContentChanging(value);
					this.SendPropertyChanging();
					this._Content = value;
					this.SendPropertyChanged("Content");
					this.OnContentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreateDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime CreateDateTime
		{
			get
			{
				return this._CreateDateTime;
			}
			set
			{
				if ((this._CreateDateTime != value))
				{
					this.OnCreateDateTimeChanging(value);
					this.SendPropertyChanging();
					this._CreateDateTime = value;
					this.SendPropertyChanged("CreateDateTime");
					this.OnCreateDateTimeChanged();
				}
			}
		}
		
		/// <summary>
		/// Maps a required Bit column to bool, so an unset Post holds false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsTop", DbType="Bit NOT NULL")]
		public bool IsTop
		{
			get
			{
				return this._IsTop;
			}
			set
			{
				if ((this._IsTop != value))
				{
					this.OnIsTopChanging(value);
					this.SendPropertyChanging();
					this._IsTop = value;
					this.SendPropertyChanged("IsTop");
					this.OnIsTopChanged();
				}
			}
		}
		
		/// <summary>
		/// ObjectType and ObjectId are plain required integers. No association in this class ties
		/// them to another entity.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectType", DbType="Int NOT NULL")]
		public int ObjectType
		{
			get
			{
				return this._ObjectType;
			}
			set
			{
				if ((this._ObjectType != value))
				{
					this.OnObjectTypeChanging(value);
					this.SendPropertyChanging();
					this._ObjectType = value;
					this.SendPropertyChanged("ObjectType");
					this.OnObjectTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectId", DbType="Int NOT NULL")]
		public int ObjectId
		{
			get
			{
				return this._ObjectId;
			}
			set
			{
				if ((this._ObjectId != value))
				{
					this.OnObjectIdChanging(value);
					this.SendPropertyChanging();
					this._ObjectId = value;
					this.SendPropertyChanged("ObjectId");
					this.OnObjectIdChanged();
				}
			}
		}
		
		/// <summary>
		/// A nullable count, so null and 0 are distinct stored values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Viewed", DbType="Int")]
		public System.Nullable<int> Viewed
		{
			get
			{
				return this._Viewed;
			}
			set
			{
				if ((this._Viewed != value))
				{
					this.OnViewedChanging(value);
					this.SendPropertyChanging();
					this._Viewed = value;
					this.SendPropertyChanged("Viewed");
					this.OnViewedChanged();
				}
			}
		}
		
		/// <summary>
		/// A nullable DateTime. Clearing it to null raises the normal change events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastReplyDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastReplyDateTime
		{
			get
			{
				return this._LastReplyDateTime;
			}
			set
			{
				if ((this._LastReplyDateTime != value))
				{
					this.OnLastReplyDateTimeChanging(value);
					this.SendPropertyChanging();
					this._LastReplyDateTime = value;
					this.SendPropertyChanged("LastReplyDateTime");
					this.OnLastReplyDateTimeChanged();
				}
			}
		}
		
		/// <summary>
		/// This link is one-way from this side. The setter updates the stored key but adds this
		/// post to no collection on User.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="User_Post", Storage="_User", ThisKey="UserId", OtherKey="UserId", IsForeignKey=true)]
		public User User
		{
			get
			{
				return this._User.Entity;
			}
			set
			{
				User previousValue = this._User.Entity;
				// The body runs when a different User is given, or when the reference has never
				// been loaded or assigned. Because of the second case, even a first assignment of
				// null marks the reference as assigned and locks UserId.
				if (((previousValue != value) 
							|| (this._User.HasLoadedOrAssignedValue == false)))
				{
					// Only events named "User" are raised. UserId's hooks and notifications do not
					// fire, because the key field is written directly.
					this.SendPropertyChanging();
					this._User.Entity = value;
					if ((value != null))
					{
						// The key is copied from the new User. For example, a value whose UserId
						// is "abc" leaves _UserId as "abc".
						this._UserId = value.UserId;
					}
					else
					{
						// Clearing the reference sets the stored key to null.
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
		
		/// <summary>
		/// Handlers run only if at least one is subscribed.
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
