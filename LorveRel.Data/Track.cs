/*
 * Maps dbo.Tracks rows to Track objects and links each one to a UserApplication through
 * UserApplicationId. Unlike Post's link to User, this one is two-way: the UserApplication setter
 * removes the track from the old parent's Tracks collection and adds it to the new one, while also
 * copying the key. Once the reference is loaded or assigned, UserApplicationId can no longer be
 * set directly to a different value. The other columns follow the usual guarded setter order with
 * change events.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Tracks")]
	public partial class Track : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A shared empty-name args instance is used by every PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TrackId;
		
		private int _UserApplicationId;
		
		private int _TrackType;
		
		private string _TrackContent;
		
		private System.DateTime _TrackDateTime;
		
		/// <summary>
		/// Holds the parent UserApplication. HasLoadedOrAssignedValue governs whether the raw key
		/// may still change.
		/// </summary>
		private EntityRef<UserApplication> _UserApplication;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnTrackIdChanging(int value);
    partial void OnTrackIdChanged();
    partial void OnUserApplicationIdChanging(int value);
    partial void OnUserApplicationIdChanged();
    partial void OnTrackTypeChanging(int value);
    partial void OnTrackTypeChanged();
    partial void OnTrackContentChanging(string value);
    partial void OnTrackContentChanged();
    partial void OnTrackDateTimeChanging(System.DateTime value);
    partial void OnTrackDateTimeChanged();
    #endregion

		public Track()
		{
			// Starts unloaded and unassigned, so UserApplicationId is freely settable at first.
			this._UserApplication = default(EntityRef<UserApplication>);
			OnCreated();
		}
		
		/// <summary>
		/// A database identity value, copied back after insert by AutoSync.OnInsert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrackId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int TrackId
		{
			get
			{
				return this._TrackId;
			}
			set
			{
				if ((this._TrackId != value))
				{
					this.OnTrackIdChanging(value);
					this.SendPropertyChanging();
					this._TrackId = value;
					this.SendPropertyChanged("TrackId");
					this.OnTrackIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserApplicationId", DbType="Int NOT NULL")]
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
					// Once a parent is loaded or assigned, changing the raw key would contradict
					// it, so the setter throws ForeignKeyReferenceAlreadyHasValueException.
					if (this._UserApplication.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnUserApplicationIdChanging(value);
					this.SendPropertyChanging();
					this._UserApplicationId = value;
					this.SendPropertyChanged("UserApplicationId");
					this.OnUserApplicationIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrackType", DbType="Int NOT NULL")]
		public int TrackType
		{
			get
			{
				return this._TrackType;
			}
			set
			{
				if ((this._TrackType != value))
				{
					this.OnTrackTypeChanging(value);
					this.SendPropertyChanging();
					this._TrackType = value;
					this.SendPropertyChanged("TrackType");
					this.OnTrackTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Required NVarChar(4000). The length and null limits are checked only when writing the
		/// row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrackContent", DbType="NVarChar(4000) NOT NULL", CanBeNull=false)]
		public string TrackContent
		{
			get
			{
				return this._TrackContent;
			}
			set
			{
				if ((this._TrackContent != value))
				{
					this.OnTrackContentChanging(value);
					this.SendPropertyChanging();
					this._TrackContent = value;
					this.SendPropertyChanged("TrackContent");
					this.OnTrackContentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrackDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime TrackDateTime
		{
			get
			{
				return this._TrackDateTime;
			}
			set
			{
				if ((this._TrackDateTime != value))
				{
					this.OnTrackDateTimeChanging(value);
					this.SendPropertyChanging();
					this._TrackDateTime = value;
					this.SendPropertyChanged("TrackDateTime");
					this.OnTrackDateTimeChanged();
				}
			}
		}
		
		/// <summary>
		/// Two-way association: changing it keeps both this key and the parents' Tracks collections
		/// in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="UserApplication_Track", Storage="_UserApplication", ThisKey="UserApplicationId", OtherKey="UserApplicationId", IsForeignKey=true)]
		public UserApplication UserApplication
		{
			get
			{
				return this._UserApplication.Entity;
			}
			set
			{
				UserApplication previousValue = this._UserApplication.Entity;
				// The body runs for a different parent, or on the first assignment even of null,
				// which then marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._UserApplication.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so any call back into this
						// setter during removal sees no current parent and cannot try to remove
						// this track a second time.
						this._UserApplication.Entity = null;
						previousValue.Tracks.Remove(this);
					}
					// The new parent is stored before Add. A call back into this setter with the
					// same value then finds previousValue equal to value with the reference
					// already assigned, and returns at once.
					this._UserApplication.Entity = value;
					if ((value != null))
					{
						value.Tracks.Add(this);
						// The key is copied from the new parent. For example, a parent with
						// UserApplicationId 7 leaves _UserApplicationId at 7.
						this._UserApplicationId = value.UserApplicationId;
					}
					else
					{
						// Clearing the parent resets the int key to 0, because the column is not
						// nullable.
						this._UserApplicationId = default(int);
					}
					// Only events named "UserApplication" are raised. UserApplicationId's hooks
					// and events do not fire for this key change.
					this.SendPropertyChanged("UserApplication");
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
