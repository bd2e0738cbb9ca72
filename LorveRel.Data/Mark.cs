/*
 * Maps rows of dbo.Marks: a database-numbered record with a title, a lower limit, an optional
 * upper limit and a per-day limit, all whole numbers. Setters pass through one sequence: equality
 * check, changing hook, PropertyChanging, field write, PropertyChanged, changed hook.
 * PropertyChanging fires before the write so a tracking DataContext sees the old values. No setter
 * validates values or relates the limits to each other.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Marks")]
	public partial class Mark : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _MarkId;
		
		private string _Title;
		
		private int _DownLimitMark;
		
		private System.Nullable<int> _UpLimitMark;
		
		private int _EveryDayLimitMark;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnMarkIdChanging(int value);
    partial void OnMarkIdChanged();
    partial void OnTitleChanging(string value);
    partial void OnTitleChanged();
    partial void OnDownLimitMarkChanging(int value);
    partial void OnDownLimitMarkChanged();
    partial void OnUpLimitMarkChanging(System.Nullable<int> value);
    partial void OnUpLimitMarkChanged();
    partial void OnEveryDayLimitMarkChanging(int value);
    partial void OnEveryDayLimitMarkChanged();
    #endregion

		public Mark()
		{
			OnCreated();
		}
		
		/// <summary>
		/// Filled by the database identity on insert and read back by AutoSync.OnInsert; setting it
		/// beforehand has no effect on the inserted row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MarkId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int MarkId
		{
			get
			{
				return this._MarkId;
			}
			set
			{
				if ((this._MarkId != value))
				{
					this.OnMarkIdChanging(value);
					this.SendPropertyChanging();
					this._MarkId = value;
					this.SendPropertyChanged("MarkId");
					this.OnMarkIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Title", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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
		/// DownLimitMark is stored as given; nothing requires it to stay at or below UpLimitMark,
		/// so any such rule must be checked by the caller.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DownLimitMark", DbType="Int NOT NULL")]
		public int DownLimitMark
		{
			get
			{
				return this._DownLimitMark;
			}
			set
			{
				if ((this._DownLimitMark != value))
				{
					this.OnDownLimitMarkChanging(value);
					this.SendPropertyChanging();
					this._DownLimitMark = value;
					this.SendPropertyChanged("DownLimitMark");
					this.OnDownLimitMarkChanged();
				}
			}
		}
		
		/// <summary>
		/// The column is nullable, so null is a storable value distinct from 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UpLimitMark", DbType="Int")]
		public System.Nullable<int> UpLimitMark
		{
			get
			{
				return this._UpLimitMark;
			}
			set
			{
				// Lifted comparison: null to null raises nothing, null to 5 or 5 to null counts as
				// a change, and 5 to 5 is ignored.
				if ((this._UpLimitMark != value))
				{
					this.OnUpLimitMarkChanging(value);
					this.SendPropertyChanging();
					this._UpLimitMark = value;
					this.SendPropertyChanged("UpLimitMark");
					this.OnUpLimitMarkChanged();
				}
			}
		}
		
		/// <summary>
		/// A required column; a new Mark keeps 0 here until set, and 0 is what gets inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EveryDayLimitMark", DbType="Int NOT NULL")]
		public int EveryDayLimitMark
		{
			get
			{
				return this._EveryDayLimitMark;
			}
			set
			{
				if ((this._EveryDayLimitMark != value))
				{
					this.OnEveryDayLimitMarkChanging(value);
					this.SendPropertyChanging();
					this._EveryDayLimitMark = value;
					this.SendPropertyChanged("EveryDayLimitMark");
					this.OnEveryDayLimitMarkChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Uses the shared empty-named args, so listeners learn only that some property is about to
		/// change.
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
