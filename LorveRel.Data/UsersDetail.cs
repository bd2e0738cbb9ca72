/*
 * Maps one row of dbo.UsersDetails, keyed by UserId, with free-text columns and six nullable int
 * columns that each hold a DictionaryId. Each of those six columns is paired with one Dictionary
 * reference: CompanyTypeId with Dictionary, IndustryTypeId with Dictionary1, TitleId with
 * Dictionary2, EduBackground with Dictionary3, WorkExperience with Dictionary4 and CompanyScale
 * with Dictionary5. Setting a reference copies its DictionaryId into the paired column. Once a
 * reference is loaded or assigned, that column's own setter throws on any change. Every setter
 * runs the Changing hook, PropertyChanging, the write, PropertyChanged and the Changed hook in
 * that order.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.UsersDetails")]
	public partial class UsersDetail : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Reused for every PropertyChanging event, so listeners are told the object is about to
		/// change but never which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _UserId;
		
		/// <summary>
		/// Holds a DictionaryId and is the key behind Dictionary3.
		/// </summary>
		private System.Nullable<int> _EduBackground;
		
		/// <summary>
		/// Key behind Dictionary4.
		/// </summary>
		private System.Nullable<int> _WorkExperience;
		
		private string _CompanyName;
		
		/// <summary>
		/// Key behind the reference named Dictionary, the only one without a digit.
		/// </summary>
		private System.Nullable<int> _CompanyTypeId;
		
		/// <summary>
		/// Key behind Dictionary1.
		/// </summary>
		private System.Nullable<int> _IndustryTypeId;
		
		/// <summary>
		/// Key behind Dictionary5.
		/// </summary>
		private System.Nullable<int> _CompanyScale;
		
		private string _CompanyAddress;
		
		private string _Department;
		
		/// <summary>
		/// Key behind Dictionary2.
		/// </summary>
		private System.Nullable<int> _TitleId;
		
		private string _PostCode;
		
		private string _BlogAddress;
		
		/// <summary>
		/// Each EntityRef backs the property of the same name. The digits do not follow column
		/// order, so read the Association attribute before pairing a reference with a column.
		/// </summary>
		private EntityRef<Dictionary> _Dictionary;
		
		private EntityRef<Dictionary> _Dictionary1;
		
		private EntityRef<Dictionary> _Dictionary2;
		
		private EntityRef<Dictionary> _Dictionary3;
		
		private EntityRef<Dictionary> _Dictionary4;
		
		private EntityRef<Dictionary> _Dictionary5;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnUserIdChanging(string value);
    partial void OnUserIdChanged();
    partial void OnEduBackgroundChanging(System.Nullable<int> value);
    partial void OnEduBackgroundChanged();
    partial void OnWorkExperienceChanging(System.Nullable<int> value);
    partial void OnWorkExperienceChanged();
    partial void OnCompanyNameChanging(string value);
    partial void OnCompanyNameChanged();
    partial void OnCompanyTypeIdChanging(System.Nullable<int> value);
    partial void OnCompanyTypeIdChanged();
    partial void OnIndustryTypeIdChanging(System.Nullable<int> value);
    partial void OnIndustryTypeIdChanged();
    partial void OnCompanyScaleChanging(System.Nullable<int> value);
    partial void OnCompanyScaleChanged();
    partial void OnCompanyAddressChanging(string value);
    partial void OnCompanyAddressChanged();
    partial void OnDepartmentChanging(string value);
    partial void OnDepartmentChanged();
    partial void OnTitleIdChanging(System.Nullable<int> value);
    partial void OnTitleIdChanged();
    partial void OnPostCodeChanging(string value);
    partial void OnPostCodeChanged();
    partial void OnBlogAddressChanging(string value);
    partial void OnBlogAddressChanged();
    #endregion

		public UsersDetail()
		{
			// An empty EntityRef reports nothing loaded or assigned, so until a reference is set
			// or loaded the six id setters accept any id, even one no Dictionary row has.
			this._Dictionary = default(EntityRef<Dictionary>);
			this._Dictionary1 = default(EntityRef<Dictionary>);
			this._Dictionary2 = default(EntityRef<Dictionary>);
			this._Dictionary3 = default(EntityRef<Dictionary>);
			this._Dictionary4 = default(EntityRef<Dictionary>);
			this._Dictionary5 = default(EntityRef<Dictionary>);
			OnCreated();
		}
		
		/// <summary>
		/// No association is declared on UserId, so this setter never throws.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", DbType="NVarChar(32) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EduBackground", DbType="Int")]
		public System.Nullable<int> EduBackground
		{
			get
			{
				return this._EduBackground;
			}
			set
			{
				// Nullable != is lifted: null to null counts as no change, while null to 3 or 3 to
				// null counts as a change.
				if ((this._EduBackground != value))
				{
					// While Dictionary3 is loaded or assigned, EduBackground must equal its
					// DictionaryId. For example, after Dictionary3 is set to an entry with
					// DictionaryId 4, EduBackground = 5 throws; assign Dictionary3 instead.
					if (this._Dictionary3.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnEduBackgroundChanging(value);
					this.SendPropertyChanging();
					this._EduBackground = value;
					this.SendPropertyChanged("EduBackground");
					this.OnEduBackgroundChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkExperience", DbType="Int")]
		public System.Nullable<int> WorkExperience
		{
			get
			{
				return this._WorkExperience;
			}
			set
			{
				if ((this._WorkExperience != value))
				{
					// Same rule with Dictionary4 guarding WorkExperience.
					if (this._Dictionary4.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnWorkExperienceChanging(value);
					this.SendPropertyChanging();
					this._WorkExperience = value;
					this.SendPropertyChanged("WorkExperience");
					this.OnWorkExperienceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyName", DbType="NVarChar(100)")]
		public string CompanyName
		{
			get
			{
				return this._CompanyName;
			}
			set
			{
				// String contents are compared. No reference guards this column, and its
				// 100-character limit is not checked here.
				if ((this._CompanyName != value))
				{
					this.OnCompanyNameChanging(value);
					this.SendPropertyChanging();
					this._CompanyName = value;
					this.SendPropertyChanged("CompanyName");
					this.OnCompanyNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyTypeId", DbType="Int")]
		public System.Nullable<int> CompanyTypeId
		{
			get
			{
				return this._CompanyTypeId;
			}
			set
			{
				if ((this._CompanyTypeId != value))
				{
					// The digit-less Dictionary guards CompanyTypeId.
					if (this._Dictionary.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCompanyTypeIdChanging(value);
					this.SendPropertyChanging();
					this._CompanyTypeId = value;
					this.SendPropertyChanged("CompanyTypeId");
					this.OnCompanyTypeIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IndustryTypeId", DbType="Int")]
		public System.Nullable<int> IndustryTypeId
		{
			get
			{
				return this._IndustryTypeId;
			}
			set
			{
				if ((this._IndustryTypeId != value))
				{
					// Dictionary1 guards IndustryTypeId.
					if (this._Dictionary1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIndustryTypeIdChanging(value);
					this.SendPropertyChanging();
					this._IndustryTypeId = value;
					this.SendPropertyChanged("IndustryTypeId");
					this.OnIndustryTypeIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyScale", DbType="Int")]
		public System.Nullable<int> CompanyScale
		{
			get
			{
				return this._CompanyScale;
			}
			set
			{
				if ((this._CompanyScale != value))
				{
					// Dictionary5 guards CompanyScale.
					if (this._Dictionary5.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCompanyScaleChanging(value);
					this.SendPropertyChanging();
					this._CompanyScale = value;
					this.SendPropertyChanged("CompanyScale");
					this.OnCompanyScaleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyAddress", DbType="NVarChar(200)")]
		public string CompanyAddress
		{
			get
			{
				return this._CompanyAddress;
			}
			set
			{
				if ((this._CompanyAddress != value))
				{
					this.OnCompanyAddressChanging(value);
					this.SendPropertyChanging();
					this._CompanyAddress = value;
					this.SendPropertyChanged("CompanyAddress");
					this.OnCompanyAddressChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Department", DbType="NVarChar(100)")]
		public string Department
		{
			get
			{
				return this._Department;
			}
			set
			{
				if ((this._Department != value))
				{
					this.OnDepartmentChanging(value);
					this.SendPropertyChanging();
					this._Department = value;
					this.SendPropertyChanged("Department");
					this.OnDepartmentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleId", DbType="Int")]
		public System.Nullable<int> TitleId
		{
			get
			{
				return this._TitleId;
			}
			set
			{
				if ((this._TitleId != value))
				{
					// Dictionary2 guards TitleId.
					if (this._Dictionary2.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTitleIdChanging(value);
					this.SendPropertyChanging();
					this._TitleId = value;
					this.SendPropertyChanged("TitleId");
					this.OnTitleIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostCode", DbType="NVarChar(10)")]
		public string PostCode
		{
			get
			{
				return this._PostCode;
			}
			set
			{
				// No reference guards PostCode, and the setter does not check its 10-character
				// limit.
				if ((this._PostCode != value))
				{
					this.OnPostCodeChanging(value);
					this.SendPropertyChanging();
					this._PostCode = value;
					this.SendPropertyChanged("PostCode");
					this.OnPostCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BlogAddress", DbType="NVarChar(200)")]
		public string BlogAddress
		{
			get
			{
				return this._BlogAddress;
			}
			set
			{
				if ((this._BlogAddress != value))
				{
					this.OnBlogAddressChanging(value);
					this.SendPropertyChanging();
					this._BlogAddress = value;
					this.SendPropertyChanged("BlogAddress");
					this.OnBlogAddressChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Dictionary_UsersDetail", Storage="_Dictionary", ThisKey="CompanyTypeId", OtherKey="DictionaryId", IsForeignKey=true)]
		public Dictionary Dictionary
		{
			get
			{
				return this._Dictionary.Entity;
			}
			set
			{
				Dictionary previousValue = this._Dictionary.Entity;
				// Also runs when nothing has been loaded or assigned, so even assigning null to an
				// untouched reference marks it assigned. From then on, any direct CompanyTypeId
				// change throws.
				if (((previousValue != value) 
							|| (this._Dictionary.HasLoadedOrAssignedValue == false)))
				{
					// Raised before the reference and the key are written, so a listener still
					// sees both old values.
					this.SendPropertyChanging();
					// Only this side is updated; no collection on the Dictionary entry is touched.
					this._Dictionary.Entity = value;
					if ((value != null))
					{
						// The key is written to the field directly, bypassing the CompanyTypeId
						// setter. Its hooks do not run, and PropertyChanged names only
						// "Dictionary". For example, an entry with DictionaryId 12 makes
						// CompanyTypeId 12.
						this._CompanyTypeId = value.DictionaryId;
					}
					else
					{
						// Clearing the reference sets the key to null, not 0.
						this._CompanyTypeId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Dictionary");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Dictionary_UsersDetail1", Storage="_Dictionary1", ThisKey="IndustryTypeId", OtherKey="DictionaryId", IsForeignKey=true)]
		public Dictionary Dictionary1
		{
			get
			{
				return this._Dictionary1.Entity;
			}
			set
			{
				Dictionary previousValue = this._Dictionary1.Entity;
				if (((previousValue != value) 
							|| (this._Dictionary1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Dictionary1.Entity = value;
					if ((value != null))
					{
						// As with Dictionary, IndustryTypeId takes the entry's DictionaryId
						// without its own hooks or an IndustryTypeId notification.
						this._IndustryTypeId = value.DictionaryId;
					}
					else
					{
						this._IndustryTypeId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Dictionary1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Dictionary_UsersDetail2", Storage="_Dictionary2", ThisKey="TitleId", OtherKey="DictionaryId", IsForeignKey=true)]
		public Dictionary Dictionary2
		{
			get
			{
				return this._Dictionary2.Entity;
			}
			set
			{
				Dictionary previousValue = this._Dictionary2.Entity;
				if (((previousValue != value) 
							|| (this._Dictionary2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Dictionary2.Entity = value;
					if ((value != null))
					{
						// TitleId takes the entry's DictionaryId directly, so only "Dictionary2"
						// is announced.
						this._TitleId = value.DictionaryId;
					}
					else
					{
						this._TitleId = default(Nullable<int>);
					}
					this.SendPropertyChanged("Dictionary2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Dictionary_UsersDetail3", Storage="_Dictionary3", ThisKey="EduBackground", OtherKey="DictionaryId", IsForeignKey=true)]
		public Dictionary Dictionary3
		{
			get
			{
				return this._Dictionary3.Entity;
			}
			set
			{
				Dictionary previousValue = this._Dictionary3.Entity;
				if (((previousValue != value) 
							|| (this._Dictionary3.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Dictionary3.Entity = value;
					if ((value != null))
					{
						// EduBackground is set directly from the entry, so OnEduBackgroundChanging
						// is not called on this path.
						this._EduBackground = value.DictionaryId;
					}
					else
					{
						this._EduBackground = default(Nullable<int>);
					}
					this.SendPropertyChanged("Dictionary3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Dictionary_UsersDetail4", Storage="_Dictionary4", ThisKey="WorkExperience", OtherKey="DictionaryId", IsForeignKey=true)]
		public Dictionary Dictionary4
		{
			get
			{
				return this._Dictionary4.Entity;
			}
			set
			{
				Dictionary previousValue = this._Dictionary4.Entity;
				if (((previousValue != value) 
							|| (this._Dictionary4.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Dictionary4.Entity = value;
					if ((value != null))
					{
						// WorkExperience is set directly from the entry, without its own hooks.
						this._WorkExperience = value.DictionaryId;
					}
					else
					{
						this._WorkExperience = default(Nullable<int>);
					}
					this.SendPropertyChanged("Dictionary4");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Dictionary_UsersDetail5", Storage="_Dictionary5", ThisKey="CompanyScale", OtherKey="DictionaryId", IsForeignKey=true)]
		public Dictionary Dictionary5
		{
			get
			{
				return this._Dictionary5.Entity;
			}
			set
			{
				Dictionary previousValue = this._Dictionary5.Entity;
				if (((previousValue != value) 
							|| (this._Dictionary5.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Dictionary5.Entity = value;
					if ((value != null))
					{
						// CompanyScale is set directly; null below clears it to null.
						this._CompanyScale = value.DictionaryId;
					}
					else
					{
						this._CompanyScale = default(Nullable<int>);
					}
					this.SendPropertyChanged("Dictionary5");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Skipped when nobody is subscribed; the shared arguments carry an empty property
				// name.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Builds new arguments on each call. For reference setters the name is the
				// reference property, such as "Dictionary5", never the key column.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
