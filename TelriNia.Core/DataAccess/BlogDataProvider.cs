/*
 * Runs the SQL for blogs, their comments and their tags over one OLE DB connection, which static
 * fields share across the process. A static constructor builds the single instance and initializes
 * it before Instance() can hand it out. Each query method then fills an OleParameterList, runs its
 * text through the inherited Execute helpers, and returns a row count, a scalar or components
 * built from rows. Insert, update and delete return the affected row count rather than a key. Some
 * methods chain: BlogUpdateCommentsById calls CommentCountByBlogId before it writes.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;
using TelriNia.Core.Component;
using TelriNia.Framework.Component;
using TelriNia.Framework.Provider;

namespace TelriNia.Core.DataAccess
{
    internal class BlogDataProvider : DefaultOleDataProvider
    {
        /// <summary>
        /// This name is passed to DataProviderHelper to look up the connection string.
        /// </summary>
        private const string DataProviderName = "CSBlog";
        private static BlogDataProvider dataProvider;
        /// <summary>
        /// The connection is static, so every Initialize call reuses the connection that was opened
        /// first instead of opening another.
        /// </summary>
        private static OleDbConnection _oleDbConnection;

        static BlogDataProvider()
        {
            // The instance must be assigned before Initialize runs, because Initialize sets the
            // connection on the static dataProvider field rather than on this. Swapping these two
            // lines would throw NullReferenceException.
            dataProvider = new BlogDataProvider();
            dataProvider.Initialize(DataProviderName);
        }

        /// <summary>
        /// Returns the instance that the static constructor already initialized. No lock is needed,
        /// because the runtime runs a static constructor once before first use.
        /// </summary>
        internal static BlogDataProvider Instance()
        {
            return dataProvider;
        }

        public void Initialize(string oleDbName)
        {
            // The connection string and the connection are each set only while they are still
            // null. Repeated Initialize calls therefore neither look the name up again nor open a
            // second connection, and a later call's oleDbName is ignored once a string is set.
            if (_connectionString == null)
            {
                _connectionString = DataProviderHelper.GetCoreDbConnnectionString(oleDbName);
            }
            if (_oleDbConnection == null)
            {
                _oleDbConnection = Open();
            }
            // This is assigned on every call, so the instance always points at the shared static
            // connection.
            dataProvider.OleDbConnection = _oleDbConnection;
        }

        public void Close()
        {
            base.Close();
        }


        #region 关系查询

        /// <summary>
        /// 查询相关文章
        /// </summary>
        /// <param name="blog"></param>
        /// <param name="topN"></param>
        /// <returns></returns>
        public ComponentCollection<Blog> BlogRelationalSelect(Blog blog, int topN)
        {
            // Returns null, not an empty collection, when the blog has no tags or topN is 0, so
            // callers must check for null.
            if (string.IsNullOrEmpty(blog.Tags) || topN == 0)
                return null;

            // Tags is treated as a comma-separated list. Split keeps empty entries and the spaces
            // around commas, so count includes them.
            string[] tags = blog.Tags.Split(',');
            int count = tags.Length;
            StringBuilder tagFilter = new StringBuilder();
            OleParameterList param = new OleParameterList();

            for (int i = 0; i < count; i++)
            {
                // Builds one LIKE clause per tag, each with its own numbered parameter. For Tags
                // "a,b" the filter is Tags like '%'+@Tag0+'%' or Tags like '%'+@Tag1+'%', with
                // @Tag0 = a and @Tag1 = b. An empty entry, as in "a,,b", adds a clause that
                // matches any non-null Tags.
                tagFilter.Append(string.Format(" Tags like '%' + @Tag{0} + '%' ", i));
                if (i + 1 < count)
                {
                    tagFilter.Append(" or ");
                }
                param.Add("@Tag" + i, OleDbType.VarWChar).Value = tags[i];
            }

            // The tag parameters come before @Id and @Mode, in the order their placeholders appear
            // in the SQL, which OLE DB binds by position.
            param.Add("@Id", OleDbType.Integer).Value = blog.Id;
            param.Add("@Mode", OleDbType.Integer).Value = BlogModeType.Public;

            const string SQL_SELECT = @" select top {0} * from [Blog] where  ( {1} ) and Id <> @Id and Mode=@Mode  order by Id desc ";
            // topN is formatted into the text, so topN 5 gives select top 5. The query excludes
            // the blog itself (Id <> @Id) and any entry that is not public, newest Id first.
            string cmdText = string.Format(SQL_SELECT, topN, tagFilter);
            ComponentCollection<Blog> list = ExecuteBatchReader<Blog>(cmdText, param);
            foreach (Blog t in list)
            {
                // Summary and Content are blanked on each related result, so the returned items
                // carry only the remaining fields.
                t.Summary = string.Empty;
                t.Content = string.Empty;
            }
            return list;
        }
        #endregion

        #region 组合查询
        /// <summary>
        /// 查询所有 Tags 
        /// </summary>
        /// <returns></returns>
        public List<string> BlogSelectAllTags()
        {
            List<string> list = new List<string>();

            const string SQL_SELECT = @" select Tags from [Blog] ";
            // Locks the shared connection so that no other locked reader uses it while this one is
            // open. The reader is disposed inside the lock.
            lock (OleDbConnection)
            using (OleDbDataReader dr = ExecuteReader(SQL_SELECT, null))
            {
                while (dr.Read())
                {
                    // Each row's Tags gets a leading comma, so "a,b" becomes ",a,b". A DBNull Tags
                    // becomes just "," because DBNull converts to an empty string.
                    list.Add("," + dr["Tags"]);
                }
            }

            // The list has one entry per blog row, so a tag used by several blogs appears in
            // several entries. An empty table gives an empty list.
            return list;
        }
        #endregion

        #region 自动生成

        #region Blog
        /// <summary>
        /// 统计 Blog 表记录数
        /// </summary>
        /// <returns></returns>
        public int BlogSum()
        {
            const string SQL_SUM = @" select count(*) from [Blog]  ";
            // count(*) always yields one row, and its value is parsed back to int through its
            // string form.
            return int.Parse(ExecuteScalar(SQL_SUM, null).ToString());
        }

        /// <summary>
        /// 根据分类统计 Blog 表记录数
        /// </summary>
        /// <returns></returns>
        public int BlogCountByCategoryId(int categoryId)
        {
            const string SQL_SUMBYCATEGORYID = @" select count(*) from [Blog] where CategoryId = @CategoryId ";
            OleParameterList param = new OleParameterList();
            param.Add("@CategoryId", OleDbType.Integer).Value = categoryId;
            // Returns 0 when no blog has this CategoryId.
            return int.Parse(ExecuteScalar(SQL_SUMBYCATEGORYID, param).ToString());
        }

        /// <summary>
        /// 查询头N条热门记录
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public ComponentCollection<Blog> BlogSelectHotRankTopN(int n)
        {
            // Selects only public blogs, ordered by Hits descending. n is formatted into the text,
            // so n 10 returns the ten most viewed.
            const string SQL_SELECT = @" select top {0} * from [Blog] where [Mode] = @Mode order by Hits desc ";
            OleParameterList param = new OleParameterList();
            param.Add("@Mode", OleDbType.TinyInt).Value = BlogModeType.Public;
            return ExecuteBatchReader<Blog>(string.Format(SQL_SELECT, n), param);
        }

        /// <summary>
        /// 更新评论条数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int BlogUpdateCommentsById(int id)
        {
            // Recounts the comments in the Comment table and stores the result on the blog, as two
            // separate commands. An unknown id counts 0, updates no row and returns 0.
            int count = CommentCountByBlogId(id);
            const string SQL_UPDATE = @" update [Blog] set Comments = @Comments  where Id = @Id";
            OleParameterList param = new OleParameterList();
            param.Add("@Comments", OleDbType.Integer).Value = count;
            param.Add("@Id", OleDbType.Integer).Value = id;
            return ExecuteNonQuery(SQL_UPDATE, param);
        }

        /// <summary>
        /// 更新访问量
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int BlogUpdateHitsById(int id)
        {
            // The increment happens in SQL, so the new value is built from the stored Hits rather
            // than from a value read earlier. LastLook takes the database's now(). Returns 0 when
            // the id does not exist.
            const string SQL_UPDATE = @" update [Blog] set  Hits = Hits + 1,LastLook=now()  where Id = @Id ";
            OleParameterList param = new OleParameterList();
            param.Add("@Id", OleDbType.Integer).Value = id;
            return ExecuteNonQuery(SQL_UPDATE, param);
        }

        /// <summary>
        /// 按主键查询 Blog 表一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Blog BlogSelectById(int id)
        {
            const string SQL_SELECT = @" select  * from [Blog] where Id = @Id  ";
            OleParameterList param = new OleParameterList();
            param.Add("@Id", OleDbType.Integer).Value = id;
            return ExecuteReader<Blog>(SQL_SELECT, param);
        }

        /// <summary>
        /// 向 Blog 表插入 TelriNia.Core.Component.Blog 字段
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int BlogInsert(Blog value)
        {
            // Id is not in the column list, and the return value is the affected row count, not
            // the new Id.
            const string SQL_INSERT = @" Insert Into [Blog](CategoryId,Comments,Content,CreateDate,[From],FromUrl,Hits,IsComment,LastLook,[Mode],Modify,Mood,Summary,Tags,Title,TopLevel,UserId,Nickname,Weather)Values(@CategoryId,@Comments,@Content,@CreateDate,@From,@FromUrl,@Hits,@IsComment,@LastLook,@Mode,@Modify,@Mood,@Summary,@Tags,@Title,@TopLevel,@UserId,@Nickname,@Weather)  ";
            OleParameterList param = new OleParameterList();
            param.Add("@CategoryId", OleDbType.Integer).Value = value.CategoryId;
            param.Add("@Comments", OleDbType.Integer).Value = value.Comments;
            param.Add("@Content", OleDbType.VarWChar).Value = value.Content;
            // CreateDate always comes from the server clock here, so any CreateDate set on value
            // is ignored. LastLook, Hits and Comments are written as given.
            param.Add("@CreateDate", OleDbType.Date).Value = DateTime.Now;
            param.Add("@From", OleDbType.Integer).Value = value.From;
            param.Add("@FromUrl", OleDbType.VarWChar).Value = value.FromUrl;
            param.Add("@Hits", OleDbType.Integer).Value = value.Hits;
            param.Add("@IsComment", OleDbType.Boolean).Value = value.IsComment;
            param.Add("@LastLook", OleDbType.Date).Value = value.LastLook;
            param.Add("@Mode", OleDbType.TinyInt).Value = value.Mode;
            param.Add("@Modify", OleDbType.VarWChar).Value = value.Modify;
            param.Add("@Mood", OleDbType.VarWChar).Value = value.Mood;
            param.Add("@Summary", OleDbType.VarWChar).Value = value.Summary;
            param.Add("@Tags", OleDbType.VarWChar).Value = value.Tags;
            param.Add("@Title", OleDbType.VarWChar).Value = value.Title;
            param.Add("@TopLevel", OleDbType.Integer).Value = value.TopLevel;
            param.Add("@UserId", OleDbType.Integer).Value = value.UserId;
            param.Add("@Nickname", OleDbType.VarWChar).Value = value.Nickname;
            param.Add("@Weather", OleDbType.VarWChar).Value = value.Weather;
            return ExecuteNonQuery(SQL_INSERT, param);
        }

        /// <summary>
        /// 按主键修改 Blog 表 TelriNia.Core.Component.Blog 字段一条记录
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int BlogUpdateById(Blog value)
        {
            // Writes every column from value, including CreateDate, Hits and Comments, so value
            // must hold the full current record. A Blog with only Title set would reset Hits to 0
            // and CreateDate to DateTime.MinValue.
            const string SQL_UPDATE = @"  Update  [Blog] set   CategoryId = @CategoryId , Comments = @Comments , [Content] = @Content , CreateDate = @CreateDate , [From] = @From , FromUrl = @FromUrl , Hits = @Hits , IsComment = @IsComment , LastLook = @LastLook , [Mode] = @Mode , [Modify] = @Modify , [Mood] = @Mood , Summary = @Summary , [Tags] = @Tags , [Title] = @Title , TopLevel = @TopLevel , [UserId] = @UserId , Nickname=@Nickname, [Weather] = @Weather where [Id] = @Id   ";
            OleParameterList param = new OleParameterList();
            param.Add("@CategoryId", OleDbType.Integer).Value = value.CategoryId;
            param.Add("@Comments", OleDbType.Integer).Value = value.Comments;
            param.Add("@Content", OleDbType.VarWChar).Value = value.Content;
            param.Add("@CreateDate", OleDbType.Date).Value = value.CreateDate;
            param.Add("@From", OleDbType.Integer).Value = value.From;
            param.Add("@FromUrl", OleDbType.VarWChar).Value = value.FromUrl;
            param.Add("@Hits", OleDbType.Integer).Value = value.Hits;
            param.Add("@IsComment", OleDbType.Boolean).Value = value.IsComment;
            param.Add("@LastLook", OleDbType.Date).Value = value.LastLook;
            param.Add("@Mode", OleDbType.TinyInt).Value = value.Mode;
            param.Add("@Modify", OleDbType.VarWChar).Value = value.Modify;
            param.Add("@Mood", OleDbType.VarWChar).Value = value.Mood;
            param.Add("@Summary", OleDbType.VarWChar).Value = value.Summary;
            param.Add("@Tags", OleDbType.VarWChar).Value = value.Tags;
            param.Add("@Title", OleDbType.VarWChar).Value = value.Title;
            param.Add("@TopLevel", OleDbType.Integer).Value = value.TopLevel;
            param.Add("@UserId", OleDbType.Integer).Value = value.UserId;
            param.Add("@Nickname", OleDbType.VarWChar).Value = value.Nickname;
            param.Add("@Weather", OleDbType.VarWChar).Value = value.Weather;
            // @Id is added last because it appears last in the SQL.
            param.Add("@Id", OleDbType.Integer).Value = value.Id;
            return ExecuteNonQuery(SQL_UPDATE, param);
        }

        /// <summary>
        /// 按主键删除 Blog 表一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int BlogDeleteById(int id)
        {
            // Leaves rows in Comment untouched; CommentDeleteByBlogId deletes a blog's comments.
            const string SQL_DELETE = @" delete from [Blog]  where Id = @Id  ";
            OleParameterList param = new OleParameterList();
            param.Add("@Id", OleDbType.Integer).Value = id;
            return ExecuteNonQuery(SQL_DELETE, param);
        }

        #endregion

        #region Comment

        /// <summary>
        /// 统计 Comment 表记录数
        /// </summary>
        /// <returns></returns>
        public int CommentSum()
        {
            const string SQL_SUM = @" select count(*) from [Comment]  ";
            // Counts every comment, whatever its Mode or blog.
            return int.Parse(ExecuteScalar(SQL_SUM, null).ToString());
        }

        /// <summary>
        /// 根据文章ID统计 Comment 表记录数
        /// </summary>
        /// <returns></returns>
        public int CommentCountByBlogId(int blogId)
        {
            // BlogUpdateCommentsById uses this count; it is 0 for a blog with no comments.
            const string SQL_SUMBYBLOGID = @" select count(*) from [Comment]  where BlogId = @BlogId  ";
            OleParameterList param = new OleParameterList();
            param.Add("@BlogId", OleDbType.Integer).Value = blogId;
            return int.Parse(ExecuteScalar(SQL_SUMBYBLOGID, param).ToString());
        }

        /// <summary>
        /// 查询头N条基于最后的展示
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public ComponentCollection<Comment> CommentSelectLastRankTopN(int n)
        {
            // The inner join keeps only comments whose blog exists and is public, and only
            // comments in the default mode. Results are newest first by Id, with n written into
            // the text.
            const string SQL_SELECT = @" select top {0} C.Id,C.BlogId,C.Content,C.UserId,C.NickName,C.Mode,C.Ip,C.CreateDate from [Comment] as C inner join [Blog] as B on C.BlogId = B.Id where C.[Mode] = @CMode and B.Mode = @BMode order by C.Id desc ";
            OleParameterList param = new OleParameterList();
            param.Add("@CMode", OleDbType.TinyInt).Value = CommentModeType.Default;
            param.Add("@BMode", OleDbType.TinyInt).Value = BlogModeType.Public;
            return ExecuteBatchReader<Comment>(string.Format(SQL_SELECT, n), param);
        }

        /// <summary>
        /// 按文章ID删除 Comment 表记录
        /// </summary>
        /// <param name="blogId"></param>
        /// <returns></returns>
        public int CommentDeleteByBlogId(int blogId)
        {
            // Deletes every comment of one blog and returns how many were removed.
            const string SQL_DELETEBYID = @" delete  from [Comment] where BlogId = @BlogId ";
            OleParameterList param = new OleParameterList();
            param.Add("@BlogId", OleDbType.Integer).Value = blogId;
            return ExecuteNonQuery(SQL_DELETEBYID, param);
        }

        /// <summary>
        /// 按主键查询 Comment 表一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Comment CommentSelectById(int id)
        {
            // select * fills every Comment column, unlike CommentSelectLastRankTopN, which lists
            // them.
            const string SQL_SELECT = @" select  * from [Comment] where Id = @Id  ";
            OleParameterList param = new OleParameterList();
            param.Add("@Id", OleDbType.Integer).Value = id;
            return ExecuteReader<Comment>(SQL_SELECT, param);
        }

        /// <summary>
        /// 向 Comment 表插入 TelriNia.Core.Component.Comment 字段
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int CommentInsert(Comment value)
        {
            // CreateDate comes from the server clock, not from value.
            const string SQL_INSERT = @" Insert Into [Comment](BlogId,Content,CreateDate,IP,Mode,NickName,UserId)Values(@BlogId,@Content,@CreateDate,@IP,@Mode,@NickName,@UserId)  ";
            OleParameterList param = new OleParameterList();
            param.Add("@BlogId", OleDbType.Integer).Value = value.BlogId;
            param.Add("@Content", OleDbType.VarWChar).Value = value.Content;
            param.Add("@CreateDate", OleDbType.Date).Value = DateTime.Now;
            param.Add("@IP", OleDbType.VarWChar).Value = value.IP;
            param.Add("@Mode", OleDbType.TinyInt).Value = value.Mode;
            param.Add("@NickName", OleDbType.VarWChar).Value = value.NickName;
            param.Add("@UserId", OleDbType.Integer).Value = value.UserId;
            return ExecuteNonQuery(SQL_INSERT, param);
        }

        /// <summary>
        /// 按主键修改 Comment 表 TelriNia.Core.Component.Comment 字段一条记录
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int CommentUpdateById(Comment value)
        {
            // Overwrites every column from value, including CreateDate and BlogId, so value must
            // be a fully loaded comment.
            const string SQL_UPDATE = @"  Update  [Comment] set    BlogId = @BlogId , Content = @Content , CreateDate = @CreateDate , IP = @IP , Mode = @Mode , NickName = @NickName , UserId = @UserId where Id = @Id   ";
            OleParameterList param = new OleParameterList();
            param.Add("@BlogId", OleDbType.Integer).Value = value.BlogId;
            param.Add("@Content", OleDbType.VarWChar).Value = value.Content;
            param.Add("@CreateDate", OleDbType.Date).Value = value.CreateDate;
            param.Add("@IP", OleDbType.VarWChar).Value = value.IP;
            param.Add("@Mode", OleDbType.TinyInt).Value = value.Mode;
            param.Add("@NickName", OleDbType.VarWChar).Value = value.NickName;
            param.Add("@UserId", OleDbType.Integer).Value = value.UserId;
            param.Add("@Id", OleDbType.Integer).Value = value.Id;
            return ExecuteNonQuery(SQL_UPDATE, param);
        }

        /// <summary>
        /// 按主键删除 Comment 表一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int CommentDeleteById(int id)
        {
            const string SQL_DELETE = @" delete from [Comment]  where Id = @Id  ";
            OleParameterList param = new OleParameterList();
            param.Add("@Id", OleDbType.Integer).Value = id;
            return ExecuteNonQuery(SQL_DELETE, param);
        }

        #endregion

        #region Tag

        /// <summary>
        /// 查询 Tag 表前1000条记录
        /// </summary>
        /// <returns></returns>
        public ComponentCollection<Tag> TagSelectAll()
        {
            // Capped at 1000 rows, with the most used tags (highest Blogs) first.
            const string SQL_SELECT = @" select top 1000 * from [Tag] order by Blogs desc ";
            return ExecuteBatchReader<Tag>(SQL_SELECT);
        }

        /// <summary>
        /// 按名称查询 Tag 表一条记录
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Tag TagSelectByName(string name)
        {
            // With top 1 and order by Blogs desc, when several tags share a name, the one with the
            // highest Blogs count is returned.
            const string SQL_SELECT = @" select  top 1  * from [Tag] where Name = @Name  order by Blogs desc";
            OleParameterList param = new OleParameterList();
            param.Add("@Name", OleDbType.VarWChar).Value = name;
            return ExecuteReader<Tag>(SQL_SELECT, param);
        }

        /// <summary>
        /// 按主键查询 Tag 表一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Tag TagSelectById(int id)
        {
            const string SQL_SELECT = @" select  * from [Tag] where Id = @Id  ";
            OleParameterList param = new OleParameterList();
            param.Add("@Id", OleDbType.Integer).Value = id;
            return ExecuteReader<Tag>(SQL_SELECT, param);
        }

        /// <summary>
        /// 向 Tag 表插入 TelriNia.Core.Component.Tag 字段
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int TagInsert(Tag value)
        {
            // Blogs starts at whatever value holds, and CreateDate is set from the server clock.
            const string SQL_INSERT = @" Insert Into [Tag](Blogs,CreateDate,Name)Values(@Blogs,@CreateDate,@Name)  ";
            OleParameterList param = new OleParameterList();
            param.Add("@Blogs", OleDbType.Integer).Value = value.Blogs;
            param.Add("@CreateDate", OleDbType.Date).Value = DateTime.Now;
            param.Add("@Name", OleDbType.VarWChar).Value = value.Name;
            return ExecuteNonQuery(SQL_INSERT, param);
        }

        /// <summary>
        /// 按主键修改 Tag 表 TelriNia.Core.Component.Tag 字段一条记录
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int TagUpdateById(Tag value)
        {
            // Only Blogs and Name change; CreateDate keeps its stored value.
            const string SQL_UPDATE = @"  Update  [Tag] set   Blogs = @Blogs ,  Name = @Name where Id = @Id   ";
            OleParameterList param = new OleParameterList();
            param.Add("@Blogs", OleDbType.Integer).Value = value.Blogs;
            param.Add("@Name", OleDbType.VarWChar).Value = value.Name;
            param.Add("@Id", OleDbType.Integer).Value = value.Id;
            return ExecuteNonQuery(SQL_UPDATE, param);
        }

        /// <summary>
        /// 按主键删除 Tag 表一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int TagDeleteById(int id)
        {
            // Removes only the Tag row; blog Tags strings that mention the name are not changed.
            const string SQL_DELETE = @" delete from [Tag]  where Id = @Id  ";
            OleParameterList param = new OleParameterList();
            param.Add("@Id", OleDbType.Integer).Value = id;
            return ExecuteNonQuery(SQL_DELETE, param);
        }
        #endregion
        #endregion
    }
}
