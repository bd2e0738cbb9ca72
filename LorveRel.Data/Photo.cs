/*
 * Maps rows of the dbo.Photos table to Photo objects for LINQ to SQL and reports each property
 * change through INotifyPropertyChanging and INotifyPropertyChanged, so a DataContext can track
 * edits. Each column property keeps its value in the private field named by its Storage attribute.
 * Every setter follows the same order: skip equal values, run the partial Changing hook, raise
 * PropertyChanging, write the field, raise PropertyChanged with the property name, then run the
 * Changed hook. The two Send methods are the only places where the events are raised.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Photos")]
	public partial class Photo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed on every PropertyChanging
		/// raise. Listeners learn that this object is about to change but not which property, and
		/// no event object is allocated per set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _PhotoId;
		
		private int _ActivityId;
		
		private string _FileName;
		
		private string _Description;
		
		private string _UserId;
		
		private System.DateTime _UploadDateTime;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// These are partial hooks. If no other part of this partial class implements one, the C#
    /// compiler drops its declaration and every call to it.
    /// </summary>
    partial void OnCreated();
    partial void OnPhotoIdChanging(int value);
    partial void OnPhotoIdChanged();
    partial void OnActivityIdChanging(int value);
    partial void OnActivityIdChanged();
    partial void OnFileNameChanging(string value);
    partial void OnFileNameChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnUserIdChanging(string value);
    partial void OnUserIdChanged();
    partial void OnUploadDateTimeChanging(System.DateTime value);
    partial void OnUploadDateTimeChanged();
    #endregion

		public Photo()
		{
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns this identity value. AutoSync.OnInsert copies it back into _PhotoId
		/// after the row is inserted, so a new Photo reads 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhotoId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int PhotoId
		{
			get
			{
				return this._PhotoId;
			}
			set
			{
				// Assigning the current value returns here and raises no events or hooks.
				if ((this._PhotoId != value))
				{
					this.OnPhotoIdChanging(value);
					// This is raised before the field is written, so a change tracker can still
					// read the old value.
					this.SendPropertyChanging();
					this._PhotoId = value;
					this.SendPropertyChanged("PhotoId");
					this.OnPhotoIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityId", DbType="Int NOT NULL")]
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
					this.OnActivityIdChanging(value);
					this.SendPropertyChanging();
					this._ActivityId = value;
					this.SendPropertyChanged("ActivityId");
					this.OnActivityIdChanged();
				}
			}
		}
		
		/// <summary>
		/// The setter itself accepts null and strings of any length. The NOT NULL and NVarChar(100)
		/// limits apply only when the row is written to the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FileName", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string FileName
		{
			get
			{
				return this._FileName;
			}
			set
			{
				if ((this._FileName != value))
				{
					this.OnFileNameChanging(value);
					this.SendPropertyChanging();
					this._FileName = value;
					this.SendPropertyChanged("FileName");
					this.OnFileNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Unlike FileName, this column allows null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(500)")]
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
					this.OnUserIdChanging(value);
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
					this.OnUserIdChanged();
				}
			}
		}
		
		/// <summary>
		/// A DateTime is compared by value, so setting the same instant again raises nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UploadDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime UploadDateTime
		{
			get
			{
				return this._UploadDateTime;
			}
			set
			{
				if ((this._UploadDateTime != value))
				{
					this.OnUploadDateTimeChanging(value);
					this.SendPropertyChanging();
					this._UploadDateTime = value;
					this.SendPropertyChanged("UploadDateTime");
					this.OnUploadDateTimeChanged();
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
		/// A new PropertyChangedEventArgs is built on each raise so that it can carry the property
		/// name, unlike the shared changing args.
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
