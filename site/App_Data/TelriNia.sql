-- TelriNia database: schema and seed for SQLite (sqlite3 TelriNia.db < TelriNia.sql).
-- Declared types give the CLR types the Parse methods cast to: INT -> Int32, TINYINT -> Byte,
-- BIT -> Boolean, DATETIME -> DateTime, TEXT -> String, DECIMAL -> Decimal.
-- Dates are text 'yyyy-MM-dd HH:mm:ss'. Permission lists are ",n,n,".

CREATE TABLE AdminAccount (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    CreateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    CreateUser TEXT NOT NULL DEFAULT '',
    TodayLoginErrors INT NOT NULL DEFAULT 0,
    GroupId INT NOT NULL DEFAULT 0,
    LastIp TEXT NOT NULL DEFAULT '',
    LastLoginDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    UserName TEXT NOT NULL DEFAULT '',
    UserPass TEXT NOT NULL DEFAULT ''
);

CREATE TABLE Blog (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    CategoryId INT NOT NULL DEFAULT 0,
    Comments INT NOT NULL DEFAULT 0,
    Content TEXT NOT NULL DEFAULT '',
    CreateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    [From] TINYINT NOT NULL DEFAULT 0,
    FromUrl TEXT NOT NULL DEFAULT '',
    Hits INT NOT NULL DEFAULT 0,
    IsComment BIT NOT NULL DEFAULT 0,
    LastLook DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    [Mode] TINYINT NOT NULL DEFAULT 0,
    Modify TEXT NOT NULL DEFAULT '',
    Mood TEXT NOT NULL DEFAULT '',
    Summary TEXT NOT NULL DEFAULT '',
    Tags TEXT NOT NULL DEFAULT '',
    Title TEXT NOT NULL DEFAULT '',
    TopLevel INT NOT NULL DEFAULT 0,
    UserId INT NOT NULL DEFAULT 0,
    Nickname TEXT NOT NULL DEFAULT '',
    Weather TEXT NOT NULL DEFAULT ''
);

CREATE TABLE Category (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ChannelId INT NOT NULL DEFAULT 0,
    ChildCount INT NOT NULL DEFAULT 0,
    ChildTree TEXT NOT NULL DEFAULT '',
    [Count] INT NOT NULL DEFAULT 0,
    CreateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    Depth INT NOT NULL DEFAULT 0,
    LftId INT NOT NULL DEFAULT 0,
    Model INT NOT NULL DEFAULT 0,
    Name TEXT NOT NULL DEFAULT '',
    Orders INT NOT NULL DEFAULT 0,
    ParentId INT NOT NULL DEFAULT 0,
    ParentTree TEXT NOT NULL DEFAULT '',
    RgtId INT NOT NULL DEFAULT 0,
    RootId INT NOT NULL DEFAULT 0,
    State TINYINT NOT NULL DEFAULT 0,
    Title TEXT NOT NULL DEFAULT '',
    Total INT NOT NULL DEFAULT 0
);

CREATE TABLE Channel (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    CreateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    Icon TEXT NOT NULL DEFAULT '',
    Model INT NOT NULL DEFAULT 0,
    Name TEXT NOT NULL DEFAULT '',
    Orders INT NOT NULL DEFAULT 0,
    Path TEXT NOT NULL DEFAULT '',
    Status TINYINT NOT NULL DEFAULT 0,
    Style TINYINT NOT NULL DEFAULT 0,
    Title TEXT NOT NULL DEFAULT '',
    Url TEXT NOT NULL DEFAULT ''
);

CREATE TABLE Comment (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    BlogId INT NOT NULL DEFAULT 0,
    Content TEXT NOT NULL DEFAULT '',
    CreateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    IP TEXT NOT NULL DEFAULT '',
    [Mode] TINYINT NOT NULL DEFAULT 0,
    NickName TEXT NOT NULL DEFAULT '',
    UserId INT NOT NULL DEFAULT 0
);

