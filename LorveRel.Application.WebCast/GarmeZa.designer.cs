namespace LorveRel.Application.WebCast
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="GarmeZa")]
	public class GarmeZaDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		public GarmeZaDataContext() : 
				base(global::LorveRel.Application.WebCast.Properties.Settings.Default.GarmeZaConnectionString, mappingSource)
		{
		}
		
		public GarmeZaDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public GarmeZaDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public GarmeZaDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public GarmeZaDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public System.Data.Linq.Table<Reservation> Reservations
		{
			get
			{
				return this.GetTable<Reservation>();
			}
		}
		
		public System.Data.Linq.Table<Attribute> Attributes
		{
			get
			{
				return this.GetTable<Attribute>();
			}
		}
		
		public System.Data.Linq.Table<Visited> Visiteds
		{
			get
			{
				return this.GetTable<Visited>();
			}
		}
		
		public System.Data.Linq.Table<Lesson> Lessons
		{
			get
			{
				return this.GetTable<Lesson>();
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Reservations")]
	public class Reservation : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ReservationId;
		
		private string _UserId;
		
		private string _LessonId;
		
		private int _ReservationType;
		
		private System.DateTime _ReservationDateTime;
		
		private EntityRef<Lesson> _Lesson;
		
		public Reservation()
		{
			this._Lesson = default(EntityRef<Lesson>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReservationId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ReservationId
		{
			get
			{
				return this._ReservationId;
			}
			set
			{
				if ((this._ReservationId != value))
				{
					this.SendPropertyChanging();
					this._ReservationId = value;
					this.SendPropertyChanged("ReservationId");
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
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LessonId", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string LessonId
		{
			get
			{
				return this._LessonId;
			}
			set
			{
				if ((this._LessonId != value))
				{
					if (this._Lesson.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LessonId = value;
					this.SendPropertyChanged("LessonId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReservationType", DbType="Int NOT NULL")]
		public int ReservationType
		{
			get
			{
				return this._ReservationType;
			}
			set
			{
				if ((this._ReservationType != value))
				{
					this.SendPropertyChanging();
					this._ReservationType = value;
					this.SendPropertyChanged("ReservationType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReservationDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime ReservationDateTime
		{
			get
			{
				return this._ReservationDateTime;
			}
			set
			{
				if ((this._ReservationDateTime != value))
				{
					this.SendPropertyChanging();
					this._ReservationDateTime = value;
					this.SendPropertyChanged("ReservationDateTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Lesson_Reservation", Storage="_Lesson", ThisKey="LessonId", OtherKey="LessonId", IsForeignKey=true)]
		public Lesson Lesson
		{
			get
			{
				return this._Lesson.Entity;
			}
			set
			{
				Lesson previousValue = this._Lesson.Entity;
				if (((previousValue != value) 
							|| (this._Lesson.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Lesson.Entity = null;
						previousValue.Reservations.Remove(this);
					}
					this._Lesson.Entity = value;
					if ((value != null))
					{
						value.Reservations.Add(this);
						this._LessonId = value.LessonId;
					}
					else
					{
						this._LessonId = default(string);
					}
					this.SendPropertyChanged("Lesson");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Attributes")]
	public class Attribute : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _AttributeId;
		
		private string _attCatId;
		
		private string _attCatDescription;
		
		private int _attValId;
		
		private string _attValDescription;
		
		public Attribute()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttributeId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int AttributeId
		{
			get
			{
				return this._AttributeId;
			}
			set
			{
				if ((this._AttributeId != value))
				{
					this.SendPropertyChanging();
					this._AttributeId = value;
					this.SendPropertyChanged("AttributeId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_attCatId", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string attCatId
		{
			get
			{
				return this._attCatId;
			}
			set
			{
				if ((this._attCatId != value))
				{
					this.SendPropertyChanging();
					this._attCatId = value;
					this.SendPropertyChanged("attCatId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_attCatDescription", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string attCatDescription
		{
			get
			{
				return this._attCatDescription;
			}
			set
			{
				if ((this._attCatDescription != value))
				{
					this.SendPropertyChanging();
					this._attCatDescription = value;
					this.SendPropertyChanged("attCatDescription");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_attValId", DbType="Int NOT NULL")]
		public int attValId
		{
			get
			{
				return this._attValId;
			}
			set
			{
				if ((this._attValId != value))
				{
					this.SendPropertyChanging();
					this._attValId = value;
					this.SendPropertyChanged("attValId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_attValDescription", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string attValDescription
		{
			get
			{
				return this._attValDescription;
			}
			set
			{
				if ((this._attValDescription != value))
				{
					this.SendPropertyChanging();
					this._attValDescription = value;
					this.SendPropertyChanged("attValDescription");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Visiteds")]
	public class Visited : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _VisitedId;
		
		private string _UserId;
		
		private string _LessonId;
		
		private int _Type;
		
		private System.DateTime _VisiteDateTime;
		
		private EntityRef<Lesson> _Lesson;
		
		public Visited()
		{
			this._Lesson = default(EntityRef<Lesson>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VisitedId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int VisitedId
		{
			get
			{
				return this._VisitedId;
			}
			set
			{
				if ((this._VisitedId != value))
				{
					this.SendPropertyChanging();
					this._VisitedId = value;
					this.SendPropertyChanged("VisitedId");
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
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LessonId", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string LessonId
		{
			get
			{
				return this._LessonId;
			}
			set
			{
				if ((this._LessonId != value))
				{
					if (this._Lesson.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LessonId = value;
					this.SendPropertyChanged("LessonId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="Int NOT NULL")]
		public int Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VisiteDateTime", DbType="DateTime NOT NULL")]
		public System.DateTime VisiteDateTime
		{
			get
			{
				return this._VisiteDateTime;
			}
			set
			{
				if ((this._VisiteDateTime != value))
				{
					this.SendPropertyChanging();
					this._VisiteDateTime = value;
					this.SendPropertyChanged("VisiteDateTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Lesson_Visited", Storage="_Lesson", ThisKey="LessonId", OtherKey="LessonId", IsForeignKey=true)]
		public Lesson Lesson
		{
			get
			{
				return this._Lesson.Entity;
			}
			set
			{
				Lesson previousValue = this._Lesson.Entity;
				if (((previousValue != value) 
							|| (this._Lesson.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Lesson.Entity = null;
						previousValue.Visiteds.Remove(this);
					}
					this._Lesson.Entity = value;
					if ((value != null))
					{
						value.Visiteds.Add(this);
						this._LessonId = value.LessonId;
					}
					else
					{
						this._LessonId = default(string);
					}
					this.SendPropertyChanged("Lesson");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Lessons")]
	public class Lesson : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _LessonId;
		
		private string _LessonName;
		
		private System.DateTime _EpisodeTime;
		
		private System.Nullable<int> _ContinueTime;
		
		private int _SeriesAttValId;
		
		private int _ProductsAttValId;
		
		private int _TechAttValId;
		
		private string _SpeakLanguage;
		
		private string _Listener;
		
		private string _Content;
		
		private string _Speaker;
		
		private string _LivingUrl;
		
		private string _OnLineUrl;
		
		private string _VideoDLUrl;
		
		private string _PPTDLUrl;
		
		private string _CodeDLUrl;
		
		private string _QADLUrl;
		
		private System.Nullable<int> _ViewCount;
		
		private bool _IsDelete;
		
		private EntitySet<Reservation> _Reservations;
		
		private EntitySet<Visited> _Visiteds;
		
		public Lesson()
		{
			this._Reservations = new EntitySet<Reservation>(new Action<Reservation>(this.attach_Reservations), new Action<Reservation>(this.detach_Reservations));
			this._Visiteds = new EntitySet<Visited>(new Action<Visited>(this.attach_Visiteds), new Action<Visited>(this.detach_Visiteds));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LessonId", DbType="NVarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string LessonId
		{
			get
			{
				return this._LessonId;
			}
			set
			{
				if ((this._LessonId != value))
				{
					this.SendPropertyChanging();
					this._LessonId = value;
					this.SendPropertyChanged("LessonId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LessonName", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string LessonName
		{
			get
			{
				return this._LessonName;
			}
			set
			{
				if ((this._LessonName != value))
				{
					this.SendPropertyChanging();
					this._LessonName = value;
					this.SendPropertyChanged("LessonName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EpisodeTime", DbType="DateTime NOT NULL")]
		public System.DateTime EpisodeTime
		{
			get
			{
				return this._EpisodeTime;
			}
			set
			{
				if ((this._EpisodeTime != value))
				{
					this.SendPropertyChanging();
					this._EpisodeTime = value;
					this.SendPropertyChanged("EpisodeTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContinueTime", DbType="Int")]
		public System.Nullable<int> ContinueTime
		{
			get
			{
				return this._ContinueTime;
			}
			set
			{
				if ((this._ContinueTime != value))
				{
					this.SendPropertyChanging();
					this._ContinueTime = value;
					this.SendPropertyChanged("ContinueTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SeriesAttValId", DbType="Int NOT NULL")]
		public int SeriesAttValId
		{
			get
			{
				return this._SeriesAttValId;
			}
			set
			{
				if ((this._SeriesAttValId != value))
				{
					this.SendPropertyChanging();
					this._SeriesAttValId = value;
					this.SendPropertyChanged("SeriesAttValId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductsAttValId", DbType="Int NOT NULL")]
		public int ProductsAttValId
		{
			get
			{
				return this._ProductsAttValId;
			}
			set
			{
				if ((this._ProductsAttValId != value))
				{
					this.SendPropertyChanging();
					this._ProductsAttValId = value;
					this.SendPropertyChanged("ProductsAttValId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TechAttValId", DbType="Int NOT NULL")]
		public int TechAttValId
		{
			get
			{
				return this._TechAttValId;
			}
			set
			{
				if ((this._TechAttValId != value))
				{
					this.SendPropertyChanging();
					this._TechAttValId = value;
					this.SendPropertyChanged("TechAttValId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SpeakLanguage", DbType="NVarChar(30)")]
		public string SpeakLanguage
		{
			get
			{
				return this._SpeakLanguage;
			}
			set
			{
				if ((this._SpeakLanguage != value))
				{
					this.SendPropertyChanging();
					this._SpeakLanguage = value;
					this.SendPropertyChanged("SpeakLanguage");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Listener", DbType="NVarChar(256)")]
		public string Listener
		{
			get
			{
				return this._Listener;
			}
			set
			{
				if ((this._Listener != value))
				{
					this.SendPropertyChanging();
					this._Listener = value;
					this.SendPropertyChanged("Listener");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Content", DbType="NText", UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._Content = value;
					this.SendPropertyChanged("Content");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Speaker", DbType="NVarChar(50)")]
		public string Speaker
		{
			get
			{
				return this._Speaker;
			}
			set
			{
				if ((this._Speaker != value))
				{
					this.SendPropertyChanging();
					this._Speaker = value;
					this.SendPropertyChanged("Speaker");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LivingUrl", DbType="NVarChar(512)")]
		public string LivingUrl
		{
			get
			{
				return this._LivingUrl;
			}
			set
			{
				if ((this._LivingUrl != value))
				{
					this.SendPropertyChanging();
					this._LivingUrl = value;
					this.SendPropertyChanged("LivingUrl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OnLineUrl", DbType="NVarChar(512)")]
		public string OnLineUrl
		{
			get
			{
				return this._OnLineUrl;
			}
			set
			{
				if ((this._OnLineUrl != value))
				{
					this.SendPropertyChanging();
					this._OnLineUrl = value;
					this.SendPropertyChanged("OnLineUrl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VideoDLUrl", DbType="NVarChar(512)")]
		public string VideoDLUrl
		{
			get
			{
				return this._VideoDLUrl;
			}
			set
			{
				if ((this._VideoDLUrl != value))
				{
					this.SendPropertyChanging();
					this._VideoDLUrl = value;
					this.SendPropertyChanged("VideoDLUrl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PPTDLUrl", DbType="NVarChar(512)")]
		public string PPTDLUrl
		{
			get
			{
				return this._PPTDLUrl;
			}
			set
			{
				if ((this._PPTDLUrl != value))
				{
					this.SendPropertyChanging();
					this._PPTDLUrl = value;
					this.SendPropertyChanged("PPTDLUrl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodeDLUrl", DbType="NVarChar(512)")]
		public string CodeDLUrl
		{
			get
			{
				return this._CodeDLUrl;
			}
			set
			{
				if ((this._CodeDLUrl != value))
				{
					this.SendPropertyChanging();
					this._CodeDLUrl = value;
					this.SendPropertyChanged("CodeDLUrl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_QADLUrl", DbType="NVarChar(512)")]
		public string QADLUrl
		{
			get
			{
				return this._QADLUrl;
			}
			set
			{
				if ((this._QADLUrl != value))
				{
					this.SendPropertyChanging();
					this._QADLUrl = value;
					this.SendPropertyChanged("QADLUrl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ViewCount", DbType="Int")]
		public System.Nullable<int> ViewCount
		{
			get
			{
				return this._ViewCount;
			}
			set
			{
				if ((this._ViewCount != value))
				{
					this.SendPropertyChanging();
					this._ViewCount = value;
					this.SendPropertyChanged("ViewCount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsDelete", DbType="Bit NOT NULL")]
		public bool IsDelete
		{
			get
			{
				return this._IsDelete;
			}
			set
			{
				if ((this._IsDelete != value))
				{
					this.SendPropertyChanging();
					this._IsDelete = value;
					this.SendPropertyChanged("IsDelete");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Lesson_Reservation", Storage="_Reservations", ThisKey="LessonId", OtherKey="LessonId")]
		public EntitySet<Reservation> Reservations
		{
			get
			{
				return this._Reservations;
			}
			set
			{
				this._Reservations.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Lesson_Visited", Storage="_Visiteds", ThisKey="LessonId", OtherKey="LessonId")]
		public EntitySet<Visited> Visiteds
		{
			get
			{
				return this._Visiteds;
			}
			set
			{
				this._Visiteds.Assign(value);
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
		
		private void attach_Reservations(Reservation entity)
		{
			this.SendPropertyChanging();
			entity.Lesson = this;
		}
		
		private void detach_Reservations(Reservation entity)
		{
			this.SendPropertyChanging();
			entity.Lesson = null;
		}
		
		private void attach_Visiteds(Visited entity)
		{
			this.SendPropertyChanging();
			entity.Lesson = this;
		}
		
		private void detach_Visiteds(Visited entity)
		{
			this.SendPropertyChanging();
			entity.Lesson = null;
		}
	}
}
