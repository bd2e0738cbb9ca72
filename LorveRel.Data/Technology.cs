/*
 * Maps dbo.Technologies rows to Technology objects with a caller-supplied integer key and two
 * required string columns. Each setter ignores unchanged values, then runs its Changing hook,
 * raises PropertyChanging, stores the value, raises PropertyChanged with the property name and
 * runs its Changed hook. The events let a DataContext detect edits before SubmitChanges.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Technologies")]
	public partial class Technology : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single static instance with an empty name is shared by all PropertyChanging raises.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TechnologyID;
		
		private string _TechnologyType;
		
		private string _TechnologyValue;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnTechnologyIDChanging(int value);
    partial void OnTechnologyIDChanged();
    partial void OnTechnologyTypeChanging(string value);
    partial void OnTechnologyTypeChanged();
    partial void OnTechnologyValueChanging(string value);
    partial void OnTechnologyValueChanged();
    #endregion

		public Technology()
		{
			OnCreated();
		}
		
		/// <summary>
		/// The key is not database-generated, so a new Technology must be given its TechnologyID
		/// before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TechnologyID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TechnologyID
		{
			get
			{
				return this._TechnologyID;
			}
			set
			{
				if ((this._TechnologyID != value))
				{
					this.OnTechnologyIDChanging(value);
					this.SendPropertyChanging();
					this._TechnologyID = value;
					this.SendPropertyChanged("TechnologyID");
					this.OnTechnologyIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The NOT NULL and NVarChar(50) limits are enforced by the database on write, not by this
		/// setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TechnologyType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string TechnologyType
		{
			get
			{
				return this._TechnologyType;
			}
			set
			{
				// The string != operator compares contents, so assigning an equal string built
				// elsewhere raises no events.
				if ((this._TechnologyType != value))
				{
					this.OnTechnologyTypeChanging(value);
					this.SendPropertyChanging();
					this._TechnologyType = value;
					this.SendPropertyChanged("TechnologyType");
					this.OnTechnologyTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// The limit for this required column is 100 characters, again enforced only when the row
		/// is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TechnologyValue", DbType="NVarChar(100) NOT NULL", CanBeNull=false)]
		public string TechnologyValue
		{
			get
			{
				return this._TechnologyValue;
			}
			set
			{
				if ((this._TechnologyValue != value))
				{
					this.OnTechnologyValueChanging(value);
					this.SendPropertyChanging();
					this._TechnologyValue = value;
					this.SendPropertyChanged("TechnologyValue");
					this.OnTechnologyValueChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// With no subscribers, raising is skipped and setting a value only updates the field
			// and hooks.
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