CREATE TABLE GuestBook (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Content TEXT NOT NULL DEFAULT '',
    CreateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    Email TEXT NOT NULL DEFAULT '',
    Ip TEXT NOT NULL DEFAULT '',
    NickName TEXT NOT NULL DEFAULT '',
    Status INT NOT NULL DEFAULT 0,
    ThreadId INT NOT NULL DEFAULT 0,
    Title TEXT NOT NULL DEFAULT '',
    UserId INT NOT NULL DEFAULT 0
);

CREATE TABLE IpAddress (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    City TEXT NOT NULL DEFAULT '',
    Country TEXT NOT NULL DEFAULT '',
    Ip1 DECIMAL NOT NULL DEFAULT 0,
    Ip2 DECIMAL NOT NULL DEFAULT 0
);

CREATE TABLE Link (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ChannelId INT NOT NULL DEFAULT 0,
    LogoUrl TEXT NOT NULL DEFAULT '',
    Name TEXT NOT NULL DEFAULT '',
    Orders INT NOT NULL DEFAULT 0,
    Title TEXT NOT NULL DEFAULT '',
    Url TEXT NOT NULL DEFAULT ''
);

CREATE TABLE Setting (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    BuildVersion INT NOT NULL DEFAULT 0,
    DefaultWebConfig TEXT NOT NULL DEFAULT '',
    UpdateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    WebConfig TEXT NOT NULL DEFAULT ''
);

CREATE TABLE SitePage (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    CreateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    Html TEXT NOT NULL DEFAULT '',
    [Mode] TINYINT NOT NULL DEFAULT 0,
    Name TEXT NOT NULL DEFAULT '',
    Orders INT NOT NULL DEFAULT 0,
    Title TEXT NOT NULL DEFAULT '',
    UpdateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    Url TEXT NOT NULL DEFAULT ''
);

CREATE TABLE Statistic (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Blogs INT NOT NULL DEFAULT 0,
    BookMarks INT NOT NULL DEFAULT 0,
    BuildVersion INT NOT NULL DEFAULT 0,
    Comments INT NOT NULL DEFAULT 0,
    Contacts INT NOT NULL DEFAULT 0,
    GuestBooks INT NOT NULL DEFAULT 0,
    Onlines INT NOT NULL DEFAULT 0,
    TrackBacks INT NOT NULL DEFAULT 0,
    Users INT NOT NULL DEFAULT 0,
    Visits INT NOT NULL DEFAULT 0,
    LastUpdate DATETIME NOT NULL DEFAULT (datetime('now','localtime'))
);

CREATE TABLE Tag (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Blogs INT NOT NULL DEFAULT 0,
    CreateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    Name TEXT NOT NULL DEFAULT ''
);

CREATE TABLE UserAccount (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Email TEXT NOT NULL DEFAULT '',
    GroupId INT NOT NULL DEFAULT 0,
    LastLoginIp TEXT NOT NULL DEFAULT '',
    LastLoginTime DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    Logins INT NOT NULL DEFAULT 0,
    Nickname TEXT NOT NULL DEFAULT '',
    RegIp TEXT NOT NULL DEFAULT '',
    RegTime DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    Sex TINYINT NOT NULL DEFAULT 0,
    Status TINYINT NOT NULL DEFAULT 0,
    TempTicket TEXT NOT NULL DEFAULT '',
    TodayLoginErrors INT NOT NULL DEFAULT 0,
    UserName TEXT NOT NULL DEFAULT '',
    UserPass TEXT NOT NULL DEFAULT ''
);

CREATE TABLE UserGroup (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Dedication INT NOT NULL DEFAULT 0,
    Description TEXT NOT NULL DEFAULT '',
    Name TEXT NOT NULL DEFAULT '',
    Orders INT NOT NULL DEFAULT 0,
    ParentId INT NOT NULL DEFAULT 0,
    RoleId INT NOT NULL DEFAULT 0,
    Title TEXT NOT NULL DEFAULT '',
    TitleImage TEXT NOT NULL DEFAULT ''
);

CREATE TABLE UserLog (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    CreateDate DATETIME NOT NULL DEFAULT (datetime('now','localtime')),
    EventId INT NOT NULL DEFAULT 0,
    EventStyle INT NOT NULL DEFAULT 0,
    IP TEXT NOT NULL DEFAULT '',
    Memo TEXT NOT NULL DEFAULT '',
    State TINYINT NOT NULL DEFAULT 0,
    UserName TEXT NOT NULL DEFAULT '',
    UserPass TEXT NOT NULL DEFAULT ''
);

