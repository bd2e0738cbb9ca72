/*
 * Maps each row of the dbo.Dictionaries table to an object with an integer key and an object-type
 * string. Each property setter ignores an assignment equal to the current value. Otherwise it runs
 * the changing hook, raises PropertyChanging, stores the field, raises PropertyChanged with the
 * property name and then runs the changed hook, so change tracking sees the entity before its
 * value moves.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Dictionaries")]
	public partial class Dictionary : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance with an empty name is reused for every changing notification,
		/// so no property name is reported before a change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _DictionaryId;
		
		private string _ObjectType;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnDictionaryIdChanging(int value);
    partial void OnDictionaryIdChanged();
    partial void OnObjectTypeChanging(string value);
    partial void OnObjectTypeChanged();
    #endregion

		public Dictionary()
		{
			OnCreated();
		}
		
		/// <summary>
		/// The key is not database-generated, so a caller must assign a unique value before
		/// inserting.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DictionaryId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int DictionaryId
		{
			get
			{
				return this._DictionaryId;
			}
			set
			{
				if ((this._DictionaryId != value))
				{
					this.OnDictionaryIdChanging(value);
					this.SendPropertyChanging();
					this._DictionaryId = value;
					this.SendPropertyChanged("DictionaryId");
					this.OnDictionaryIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Nothing here checks the 50-character limit; an over-long value is only met by the
		/// database when changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ObjectType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string ObjectType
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
