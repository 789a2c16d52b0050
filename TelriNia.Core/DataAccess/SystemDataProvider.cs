/*
 * Holds the SQL for the Statistic, Channel, Category, Setting, SitePage and Link tables over one
 * OLE DB connection. A static constructor builds the single instance under the name "CSSystem",
 * Initialize resolves the connection string and opens the shared static connection once, and
 * Instance hands that object to callers such as SettingDao. Each method builds a parameter list in
 * the order its SQL placeholders appear and passes both to the base class's ExecuteReader,
 * ExecuteBatchReader or ExecuteNonQuery. CategoryInsert and CategoryUpdateCountById each run two
 * statements, the second depending on the first.
 */
using System.Data.OleDb;
using System;

using TelriNia;
using TelriNia.Core;
using TelriNia.Core.Component;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Provider;

namespace TelriNia.Core.DataAccess
{
	internal class SystemDataProvider : DefaultOleDataProvider
	{

		/// <summary>
		/// Passed to Initialize, where DataProviderHelper.GetCoreDbConnnectionString turns it into
		/// the connection string.
		/// </summary>
		private const string DataProviderName = "CSSystem";
		/// <summary>
		/// Assigned once in the static constructor; every call to Instance returns this same
		/// object.
		/// </summary>
		private static SystemDataProvider dataProvider;
		/// <summary>
		/// Static, so it is shared by the whole class; Initialize opens it only while it is still
		/// null.
		/// </summary>
		static OleDbConnection _oleDbConnection;
		
		/// <summary>
		/// dataProvider must be assigned before Initialize runs, because Initialize writes to the
		/// static dataProvider rather than to this; swapping these two lines would throw a
		/// NullReferenceException.
		/// </summary>
		static SystemDataProvider()
		{
			dataProvider=new SystemDataProvider();
			dataProvider.Initialize(DataProviderName);
		}
		internal static SystemDataProvider Instance()
		{
			return dataProvider;
		}

        /// <summary>
        /// Both steps are guarded by null checks, so a repeated call keeps the existing connection
        /// string and connection and only re-attaches that connection to the shared instance.
        /// </summary>
        public void Initialize(string oleDbName)
        {
            if (_connectionString == null)
            {
                this._connectionString = DataProviderHelper.GetCoreDbConnnectionString(oleDbName);
            }

            if (_oleDbConnection == null)
            {
                _oleDbConnection = this.Open();
            }
            // Writes to the static instance, not to this; when called from the static constructor
            // the two are the same object.
            dataProvider.OleDbConnection = _oleDbConnection;
        }

		/// <summary>
		/// SettingDao.CloseDataConn calls this together with the blog and user providers' Close.
		/// </summary>
		public void Close()
		{
			base.Close();
		}


		#region	[Base.Statistic]
        /// <summary>
        /// OLE DB binds parameters by position rather than by name, so here and in every method
        /// below the Add calls must follow the order in which the placeholders appear in the SQL
        /// text.
        /// </summary>
        public Statistic StatisticSelectByBuildVersion(Int32 buildVersion)
        {
			string sql = @" select  * from [Statistic] where BuildVersion = @BuildVersion  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@BuildVersion",OleDbType.Integer).Value= buildVersion;
				
			return base.ExecuteReader<Statistic>(sql,oleParams);
		}


