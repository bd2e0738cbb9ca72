/*
 * Maps rows of dbo.Feedbacks to objects holding a feedback type code, text, an optional contact
 * and user id, and a submission time. The key comes from the database identity column. Every
 * setter follows one order: skip equal values, call the changing hook, raise PropertyChanging,
 * write the field, raise PropertyChanged with the property's name, then call the changed hook.
 * Raising PropertyChanging before the write lets a listening DataContext note the entity as
 * modified while the old value is still in place.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Feedbacks")]
	public partial class Feedback : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FeedbackId;
		
		private short _FeedbackType;
		
		private string _Content;
		
		private string _Contact;
		
		private string _UserId;
		
		private System.DateTime _SubmitDateTime;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Calls to a partial method that no part of the class implements are removed, so these hooks
    /// cost nothing unless another part defines them.
    /// </summary>
    partial void OnCreated();
    partial void OnFeedbackIdChanging(int value);
    partial void OnFeedbackIdChanged();
    partial void OnFeedbackTypeChanging(short value);
    partial void OnFeedbackTypeChanged();
    partial void OnContentChanging(string value);
    partial void OnContentChanged();
    partial void OnContactChanging(string value);
    partial void OnContactChanged();
    partial void OnUserIdChanging(string value);
    partial void OnUserIdChanged();
    partial void OnSubmitDateTimeChanging(System.DateTime value);
    partial void OnSubmitDateTimeChanged();
    #endregion

		public Feedback()
		{
			OnCreated();
		}
		
		/// <summary>
		/// IsDbGenerated keeps this column out of inserts, and AutoSync.OnInsert reads the identity
		/// back after SubmitChanges; until then a new object holds 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeedbackId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int FeedbackId
		{
			get
			{
				return this._FeedbackId;
			}
			set
			{
				if ((this._FeedbackId != value))
				{
					this.OnFeedbackIdChanging(value);
					this.SendPropertyChanging();
					this._FeedbackId = value;
					this.SendPropertyChanged("FeedbackId");
					this.OnFeedbackIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeedbackType", DbType="SmallInt NOT NULL")]
		public short FeedbackType
		{
			get
			{
				return this._FeedbackType;
			}
			set
			{
				if ((this._FeedbackType != value))
				{
					this.OnFeedbackTypeChanging(value);
					this.SendPropertyChanging();
					this._FeedbackType = value;
					this.SendPropertyChanged("FeedbackType");
					this.OnFeedbackTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// The setter accepts null; only the NOT NULL column turns it down, at submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Content", DbType="NVarChar(2000) NOT NULL", CanBeNull=false)]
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
		
		/// <summary>
		/// Contact and UserId map to nullable columns, so null is a valid stored value for them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Contact", DbType="NVarChar(100)")]
		public string Contact
		{
			get
			{
				return this._Contact;
			}
			set
			{
				if ((this._Contact != value))
				{
					this.OnContactChanging(value);
					this.SendPropertyChanging();
					this._Contact = value;
					this.SendPropertyChanged("Contact");
					this.OnContactChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", DbType="NVarChar(32)")]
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
		/// Must be set before insert, because the default DateTime.MinValue lies outside the range
		/// of SQL Server's datetime type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubmitDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime SubmitDateTime
		{
			get
			{
				return this._SubmitDateTime;
			}
			set
			{
				if ((this._SubmitDateTime != value))
				{
					this.OnSubmitDateTimeChanging(value);
					this.SendPropertyChanging();
					this._SubmitDateTime = value;
					this.SendPropertyChanged("SubmitDateTime");
					this.OnSubmitDateTimeChanged();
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
		/// A new args object names the changed property, for example "Content" after the Content
		/// setter stores a different string.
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
