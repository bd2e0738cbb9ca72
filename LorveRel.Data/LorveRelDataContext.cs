/*
 * Provides the database session for the LorveRel schema. Each constructor passes a connection and
 * a mapping source to the DataContext base and then calls the OnCreated hook. The connection can
 * be a string, an open IDbConnection or the configured setting. Every table property returns the
 * context's Table<T> for one mapped entity class, through which queries are built and rows are
 * inserted or deleted. Queries run against the database when they are enumerated, and changes are
 * written by SubmitChanges.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace LorveRel.Data
{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="LorveRel")]
	public partial class LorveRelDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// One attribute-based mapping source is shared by every context built without an explicit
		/// one, so the mapping read from the entity attributes is not rebuilt for each context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    #endregion

		/// <summary>
		/// Reads the connection string from the project's settings, so the target database is
		/// chosen by configuration.
		/// </summary>
		public LorveRelDataContext() : 
				base(global::LorveRel.Data.Properties.Settings.Default.LorveRelConnectionString, mappingSource)
		{
			OnCreated();
		}
		
		public LorveRelDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public LorveRelDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// These overloads take a caller's mapping source, such as an XML mapping, in place of the
		/// shared attribute-based one.
		/// </summary>
		public LorveRelDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public LorveRelDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Each table property is a thin wrapper over GetTable&lt;T&gt;; a query such as
		/// Activities.Where(...) becomes SQL only when it is enumerated.
		/// </summary>
		public System.Data.Linq.Table<Activity> Activities
		{
			get
			{
				return this.GetTable<Activity>();
			}
		}
		
		public System.Data.Linq.Table<ActivitiesMember> ActivitiesMembers
		{
			get
			{
				return this.GetTable<ActivitiesMember>();
			}
		}
		
		public System.Data.Linq.Table<Application> Applications
		{
			get
			{
				return this.GetTable<Application>();
			}
		}
		
		public System.Data.Linq.Table<City> Cities
		{
			get
			{
				return this.GetTable<City>();
			}
		}
		
		public System.Data.Linq.Table<ClubMemberType> ClubMemberTypes
		{
			get
			{
				return this.GetTable<ClubMemberType>();
			}
		}
		
		public System.Data.Linq.Table<ClubMember> ClubMembers
		{
			get
			{
				return this.GetTable<ClubMember>();
			}
		}
		
		public System.Data.Linq.Table<ClubVisitor> ClubVisitors
		{
			get
			{
				return this.GetTable<ClubVisitor>();
			}
		}
		
		public System.Data.Linq.Table<Club> Clubs
		{
			get
			{
				return this.GetTable<Club>();
			}
		}
		
		public System.Data.Linq.Table<Dictionary> Dictionaries
		{
			get
			{
				return this.GetTable<Dictionary>();
			}
		}
		
		public System.Data.Linq.Table<Feedback> Feedbacks
		{
			get
			{
				return this.GetTable<Feedback>();
			}
		}
		
		/// <summary>
		/// Friends yields Friend rows whose User and FriendUser references load from the Users
		/// table on first access.
		/// </summary>
		public System.Data.Linq.Table<Friend> Friends
		{
			get
			{
				return this.GetTable<Friend>();
			}
		}
		
		public System.Data.Linq.Table<Mark> Marks
		{
			get
			{
				return this.GetTable<Mark>();
			}
		}
		
		public System.Data.Linq.Table<Message> Messages
		{
			get
			{
				return this.GetTable<Message>();
			}
		}
		
		public System.Data.Linq.Table<Photo> Photos
		{
			get
			{
				return this.GetTable<Photo>();
			}
		}
		
		public System.Data.Linq.Table<Post> Posts
		{
			get
			{
				return this.GetTable<Post>();
			}
		}
		
		public System.Data.Linq.Table<Province> Provinces
		{
			get
			{
				return this.GetTable<Province>();
			}
		}
		
		public System.Data.Linq.Table<Technology> Technologies
		{
			get
			{
				return this.GetTable<Technology>();
			}
		}
		
		public System.Data.Linq.Table<Title> Titles
		{
			get
			{
				return this.GetTable<Title>();
			}
		}
		
		public System.Data.Linq.Table<Track> Tracks
		{
			get
			{
				return this.GetTable<Track>();
			}
		}
		
		public System.Data.Linq.Table<UserApplication> UserApplications
		{
			get
			{
				return this.GetTable<UserApplication>();
			}
		}
		
		/// <summary>
		/// Users supplies the rows that the Friend references point at.
		/// </summary>
		public System.Data.Linq.Table<User> Users
		{
			get
			{
				return this.GetTable<User>();
			}
		}
		
		public System.Data.Linq.Table<UsersContact> UsersContacts
		{
			get
			{
				return this.GetTable<UsersContact>();
			}
		}
		
		public System.Data.Linq.Table<UsersDetail> UsersDetails
		{
			get
			{
				return this.GetTable<UsersDetail>();
			}
		}
	}
}