		public int StatisticUpdateById(Statistic value)
		{
			string sql = @"  Update  [Statistic] set   [Blogs] = @Blogs , [BookMarks] = @BookMarks , [BuildVersion] = @BuildVersion , [Comments] = @Comments , [Contacts] = @Contacts , [GuestBooks] = @GuestBooks , [Onlines] = @Onlines , [TrackBacks] = @TrackBacks , [Users] = @Users , [Visits] = @Visits ,[LastUpdate]=@LastUpdate  where [Id] = @Id   ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@Blogs",OleDbType.Integer).Value=value.Blogs;
			oleParams.Add("@BookMarks",OleDbType.Integer).Value=value.BookMarks;
			oleParams.Add("@BuildVersion",OleDbType.Integer).Value=value.BuildVersion;
			oleParams.Add("@Comments",OleDbType.Integer).Value=value.Comments;
			oleParams.Add("@Contacts",OleDbType.Integer).Value=value.Contacts;
			oleParams.Add("@GuestBooks",OleDbType.Integer).Value=value.GuestBooks;
			oleParams.Add("@Onlines",OleDbType.Integer).Value=value.Onlines;
			oleParams.Add("@TrackBacks",OleDbType.Integer).Value=value.TrackBacks;
			oleParams.Add("@Users",OleDbType.Integer).Value=value.Users;
			oleParams.Add("@Visits",OleDbType.Integer).Value=value.Visits;
			oleParams.Add("@LastUpdate",OleDbType.Date).Value=value.LastUpdate;
				oleParams.Add("@Id",OleDbType.Integer).Value=value.Id;			
			return base.ExecuteNonQuery(sql,oleParams);
		}
		#endregion


		#region	[Base.Channel]
		/// <summary>
		/// Ties on Model are ordered by Orders and then by ascending Id.
		/// </summary>
		public ComponentCollection<Channel> ChannelSelectAll()
        {
			string sql = @" select  * from [Channel] order by Model asc,Orders asc,Id asc  ";
				
			return base.ExecuteBatchReader<Channel>(sql);
		}


		public Channel ChannelSelectById(Int32 id)
        {
			string sql = @" select  * from [Channel] where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value= id;
				
			return base.ExecuteReader<Channel>(sql,oleParams);
		}


		/// <summary>
		/// Id is not in the column list and value.Id is not set afterwards, so a caller that needs
		/// the new Id has to read the row again.
		/// </summary>
		public int ChannelInsert(Channel value)
        {
			string sql = @" Insert Into [Channel](CreateDate,Icon,Model,Name,Orders,Path,Status,Style,Title,Url)Values(@CreateDate,@Icon,@Model,@Name,@Orders,@Path,@Status,@Style,@Title,@Url)  ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@CreateDate",OleDbType.Date).Value=value.CreateDate;
			oleParams.Add("@Icon",OleDbType.VarWChar).Value=value.Icon;
			oleParams.Add("@Model",OleDbType.Integer).Value=value.Model;
			oleParams.Add("@Name",OleDbType.VarWChar).Value=value.Name;
			oleParams.Add("@Orders",OleDbType.Integer).Value=value.Orders;
			oleParams.Add("@Path",OleDbType.VarWChar).Value=value.Path;
			oleParams.Add("@Status",OleDbType.TinyInt).Value=value.Status;
			oleParams.Add("@Style",OleDbType.TinyInt).Value=value.Style;
			oleParams.Add("@Title",OleDbType.VarWChar).Value=value.Title;
			oleParams.Add("@Url",OleDbType.VarWChar).Value=value.Url;
			
			return base.ExecuteNonQuery(sql,oleParams);
		}


		public int ChannelUpdateById(Channel value)
		{
			string sql = @"  Update  [Channel] set   [CreateDate] = @CreateDate , [Icon] = @Icon , [Model] = @Model , [Name] = @Name , [Orders] = @Orders , [Path] = @Path , [Status] = @Status , [Style] = @Style , [Title] = @Title , [Url] = @Url where [Id] = @Id   ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@CreateDate",OleDbType.Date).Value=value.CreateDate;
			oleParams.Add("@Icon",OleDbType.VarWChar).Value=value.Icon;
			oleParams.Add("@Model",OleDbType.Integer).Value=value.Model;
			oleParams.Add("@Name",OleDbType.VarWChar).Value=value.Name;
			oleParams.Add("@Orders",OleDbType.Integer).Value=value.Orders;
			oleParams.Add("@Path",OleDbType.VarWChar).Value=value.Path;
			oleParams.Add("@Status",OleDbType.TinyInt).Value=value.Status;
			oleParams.Add("@Style",OleDbType.TinyInt).Value=value.Style;
			oleParams.Add("@Title",OleDbType.VarWChar).Value=value.Title;
			oleParams.Add("@Url",OleDbType.VarWChar).Value=value.Url;
				oleParams.Add("@Id",OleDbType.Integer).Value=value.Id;			
			return base.ExecuteNonQuery(sql,oleParams);
		}


		public int ChannelDeleteById(Int32 id)
        {
			string sql = @" delete from [Channel]  where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value=id;
				
			return base.ExecuteNonQuery(sql,oleParams);
		}		
		#endregion


		#region	[Category]
        /// <summary>
        /// Adds seed to Total on every row that shares RootId and has Depth at or below depth, then
        /// adds seed to Count on row id alone, and returns the two affected-row counts summed.
        /// Example: id 7 with RootId 2, Depth 3, seed 1, where root 2 has one row at each depth
        /// from 1 to 4; the first update raises Total on the three rows at depths 1 to 3, the
        /// second raises Count on row 7, and 4 is returned. A negative seed subtracts.
        /// </summary>
        public int CategoryUpdateCountById(Int32 id, Int32 seed, int rootId, int depth)
        {
            int retVal = 0;
            // When the caller passes 0 for rootId or depth, both are read from the row itself.
            if (rootId == 0 || depth == 0)
            {
                // This costs an extra read, and both values are replaced together even when only
                // one of them was 0.
                Category category = CategorySelectById(id);
                rootId = category.RootId;
                depth = category.Depth;
            }

            OleParameterList oleParams = new OleParameterList();
            oleParams.Add("Seed", OleDbType.Integer).Value = seed;
            oleParams.Add("@Id", OleDbType.Integer).Value = id;

            oleParams.Add("@RootId", OleDbType.Integer).Value = rootId;
            oleParams.Add("@Depth", OleDbType.Integer).Value = depth;

            // Seed is added first and Id is then removed, so the order becomes Seed, RootId, Depth,
            // the placeholder order in the next statement.
            oleParams.RemoveAt("Id");
            string sql = "Update [Category] Set [Total] = [Total] + @Seed Where RootId = @RootId And Depth <= @Depth";
            retVal += base.ExecuteNonQuery(sql, oleParams);

            // After the two removals the list is Seed then Id, matching the placeholder order of
            // the Count update; the Seed entry is reused from the first statement.
            oleParams.Add("@Id", OleDbType.Integer).Value = id;
            oleParams.RemoveAt("RootId");
            oleParams.RemoveAt("Depth");
            sql = "Update [Category] Set\t [Count] = [Count] + @Seed Where Id = @Id";
            retVal += base.ExecuteNonQuery(sql, oleParams);

            return retVal;
        }

		/// <summary>
		/// Rows with the same ParentId sit together, ordered by Orders and then Id; the SQL has no
		/// placeholders, so the parameter list is null.
		/// </summary>
		public ComponentCollection<Category> CategorySelectAll()
        {
			string sql = @" select * from [Category] order by ChannelId asc, ParentId asc, Orders asc ,Id asc ";
			return this.ExecuteBatchReader<Category>(sql,null);
		}


		/// <summary>
		/// RootId is the first sort key, so the rows of each root come back together.
		/// </summary>
		public ComponentCollection<Category> CategorySelectByChannelId(Int32 channelId)
        {
			string sql = @" select  * from [Category] where ChannelId = @ChannelId order by RootId asc, Orders asc, Id asc  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@ChannelId",OleDbType.Integer).Value= channelId;
				
			return this.ExecuteBatchReader<Category>(sql,oleParams);
		}


		public Category CategorySelectById(Int32 id)
        {
			string sql = @" select  * from [Category] where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value= id;
				
			return base.ExecuteReader<Category>(sql,oleParams);
		}


		/// <summary>
		/// Writes every column except Id, then sets value.Id from the newest row so the caller can
		/// use the new Id straight away.
		/// </summary>
		public int CategoryInsert(Category value)
        {
			// Bracketed names such as [Count] and [Depth] make the SQL parser read them as columns
			// rather than as keywords or functions.
			string sql = @" Insert Into [Category](ChannelId,ChildCount,ChildTree,[Count],CreateDate,[Depth],LftId,[Model],[Name],[Orders],ParentId,ParentTree,RgtId,[RootId],[State],[Title],[Total])Values(@ChannelId,@ChildCount,@ChildTree,@Count,@CreateDate,@Depth,@LftId,@Model,@Name,@Orders,@ParentId,@ParentTree,@RgtId,@RootId,@State,@Title,@Total)  ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@ChannelId",OleDbType.Integer).Value=value.ChannelId;
			oleParams.Add("@ChildCount",OleDbType.Integer).Value=value.ChildCount;
			oleParams.Add("@ChildTree",OleDbType.VarWChar).Value=value.ChildTree;
			oleParams.Add("@Count",OleDbType.Integer).Value=value.Count;
			oleParams.Add("@CreateDate",OleDbType.Date).Value=value.CreateDate;
			oleParams.Add("@Depth",OleDbType.Integer).Value=value.Depth;
			oleParams.Add("@LftId",OleDbType.Integer).Value=value.LftId;
			oleParams.Add("@Model",OleDbType.Integer).Value=value.Model;
			oleParams.Add("@Name",OleDbType.VarWChar).Value=value.Name;
			oleParams.Add("@Orders",OleDbType.Integer).Value=value.Orders;
			oleParams.Add("@ParentId",OleDbType.Integer).Value=value.ParentId;
			oleParams.Add("@ParentTree",OleDbType.VarWChar).Value=value.ParentTree;
			oleParams.Add("@RgtId",OleDbType.Integer).Value=value.RgtId;
			oleParams.Add("@RootId",OleDbType.Integer).Value=value.RootId;
			oleParams.Add("@State",OleDbType.TinyInt).Value=value.State;
			oleParams.Add("@Title",OleDbType.VarWChar).Value=value.Title;
			oleParams.Add("@Total",OleDbType.Integer).Value=value.Total;
			// The connection stays locked from the insert to the read, so no other insert on it
			// runs in between and the top row by Id desc is this one.
			lock (OleDbConnection)
			{
				int affectedRows = base.ExecuteNonQuery(sql,oleParams);

				sql = " select * from [Category] order  by Id desc";
				// Takes the first Category row by descending Id, which is the row just inserted
				// only while Ids grow with each insert.
				value.Id = base.ExecuteReader<Category>(sql,null).Id;

				return affectedRows;
			}
		}


		/// <summary>
		/// Every column is overwritten from value, so value needs all its fields loaded, for
		/// example from CategorySelectById, or unset fields replace the stored ones.
		/// </summary>
		public int CategoryUpdateById(Category value)
		{
			string sql = @"  Update  [Category] set   [ChannelId] = @ChannelId , [ChildCount] = @ChildCount , [ChildTree] = @ChildTree , [Count] = @Count , [CreateDate] = @CreateDate , [Depth] = @Depth , [LftId] = @LftId , [Model] = @Model , [Name] = @Name , [Orders] = @Orders , [ParentId] = @ParentId , [ParentTree] = @ParentTree , [RgtId] = @RgtId , [RootId] = @RootId , [State] = @State , [Title] = @Title , [Total] = @Total where [Id] = @Id   ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@ChannelId",OleDbType.Integer).Value=value.ChannelId;
			oleParams.Add("@ChildCount",OleDbType.Integer).Value=value.ChildCount;
			oleParams.Add("@ChildTree",OleDbType.VarWChar).Value=value.ChildTree;
			oleParams.Add("@Count",OleDbType.Integer).Value=value.Count;
			oleParams.Add("@CreateDate",OleDbType.Date).Value=value.CreateDate;
			oleParams.Add("@Depth",OleDbType.Integer).Value=value.Depth;
			oleParams.Add("@LftId",OleDbType.Integer).Value=value.LftId;
			oleParams.Add("@Model",OleDbType.Integer).Value=value.Model;
			oleParams.Add("@Name",OleDbType.VarWChar).Value=value.Name;
			oleParams.Add("@Orders",OleDbType.Integer).Value=value.Orders;
			oleParams.Add("@ParentId",OleDbType.Integer).Value=value.ParentId;
			oleParams.Add("@ParentTree",OleDbType.VarWChar).Value=value.ParentTree;
			oleParams.Add("@RgtId",OleDbType.Integer).Value=value.RgtId;
			oleParams.Add("@RootId",OleDbType.Integer).Value=value.RootId;
			oleParams.Add("@State",OleDbType.TinyInt).Value=value.State;
			oleParams.Add("@Title",OleDbType.VarWChar).Value=value.Title;
			oleParams.Add("@Total",OleDbType.Integer).Value=value.Total;
				oleParams.Add("@Id",OleDbType.Integer).Value=value.Id;			
			return base.ExecuteNonQuery(sql,oleParams);
		}


		public int CategoryDeleteById(Int32 id)
        {
			string sql = @" delete from [Category]  where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value=id;
				
			return base.ExecuteNonQuery(sql,oleParams);
		}		
		#endregion


        #region [Base.Setting]
        public Setting SettingSelectByBuildVersion(Int32 buildVersion)
        {
			string sql = @" select  * from [Setting] where BuildVersion= @BuildVersion  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@BuildVersion",OleDbType.Integer).Value= buildVersion;
				
			return base.ExecuteReader<Setting>(sql,oleParams);
		}
		public Setting SettingSelectById(Int32 id)
        {
			string sql = @" select  * from [Setting] where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value= id;
				
			return base.ExecuteReader<Setting>(sql,oleParams);
		}


		/// <summary>
		/// UpdateDate comes from DateTime.Now, not value.UpdateDate, and value itself is not
		/// changed, so it keeps its old date until the row is read again.
		/// </summary>
		public int SettingInsert(Setting value)
        {
			string sql = @" Insert Into [Setting](BuildVersion,DefaultWebConfig,UpdateDate,WebConfig)Values(@BuildVersion,@DefaultWebConfig,@UpdateDate,@WebConfig)  ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@BuildVersion",OleDbType.Integer).Value=value.BuildVersion;
			oleParams.Add("@DefaultWebConfig",OleDbType.VarWChar).Value=value.DefaultWebConfig;
			oleParams.Add("@UpdateDate",OleDbType.Date).Value=DateTime.Now;
			oleParams.Add("@WebConfig",OleDbType.VarWChar).Value=value.WebConfig;
			
			return base.ExecuteNonQuery(sql,oleParams);
		}


		/// <summary>
		/// Stamps the clock like SettingInsert; BuildVersion is overwritten too, and
		/// SettingSelectByBuildVersion looks rows up by that column.
		/// </summary>
		public int SettingUpdateById(Setting value)
		{
			string sql = @"  Update  [Setting] set   BuildVersion = @BuildVersion , DefaultWebConfig = @DefaultWebConfig , UpdateDate = @UpdateDate , WebConfig = @WebConfig where Id = @Id   ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@BuildVersion",OleDbType.Integer).Value=value.BuildVersion;
			oleParams.Add("@DefaultWebConfig",OleDbType.VarWChar).Value=value.DefaultWebConfig;
			oleParams.Add("@UpdateDate",OleDbType.Date).Value=DateTime.Now;
			oleParams.Add("@WebConfig",OleDbType.VarWChar).Value=value.WebConfig;
				oleParams.Add("@Id",OleDbType.Integer).Value=value.Id;			
			return base.ExecuteNonQuery(sql,oleParams);
		}


		public int SettingDeleteById(Int32 id)
        {
			string sql = @" delete from [Setting]  where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value=id;
				
			return base.ExecuteNonQuery(sql,oleParams);
		}		
		#endregion


		#region	[SitePage]
		/// <summary>
		/// When several rows share a name, top 1 with Id descending returns the one with the
		/// highest Id.
		/// </summary>
		public SitePage SitePageSelectByName(System.String name)
        {
			string sql = @" select top 1  * from [SitePage] where Name = @Name order by Id desc  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Name",OleDbType.VarWChar).Value= name;
				
			return base.ExecuteReader<SitePage>(sql,oleParams);
		}


        /// <summary>
        /// Returns only pages whose Mode equals PageModeStyle.Auto, bound as TinyInt, ordered by
        /// Orders and then Id.
        /// </summary>
        public ComponentCollection<SitePage> SitePageAutoSelect()
        {
            string sql = @" select  * from [SitePage] where [Mode] = @Mode order by Orders asc,Id asc ";

            OleParameterList oleParams = new OleParameterList();
            oleParams.Add("@Mode", OleDbType.TinyInt).Value = PageModeStyle.Auto;

            return base.ExecuteBatchReader<SitePage>(sql, oleParams);
        }


		public SitePage SitePageSelectById(Int32 id)
        {
			string sql = @" select  * from [SitePage] where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value= id;
				
			return base.ExecuteReader<SitePage>(sql,oleParams);
		}


		/// <summary>
		/// As in ChannelInsert, value.Id is not filled in after the insert.
		/// </summary>
		public int SitePageInsert(SitePage value)
        {
			string sql = @" Insert Into [SitePage](CreateDate,Html,[Mode],Name,Orders,Title,UpdateDate,Url)Values(@CreateDate,@Html,@Mode,@Name,@Orders,@Title,@UpdateDate,@Url)  ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@CreateDate",OleDbType.Date).Value=value.CreateDate;
			oleParams.Add("@Html",OleDbType.VarWChar).Value=value.Html;
			oleParams.Add("@Mode",OleDbType.TinyInt).Value=value.Mode;
			oleParams.Add("@Name",OleDbType.VarWChar).Value=value.Name;
			oleParams.Add("@Orders",OleDbType.Integer).Value=value.Orders;
			oleParams.Add("@Title",OleDbType.VarWChar).Value=value.Title;
			oleParams.Add("@UpdateDate",OleDbType.Date).Value=value.UpdateDate;
			oleParams.Add("@Url",OleDbType.VarWChar).Value=value.Url;

            return base.ExecuteNonQuery(sql, oleParams);
        }

		/// <summary>
		/// Both CreateDate and UpdateDate come from value here, unlike the Setting writes, which
		/// stamp DateTime.Now.
		/// </summary>
		public int SitePageUpdateById(SitePage value)
		{
			string sql = @"  Update  [SitePage] set   [CreateDate] = @CreateDate , [Html] = @Html , [Mode] = @Mode , [Name] = @Name , [Orders] = @Orders , [Title] = @Title , [UpdateDate] = @UpdateDate , [Url] = @Url where [Id] = @Id   ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@CreateDate",OleDbType.Date).Value=value.CreateDate;
			oleParams.Add("@Html",OleDbType.VarWChar).Value=value.Html;
			oleParams.Add("@Mode",OleDbType.TinyInt).Value=value.Mode;
			oleParams.Add("@Name",OleDbType.VarWChar).Value=value.Name;
			oleParams.Add("@Orders",OleDbType.Integer).Value=value.Orders;
			oleParams.Add("@Title",OleDbType.VarWChar).Value=value.Title;
			oleParams.Add("@UpdateDate",OleDbType.Date).Value=value.UpdateDate;
			oleParams.Add("@Url",OleDbType.VarWChar).Value=value.Url;
				oleParams.Add("@Id",OleDbType.Integer).Value=value.Id;			
			return base.ExecuteNonQuery(sql,oleParams);
		}


		public int SitePageDeleteById(Int32 id)
        {
			string sql = @" delete from [SitePage]  where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value=id;
				
			return base.ExecuteNonQuery(sql,oleParams);
		}		
		#endregion


		#region	[Base.Link]
		/// <summary>
		/// A negative channelId returns no rows, for example -1 fails ChannelId &gt; -1; for 0 and
		/// above that condition adds nothing to the equality test.
		/// </summary>
		public ComponentCollection<Link> LinkSelectByChannelId(System.Int32 channelId)
        {
			string sql = @" select  * from [Link] where ChannelId > -1 and ChannelId = @ChannelId order by ChannelId asc,Orders asc,Id asc ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@ChannelId",OleDbType.Integer).Value= channelId;
				
			return base.ExecuteBatchReader<Link>(sql,oleParams);
		}


		/// <summary>
		/// Rows with ChannelId of -1 or below are left out here; among these Link methods only
		/// LinkSelectById still returns them.
		/// </summary>
		public ComponentCollection<Link> LinkSelectAll()
        {
			string sql = @" select * from [Link] where ChannelId > -1 order by ChannelId asc,Orders asc,Id asc";
				
			return base.ExecuteBatchReader<Link>(sql);
		}


		public Link LinkSelectById(Int32 id)
        {
			string sql = @" select  * from [Link] where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value= id;
				
			return base.ExecuteReader<Link>(sql,oleParams);
		}


		public int LinkInsert(Link value)
        {
			string sql = @" Insert Into [Link](ChannelId,LogoUrl,Name,Orders,Title,Url)Values(@ChannelId,@LogoUrl,@Name,@Orders,@Title,@Url)  ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@ChannelId",OleDbType.Integer).Value=value.ChannelId;
			oleParams.Add("@LogoUrl",OleDbType.VarWChar).Value=value.LogoUrl;
			oleParams.Add("@Name",OleDbType.VarWChar).Value=value.Name;
			oleParams.Add("@Orders",OleDbType.Integer).Value=value.Orders;
			oleParams.Add("@Title",OleDbType.VarWChar).Value=value.Title;
			oleParams.Add("@Url",OleDbType.VarWChar).Value=value.Url;
			
			return base.ExecuteNonQuery(sql,oleParams);
		}


		/// <summary>
		/// ChannelId is written as well, so this can move a link between channels, or out of the
		/// listings above by setting a negative value.
		/// </summary>
		public int LinkUpdateById(Link value)
		{
			string sql = @"  Update  [Link] set  ChannelId = @ChannelId ,  LogoUrl = @LogoUrl , Name = @Name , Orders = @Orders , Title = @Title , Url = @Url where Id = @Id   ";
			OleParameterList oleParams=new OleParameterList();
			oleParams.Add("@ChannelId",OleDbType.Integer).Value=value.ChannelId;
			oleParams.Add("@LogoUrl",OleDbType.VarWChar).Value=value.LogoUrl;
			oleParams.Add("@Name",OleDbType.VarWChar).Value=value.Name;
			oleParams.Add("@Orders",OleDbType.Integer).Value=value.Orders;
			oleParams.Add("@Title",OleDbType.VarWChar).Value=value.Title;
			oleParams.Add("@Url",OleDbType.VarWChar).Value=value.Url;
				oleParams.Add("@Id",OleDbType.Integer).Value=value.Id;			
			return base.ExecuteNonQuery(sql,oleParams);
		}


		public int LinkDeleteById(Int32 id)
        {
			string sql = @" delete from [Link]  where Id = @Id  ";

			OleParameterList oleParams =new OleParameterList();
			oleParams.Add("@Id",OleDbType.Integer).Value=id;
				
			return base.ExecuteNonQuery(sql,oleParams);
		}		
		#endregion
	}
}