CREATE TABLE UserRole (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Memo TEXT NOT NULL DEFAULT '',
    Name TEXT NOT NULL DEFAULT '',
    Permission TEXT NOT NULL DEFAULT ''
);

-- Seed. Site settings for BuildVersion 20080605: the fragment SettingBiz.SaveConfig stores for a
-- default WebConfig, with IsClose false and IsAllowReg true.
INSERT INTO Setting (Id, BuildVersion, WebConfig) VALUES (1, 20080605, '  <ProductName>CSBlog</ProductName>
  <Version>2.11Preview1</Version>
  <ProductLink>http://csblog.studio.example</ProductLink>
  <Power>studio.example</Power>
  <AuthorizedCorp>studio.example</AuthorizedCorp>
  <BlogConfig>
    <ChannelMode>Blog</ChannelMode>
    <IsClose>false</IsClose>
    <CloseReason />
    <SummaryPageSize>10</SummaryPageSize>
    <ListPageSize>50</ListPageSize>
    <RelationalTopN>10</RelationalTopN>
    <SayToMySelf />
  </BlogConfig>
  <GuestBookConfig>
    <ChannelMode>GuestBook</ChannelMode>
    <IsClose>false</IsClose>
    <CloseReason />
    <CommonPageSize>20</CommonPageSize>
  </GuestBookConfig>
  <Name>CSBlog官方网站_示例在线</Name>
  <Title>It''s a beautiful day. Don''t let it get away !</Title>
  <Copyright>&lt;a href="http://www.studio.example" title="示例工作室"  target="_blank"&gt;SampleStudio&lt;/a&gt;</Copyright>
  <Url>http://blog.studio.example</Url>
  <Keywords>TelriNia,CSBlog,博客,样例,样例科技,ASP.Net,C#,xml,xslt,xhtml</Keywords>
  <Description>CSBlog是示例工作室使用Asp.Net2.0(C#)开发的一套免费的Blog系统，采用原始数据的Xml+Xslt模板输出标准的Xhtml页面，原创的经典架构、合理的设计、轻巧方便的更改主题，是同类产品中的佼佼者。希望我们辛苦的努力可以为您的生活和工作带来很多方便。</Description>
  <LogoUrl>Logo.gif</LogoUrl>
  <BuildTime> 2007年09月12日</BuildTime>
  <ThemeCacheable>false</ThemeCacheable>
  <IsAllowReg>true</IsAllowReg>
  <IsClose>false</IsClose>
  <CloseReason>站点调整升级中，暂时关闭，请稍候访问。</CloseReason>
  <Theme>Default</Theme>
  <StyleFile>default.css</StyleFile>
  <ScriptFile>common.js</ScriptFile>
  <ICP>备案申请中...</ICP>
  <ICPUrl>http://www.miibeian.gov.cn/</ICPUrl>
  <IpEngine>http://www.sogou.com/features/ip.jsp?query=</IpEngine>
  <PageSize>10</PageSize>
  <ListPageSize>20</ListPageSize>
  <CommentPageSize>10</CommentPageSize>
  <Master>示例站长</Master>
  <MasterEmail>jane.doe@studio.example</MasterEmail>
  <EmailHost>smtp.studio.example</EmailHost>
  <EmailUserName>csblog@studio.example</EmailUserName>
  <EmailUserPass>YOUR_EMAIL_PASSWORD</EmailUserPass>
  <RegFilter>admin|manager|vip|fuck|shit|sample|studio|user|example</RegFilter>
  <IpFilter />
  <CommentFilter />
  <IsCommentValidate>false</IsCommentValidate>
  <IsLoginValidate>true</IsLoginValidate>
  <IsRegValidate>true</IsRegValidate>
  <CommonRank>20</CommonRank>
  <UserAvatar>Upload/Avatar</UserAvatar>
  <UserVerify>Upload/Verify</UserVerify>
  <UploadPath>Upload</UploadPath>
  <UploadExtName>zip|rar|jpg|jpeg|gif|bmp|png|doc</UploadExtName>
  <ThumbSize>400*500</ThumbSize>
  <UploadFileSize>2000</UploadFileSize>
  <OtherInfo />');
UPDATE Setting SET DefaultWebConfig = WebConfig WHERE Id = 1;

INSERT INTO Statistic (Id, BuildVersion, Blogs, Users) VALUES (1, 20080605, 1, 1);

-- Model: System 10, Blog 30, GuestBook 10001. Status: Default 1, System 2. Style: None 0 (no
-- categories), LayerThree 3 (categories up to three levels).
INSERT INTO Channel (Id, Name, Title, Model, Path, Url, Status, Style, Orders) VALUES
    (1, 'System', 'System', 10, '/', '/', 2, 0, 1),
    (2, 'Blog', 'Blog', 30, '/Blog/', '/Blog/', 1, 3, 2),
    (3, 'GuestBook', 'GuestBook', 10001, '/Plus/', '/Plus/GuestBook.aspx', 1, 0, 3);

-- A root category: RootId = its own Id, Depth 1, trees hold its own Id. State Normal 1.
INSERT INTO Category (Id, ChannelId, Model, Name, Title, ParentId, RootId, Depth, ParentTree, ChildTree, ChildCount, State, Orders, [Count], Total) VALUES
    (1, 2, 30, 'General', 'General', 0, 1, 1, '1', '1', 0, 1, 0, 1, 1);

-- UserTaskType rights: guests read public posts, read and post comments; members also read
-- member posts, upload, write and delete their own posts and comments. Administrators hold every
-- ManageTaskType and UserTaskType value.
INSERT INTO UserRole (Id, Name, Memo, Permission) VALUES
    (1, 'Guest', 'Visitors who are not signed in', ',8195,8196,10241,'),
    (2, 'Member', 'Registered members', ',8193,8195,8196,8198,8200,10241,10242,10252,10254,'),
    (3, 'Administrator', 'Every right', ',1025,1026,1027,1030,1031,1032,1033,1034,1041,1042,1043,1044,1045,1046,1047,1048,1050,1051,1052,1054,1055,1056,1057,1058,1059,1060,1061,1062,1070,1071,1072,1080,1081,1082,1090,1091,1092,1096,1097,1098,8193,8195,8196,8197,8198,8199,8200,10240,10241,10242,10243,10251,10252,10253,10254,');

-- Dedication -1 marks a system group that cannot be deleted.
INSERT INTO UserGroup (Id, Name, Title, Description, Dedication, ParentId, RoleId, Orders) VALUES
    (1, 'Guests', 'Guests', 'Visitors who are not signed in', -1, 0, 1, 1),
    (2, 'Members', 'Members', 'Registered members', -1, 0, 2, 2),
    (3, 'Administrators', 'Administrators', 'Site administrators', -1, 0, 3, 3);

-- Password admin888, stored as Cryptography.CSMD5 (upper-case hex MD5 of the UTF-8 text).
INSERT INTO AdminAccount (Id, UserName, UserPass, GroupId, CreateUser, LastIp) VALUES
    (1, 'admin', '7FEF6171469E80D32C0559F88B377245', 3, 'admin', '127.0.0.1');

-- The member that writes the welcome post (Sex Secrecy 2, Status Default 0).
INSERT INTO UserAccount (Id, UserName, UserPass, Nickname, Email, GroupId, LastLoginIp, RegIp, Sex, Status) VALUES
    (1, 'admin', '7FEF6171469E80D32C0559F88B377245', 'admin', 'admin@example.com', 3, '127.0.0.1', '127.0.0.1', 2, 0);

-- From Author 1, Mode Public 1, TopLevel Default 0.
INSERT INTO Blog (Id, CategoryId, UserId, Nickname, Title, Summary, Content, Tags, [From], [Mode], TopLevel, IsComment) VALUES
    (1, 1, 1, 'admin', 'Welcome', 'The site is running.',
     'The site is running. Sign in at /Manage/ to change the settings, categories and users.',
     'Welcome', 1, 1, 0, 1);

INSERT INTO Tag (Id, Name, Blogs) VALUES (1, 'Welcome', 1);
