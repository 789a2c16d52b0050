/*
 * Holds the site settings with built-in defaults. The field initializers and the constructor fill
 * every site, theme, mail, filter, upload and paging setting, and each public property reads or
 * writes one field. Blog and guest book settings live in two nested objects, BlogConfig and
 * GuestBookConfig, each created with its own defaults. Only Theme does more than store a value: it
 * falls back to the default theme from ConfigHelper.
 */
using System;
using TelriNia.Framework;
using TelriNia.Framework.Configuration;
using TelriNia.Framework.Provider;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// Runtime serialization covers instance fields; the static fields below are not part of the
    /// serialized state.
    /// </summary>
    [Serializable()]
    public class WebConfig
    {
        /// <summary>
        /// BuildVersion is readonly, so it keeps its initializer value for the life of the
        /// instance.
        /// </summary>
        public readonly string BuildVersion = "20080605";
        public string ProductName = "CSBlog";
        public string Version = "2.11Preview1";
        public string ProductLink = "http://csblog.studio.example";
        public string Power = "studio.example";
        public string AuthorizedCorp = "studio.example";
        /// <summary>
        /// These fields are static, so all instances share them instead of each settings object
        /// holding its own.
        /// </summary>
        public static readonly string Programer = "Jane Doe";
        public static readonly string AuthorInfo = "Jane Doe\tMSN:jane.doe@studio.example   Blog:http://blog.studio.example   QQ:000000000";
        /// <summary>
        /// Read from ConfigHelper when an instance is created. Theme falls back to this value
        /// whenever it would otherwise be null or empty.
        /// </summary>
        private readonly string defaultTheme = ConfigHelper.Core.DefaultTheme;

        private string _name;
        private string _title;
        private string _url;
        private string _copyright;
        private string _keywords;
        private string _description;
        private string _logoUrl;
        /// <summary>
        /// The build time is kept as free text, not as a DateTime, so any wording can be stored.
        /// </summary>
        private string _buildTime;

        private bool _themeCacheable;
        private bool _isAllowReg;
        private bool _isClose;
        /// <summary>
        /// This text is paired with the _isClose flag.
        /// </summary>
        private string _closeReason;

        private string _theme;
        private string _styleFile;
        private string _scriptFile;

        private string _icp;
        private string _icpUrl;
        private string _ipEngine;

        /// <summary>
        /// Nothing here checks the page sizes or _commonRank, so zero or negative values are stored
        /// as given.
        /// </summary>
        private int _pageSize;
        private int _listPageSize;
        private int _commentPageSize;
        private int _commonRank;

        private string _master;
        /// <summary>
        /// This field is exposed through the MasterEmail property.
        /// </summary>
        private string _masterEamil;
        private string _emailHost;
        private string _emailUserName;
        private string _emailUserPass;

        /// <summary>
        /// The filter fields start as empty strings rather than null. The constructor then gives
        /// _regFilter a pipe-separated word list, while _ipFilter and _commentFilter stay empty.
        /// </summary>
        private string _regFilter = string.Empty;
        private string _ipFilter = string.Empty;
        private string _commentFilter = string.Empty;
        /// <summary>
        /// Comment validation starts off; login and registration validation start on.
        /// </summary>
        private bool _isCommentValidate = false;
        private bool _isLoginValidate = true;
        private bool _isRegValidate = true;

        /// <summary>
        /// The upload settings get their defaults here rather than in the constructor. The paths
        /// are relative, and _uploadExtName is a pipe-separated list of file extensions.
        /// </summary>
        private string _uploadPath = "Upload";
        private string _userAvatar = "Upload/Avatar";
        private string _userVerify = "Upload/Verify";
        private string _uploadExtName = "zip|rar|jpg|jpeg|gif|bmp|png|doc";
        /// <summary>
        /// Two numbers joined by '*'.
        /// </summary>
        private string _thumbSize = "400*500";
        private int _uploadFileSize = 2000;

        private string _otherInfo = string.Empty;

        /// <summary>
        /// Created eagerly, so BlogConfig is not null on a new instance; the setter still accepts
        /// null.
        /// </summary>
        private BlogConfig _blogConfig = new BlogConfig();
        public BlogConfig BlogConfig
        {
            get { return _blogConfig; }
            set { _blogConfig = value; }
        }

        /// <summary>
        /// Created eagerly in the same way as _blogConfig.
        /// </summary>
        private GuestBookConfig _gbookConfig = new GuestBookConfig();
        public GuestBookConfig GuestBookConfig
        {
            get { return _gbookConfig; }
            set { _gbookConfig = value; }
        }

        /// <summary>
        /// Sets the remaining site defaults after the field initializers have run. A new instance
        /// starts with _isClose set to true, so it describes a closed site with _closeReason as its
        /// message until IsClose is changed.
        /// </summary>
        public WebConfig()
        {
            _name = "CSBlog官方网站_示例在线";
            _title = "It's a beautiful day. Don't let it get away !";
            _copyright = "<a href=\"http://www.studio.example\" title=\"示例工作室\"  target=\"_blank\">SampleStudio</a>";
            _buildTime = " 2007年09月12日";
            _master = "示例站长";
            _masterEamil = "jane.doe@studio.example";
            _emailHost = "smtp.studio.example";
            _emailUserName = "csblog@studio.example";
            _emailUserPass = "YOUR_EMAIL_PASSWORD";
            _url = "http://blog.studio.example";
            _icpUrl = "http://www.miibeian.gov.cn/";
            _icp = "备案申请中...";
            _theme = "Default";
            _styleFile = "default.css";
            _scriptFile = "common.js";
            _keywords = "TelriNia,CSBlog,博客,样例,样例科技,ASP.Net,C#,xml,xslt,xhtml";
            _description = "CSBlog是示例工作室使用Asp.Net2.0(C#)开发的一套免费的Blog系统，采用原始数据的Xml+Xslt模板输出标准的Xhtml页面，原创的经典架构、合理的设计、轻巧方便的更改主题，是同类产品中的佼佼者。希望我们辛苦的努力可以为您的生活和工作带来很多方便。";
            _logoUrl = "Logo.gif";
            _isClose = true;
            _closeReason = "站点调整升级中，暂时关闭，请稍候访问。";
            // Words separated by '|'.
            _regFilter = "admin|manager|vip|fuck|shit|sample|studio|user|example";
            _ipEngine = "http://www.sogou.com/features/ip.jsp?query=";
            _pageSize = 10;
            _listPageSize = 20;
            _commentPageSize = 10;
            _commonRank = 20;
        }

        #region Site Configs Properities

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Copyright
        {
            get { return _copyright; }
            set { _copyright = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public string Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string LogoUrl
        {
            get { return _logoUrl; }
            set { _logoUrl = value; }
        }

        public string BuildTime
        {
            get { return _buildTime; }
            set { _buildTime = value; }
        }

        public bool ThemeCacheable
        {
            get { return _themeCacheable; }
            set { _themeCacheable = value; }
        }

        public bool IsAllowReg
        {
            get { return _isAllowReg; }
            set { _isAllowReg = value; }
        }

        public bool IsClose
        {
            get { return _isClose; }
            set { _isClose = value; }
        }

        public string CloseReason
        {
            get { return _closeReason; }
            set { _closeReason = value; }
        }

        public string Theme
        {
            get
            {
                // The getter stores the fallback, so after the first read _theme keeps that
                // default even if the configured default changes later. Example: with _theme empty
                // and defaultTheme "X", the getter returns "X" and _theme becomes "X".
                _theme = string.IsNullOrEmpty(_theme) ? defaultTheme : _theme;
                return _theme;
            }
            set
            {
                // A null or empty assignment is stored as defaultTheme, so Theme returns an empty
                // value only if defaultTheme itself is empty.
                _theme = string.IsNullOrEmpty(value) ? defaultTheme : value;
            }
        }

        public string StyleFile
        {
            get { return _styleFile; }
            set { _styleFile = value; }
        }

        public string ScriptFile
        {
            get { return _scriptFile; }
            set { _scriptFile = value; }
        }

        public string ICP
        {
            get { return _icp; }
            set { _icp = value; }
        }

        public string ICPUrl
        {
            get { return _icpUrl; }
            set { _icpUrl = value; }
        }

        public string IpEngine
        {
            get { return _ipEngine; }
            set { _ipEngine = value; }
        }

        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        public int ListPageSize
        {
            get { return _listPageSize; }
            set { _listPageSize = value; }
        }

        public int CommentPageSize
        {
            get { return _commentPageSize; }
            set { _commentPageSize = value; }
        }

        public string Master
        {
            get { return _master; }
            set { _master = value; }
        }

        public string MasterEmail
        {
            get { return _masterEamil; }
            set { _masterEamil = value; }
        }

        public string EmailHost
        {
            get { return _emailHost; }
            set { _emailHost = value; }
        }

        public string EmailUserName
        {
            get { return _emailUserName; }
            set { _emailUserName = value; }
        }

        public string EmailUserPass
        {
            get { return _emailUserPass; }
            set { _emailUserPass = value; }
        }

        public string RegFilter
        {
            get { return _regFilter; }
            set { _regFilter = value; }
        }

        public string IpFilter
        {
            get { return _ipFilter; }
            set { _ipFilter = value; }
        }

        public string CommentFilter
        {
            get { return _commentFilter; }
            set { _commentFilter = value; }
        }

        public bool IsCommentValidate
        {
            get { return _isCommentValidate; }
            set { _isCommentValidate = value; }
        }

        public bool IsLoginValidate
        {
            get { return _isLoginValidate; }
            set { _isLoginValidate = value; }
        }

        public bool IsRegValidate
        {
            get { return _isRegValidate; }
            set { _isRegValidate = value; }
        }

        public int CommonRank
        {
            get { return _commonRank; }
            set { _commonRank = value; }
        }

        public string UserAvatar
        {
            get { return _userAvatar; }
            set { _userAvatar = value; }
        }

        public string UserVerify
        {
            get { return _userVerify; }
            set { _userVerify = value; }
        }

        public string UploadPath
        {
            get { return _uploadPath; }
            set { _uploadPath = value; }
        }

        public string UploadExtName
        {
            get { return _uploadExtName; }
            set { _uploadExtName = value; }
        }

        public string ThumbSize
        {
            get { return _thumbSize; }
            set { _thumbSize = value; }
        }

        public int UploadFileSize
        {
            get { return _uploadFileSize; }
            set { _uploadFileSize = value; }
        }

        public string OtherInfo
        {
            get { return _otherInfo; }
            set { _otherInfo = value; }
        }
        #endregion
    }

    /// <summary>
    /// Blog channel settings. _announce is the only field without an initializer, so Announce is
    /// null until it is set.
    /// </summary>
    public class BlogConfig
    {
        /// <summary>
        /// Defaults to false, so unlike the site-level flag, the blog starts open.
        /// </summary>
        private bool _isClose;
        private string _announce;

        /// <summary>
        /// ChannelMode is a public field, not a property, and starts at Blog.
        /// </summary>
        public ChannelModelType ChannelMode = ChannelModelType.Blog;
        private string _closeReason = string.Empty;
        private string _sayToMySelf = string.Empty;
        /// <summary>
        /// The defaults are 10 for SummaryPageSize, 50 for ListPageSize and 10 for RelationalTopN.
        /// </summary>
        private int _summaryPageSize = 10;
        private int _listPageSize = 50;
        private int _relationalTopN = 10;

        #region Properity
        public bool IsClose
        {
            get { return _isClose; }
            set { _isClose = value; }
        }

        public string CloseReason
        {
            get { return _closeReason; }
            set { _closeReason = value; }
        }

        public string Announce
        {
            get { return _announce; }
            set { _announce = value; }
        }

        public int SummaryPageSize
        {
            get { return _summaryPageSize; }
            set { _summaryPageSize = value; }
        }

        public int ListPageSize
        {
            get { return _listPageSize; }
            set { _listPageSize = value; }
        }

        public int RelationalTopN
        {
            get { return _relationalTopN; }
            set { _relationalTopN = value; }
        }

        public string SayToMySelf
        {
            get { return _sayToMySelf; }
            set { _sayToMySelf = value; }
        }
        #endregion
    }

    /// <summary>
    /// Guest book settings in the same shape as BlogConfig. ChannelMode starts at GuestBook, the
    /// channel starts open with an empty reason, and CommonPageSize starts at 20.
    /// </summary>
    public class GuestBookConfig
    {
        public ChannelModelType ChannelMode = ChannelModelType.GuestBook;
        private bool _isClose;
        private string _closeReason = string.Empty;
        private int _commonPageSize = 20;

        #region Properity
        public bool IsClose
        {
            get { return _isClose; }
            set { _isClose = value; }
        }

        public string CloseReason
        {
            get { return _closeReason; }
            set { _closeReason = value; }
        }

        public int CommonPageSize
        {
            get { return _commonPageSize; }
            set { _commonPageSize = value; }
        }
        #endregion
    }
}
