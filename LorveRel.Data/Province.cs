/*
 * Maps dbo.Provinces rows to Province objects that hold only the ProvinceId key. The setter skips
 * equal values, runs its hook, raises PropertyChanging, writes the field, raises PropertyChanged
 * and runs the second hook. The two Send methods raise the interface events for change tracking.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Provinces")]
	public partial class Province : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared empty-name args instance serves every PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ProvinceId;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnProvinceIdChanging(int value);
    partial void OnProvinceIdChanged();
    #endregion

		public Province()
		{
			OnCreated();
		}
		
		/// <summary>
		/// This key is not generated by the database, so the caller must set ProvinceId before
		/// inserting, unlike the identity keys on Photo or Post.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProvinceId", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ProvinceId
		{
			get
			{
				return this._ProvinceId;
			}
			set
			{
				if ((this._ProvinceId != value))
				{
					this.OnProvinceIdChanging(value);
					// Raised before the write so the old value is still readable by a tracker.
					this.SendPropertyChanging();
					this._ProvinceId = value;
					this.SendPropertyChanged("ProvinceId");
					this.OnProvinceIdChanged();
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
