/*
 * Keeps the site-wide WebConfig in a lazily filled static cache, built from the Setting row that
 * matches the build version read at startup. That row stores the current and default
 * configurations as XML fragments: loading wraps the fragment in a WebConfig root and deserializes
 * it, and saving serializes, strips the root tags and writes the fragment back. Change only copies
 * checked HTTP form values onto a WebConfig it is given. Persisting happens separately through
 * SaveConfig, then Clear makes the next Config read reparse the stored XML. SaveCache writes the
 * setting row and the site pages to a config file through an XSLT.
 */
using System;
using System.Web;
using System.Xml.Serialization;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Configuration;
using TelriNia.Framework.Data;
using TelriNia.Framework.Provider;
using TelriNia.Framework.Utility;

namespace TelriNia.Core.Business
{
		public static class SettingBiz
		{
                /// <summary>
                /// Read once when the type initializes, so every Select in this AppDomain looks up
                /// the row for this same build version.
                /// </summary>
                private static int buildVersion = ConfigHelper.Core.BuildVersion;

                /// <summary>
                /// Shared by all requests; null means not loaded yet or dropped by Clear.
                /// </summary>
                private static WebConfig webConfig = null;

				/// <summary>
				/// 获取网站的全局配置数据
				/// </summary>
				public static WebConfig Config
				{
					get
					{
						// A null cache means either never loaded or cleared after a save; either
						// way the stored XML is parsed again.
						// The field is read once, so a Clear() from another request cannot make this
						// return null.
						WebConfig config = webConfig;
						if ( config == null )
						{
							// Two requests racing here may each parse the XML; each returns its
							// own instance and the field keeps whichever is assigned last.
							webConfig = config = LoadConfig();
						}
						return config;
					}
				}

				/// <summary>
				/// 清除缓存数据
				/// </summary>
				public static void Clear()
				{
					// SaveConfig(WebConfig) does not call this itself, so after saving the current
					// config a caller must call Clear or Config keeps serving the old instance.
					webConfig = null;
				}

				/// <summary>
				/// 从HTTP表单参数变更配置数据
				/// </summary>
				/// <param name="config">待变更的配置信息</param>
				public static void Change( WebConfig config )
				{
					// Nothing here is saved; the caller receives its own config changed in place
					// and decides whether to pass it to SaveConfig.
					HttpParamHelper param = ServerContext.Current.Params;
					HttpParam<ChannelModelType> channel = param.QueryString["Channel"].ToEnum<ChannelModelType>(ChannelModelType.System);
					// Any Channel state other than OK is reported as OperateDenied before any
					// field is read.
					if ( channel.State != HttpParamStateType.OK )
					{
						EXM.Throw(ErrorType.OperateDenied, "系统模块名称丢失,不能进行配置更新", false);
					}


					#region 当为系统配置的时候才可以设置的配置项


					// Only the system channel may change these fields. Each value is applied only
					// when its State is OK, so a field that is missing from the form or has any
					// other State leaves the value already on config.
					if ( channel.Value == ChannelModelType.System )
					{

						HttpParam<string> name = param.Form["Name"].ToString(1,200);
						HttpParam<string> url = param.Form["Url"].ToString(1,200);
						HttpParam<string> logoUrl = param.Form["LogoUrl"].ToString(1,200);
						HttpParam<string> title = param.Form["Title"].ToString(1,1000);
						HttpParam<string> keywords = param.Form["Keywords"].ToString(1,1000);
						HttpParam<string> description = param.Form["Description"].ToString(1,1000);
						HttpParam<string> copyright = param.Form["Copyright"].ToString(1,1000);

						HttpParam<string> buildTime = param.Form["BuildTime"].ToString(1,100);
						HttpParam<string> theme = param.Form["Theme"].ToString(1,100);
						HttpParam<string> styleFile = param.Form["StyleFile"].ToString(1,100);
						HttpParam<string> scriptFile = param.Form["ScriptFile"].ToString(1,100);

						HttpParam<string> iCP = param.Form["ICP"].ToString(1,200);
						HttpParam<string> iCPUrl = param.Form["ICPUrl"].ToString(1,200);
						HttpParam<string> ipEngine = param.Form["IpEngine"].ToString(1,200);
						HttpParam<bool> isClose = param.Form["IsClose"].ToBool();
						HttpParam<string> closeReason = param.Form["CloseReason"].ToString(1,1000);

						HttpParam<string> master = param.Form["Master"].ToString(1,200);
						HttpParam<string> masterEmail = param.Form["MasterEmail"].ToString(1,200);
						HttpParam<string> emailHost = param.Form["EmailHost"].ToString(1,200);
						HttpParam<string> emailUserName = param.Form["EmailUserName"].ToString(1,200);
						HttpParam<string> emailUserPass = param.Form["EmailUserPass"].ToString(1,200);


						// The numeric arguments go to the helper unchanged, and only its State
						// decides whether the value is applied. For example, a PageSize of 20
						// reaches config only if its State comes back OK.
						HttpParam<int> pageSize = param.Form["PageSize"].ToInt32(10,2,1000);
						HttpParam<int> listPageSize = param.Form["ListPageSize"].ToInt32(100,2,10000);
						HttpParam<int> commentPageSize = param.Form["CommentPageSize"].ToInt32(10,2,1000);
						HttpParam<int> commonRank = param.Form["CommonRank"].ToInt32(10,2,500);

						// These fields use the single-argument helper call and still pass through
						// the same State check below.
						HttpParam<string> uploadPath = param.Form["UploadPath"].ToString("Upload");
						HttpParam<string> userAvatar = param.Form["UserAvatar"].ToString("Upload/Avatar");
						HttpParam<string> userVerify = param.Form["UserVerify"].ToString("Upload/Verify");
						HttpParam<string> uploadExtName = param.Form["UploadExtName"].ToString("zip|rar|jpg|jpeg|gif");
						HttpParam<string> thumbSize = param.Form["ThumbSize"].ToString("400*500");
						HttpParam<int> uploadFileSize = param.Form["UploadFileSize"].ToInt32(128,32,51200);

						HttpParam<bool> isAllowReg = param.Form["IsAllowReg"].ToBool();
						HttpParam<string> regFilter = param.Form["RegFilter"].ToString(1,10000);
						HttpParam<string> ipFilter = param.Form["IpFilter"].ToString(1,10000);
						HttpParam<string> commentFilter = param.Form["CommentFilter"].ToString(1,10000);

						HttpParam<bool> isCommentValidate = param.Form["IsCommentValidate"].ToBool();
						HttpParam<bool> isLoginValidate = param.Form["IsLoginValidate"].ToBool();
						HttpParam<bool> isRegValidate = param.Form["IsRegValidate"].ToBool();


						/* - 开始设置 - */

						if ( name.State == HttpParamStateType.OK )
						{
							config.Name = name.Value;
						}
						if ( url.State == HttpParamStateType.OK )
						{
							config.Url = url.Value;
						}
						if ( logoUrl.State == HttpParamStateType.OK )
						{
							config.LogoUrl = logoUrl.Value;
						}
						if ( title.State == HttpParamStateType.OK )
						{
							config.Title = title.Value;
						}
						if ( keywords.State == HttpParamStateType.OK )
						{
							config.Keywords = keywords.Value;
						}
						if ( description.State == HttpParamStateType.OK )
						{
							config.Description = description.Value;
						}
						if ( copyright.State == HttpParamStateType.OK )
						{
							config.Copyright = copyright.Value;
						}

						if ( buildTime.State == HttpParamStateType.OK )
						{
							config.BuildTime = buildTime.Value;
						}
						if ( theme.State == HttpParamStateType.OK )
						{
							config.Theme = theme.Value;
						}
						if ( styleFile.State == HttpParamStateType.OK )
						{
							config.StyleFile = styleFile.Value;
						}
						if ( scriptFile.State == HttpParamStateType.OK )
						{
							config.ScriptFile = scriptFile.Value;
						}

						if ( iCP.State == HttpParamStateType.OK )
						{
							config.ICP = iCP.Value;
						}
						if ( iCPUrl.State == HttpParamStateType.OK )
						{
							config.ICPUrl = iCPUrl.Value;
						}
						if ( ipEngine.State == HttpParamStateType.OK )
						{
							config.IpEngine = ipEngine.Value;
						}
						if ( isClose.State == HttpParamStateType.OK )
						{
							config.IsClose = isClose.Value;
						}
						if ( closeReason.State == HttpParamStateType.OK )
						{
							config.CloseReason = closeReason.Value;
						}

						if ( master.State == HttpParamStateType.OK )
						{
							config.Master = master.Value;
						}
						if ( masterEmail.State == HttpParamStateType.OK )
						{
							config.MasterEmail = masterEmail.Value;
						}
						if ( emailHost.State == HttpParamStateType.OK )
						{
							config.EmailHost = emailHost.Value;
						}
						if ( emailUserName.State == HttpParamStateType.OK )
						{
							config.EmailUserName = emailUserName.Value;
						}
						if ( emailUserPass.State == HttpParamStateType.OK )
						{
							config.EmailUserPass = emailUserPass.Value;
						}


						// Paging and rank values come from ToInt32 and are assigned as ints with
						// no further check here.
						if ( pageSize.State == HttpParamStateType.OK )
						{
							config.PageSize = pageSize.Value;
						}
						if ( listPageSize.State == HttpParamStateType.OK )
						{
							config.ListPageSize = listPageSize.Value;
						}
						if ( commentPageSize.State == HttpParamStateType.OK )
						{
							config.CommentPageSize = commentPageSize.Value;
						}
						if ( commonRank.State == HttpParamStateType.OK )
						{
							config.CommonRank = commonRank.Value;
						}

						if ( uploadPath.State == HttpParamStateType.OK )
						{
							config.UploadPath = uploadPath.Value;
						}
						if ( userAvatar.State == HttpParamStateType.OK )
						{
							config.UserAvatar = userAvatar.Value;
						}
						if ( userVerify.State == HttpParamStateType.OK )
						{
							config.UserVerify = userVerify.Value;
						}
						if ( uploadExtName.State == HttpParamStateType.OK )
						{
							config.UploadExtName = uploadExtName.Value;
						}
						if ( thumbSize.State == HttpParamStateType.OK )
						{
							config.ThumbSize = thumbSize.Value;
						}
						if ( uploadFileSize.State == HttpParamStateType.OK )
						{
							config.UploadFileSize = uploadFileSize.Value;
						}


						if ( isAllowReg.State == HttpParamStateType.OK )
						{
							config.IsAllowReg = isAllowReg.Value;
						}
						if ( regFilter.State == HttpParamStateType.OK )
						{
							config.RegFilter = regFilter.Value;
						}
						if ( ipFilter.State == HttpParamStateType.OK )
						{
							config.IpFilter = ipFilter.Value;
						}
						if ( commentFilter.State == HttpParamStateType.OK )
						{
							config.CommentFilter = commentFilter.Value;
						}

						if ( isCommentValidate.State == HttpParamStateType.OK )
						{
							config.IsCommentValidate = isCommentValidate.Value;
						}
						if ( isLoginValidate.State == HttpParamStateType.OK )
						{
							config.IsLoginValidate = isLoginValidate.Value;
						}
						if ( isRegValidate.State == HttpParamStateType.OK )
						{
							config.IsRegValidate = isRegValidate.Value;
						}


					}

					#endregion 当为系统配置的时候才可以设置的配置项


					#region 当为博客配置的时候才设置的配置项


					// A Blog channel touches only config.BlogConfig, which must therefore be
					// non-null. A Channel value other than System or Blog passes the check above
					// and then changes nothing.
					if ( channel.Value == ChannelModelType.Blog )
					{
						HttpParam<bool> blog_isClose = param.Form["Blog_IsClose"].ToBool();
						HttpParam<string> blog_closeReason = param.Form["Blog_CloseReason"].ToString(1,10000);
						HttpParam<string> blog_sayToMySelf = param.Form["Blog_SayToMySelf"].ToString(1,20000);
						HttpParam<int> blog_relationalTopN = param.Form["Blog_RelationalTopN"].ToInt32(10,0,1000);
						HttpParam<string> blog_announce = param.Form["Blog_Announce"].ToString(1,10000);


						/* - 开始设置 - */

						if ( blog_isClose.State == HttpParamStateType.OK )
						{
							config.BlogConfig.IsClose = blog_isClose.Value;
						}
						if ( blog_closeReason.State == HttpParamStateType.OK )
						{
							config.BlogConfig.CloseReason = blog_closeReason.Value;
						}
						if ( blog_sayToMySelf.State == HttpParamStateType.OK )
						{
							config.BlogConfig.SayToMySelf = blog_sayToMySelf.Value;
						}
						if ( blog_relationalTopN.State == HttpParamStateType.OK )
						{
							config.BlogConfig.RelationalTopN = blog_relationalTopN.Value;
						}
						if ( blog_announce.State == HttpParamStateType.OK )
						{
							config.BlogConfig.Announce = blog_announce.Value;
						}
					}

					#endregion 当为博客配置的时候才设置的配置项

				}

				/// <summary>
				/// 获取一个系统配置信息的实体类
				/// </summary>
				public static Setting Load( int id )
				{
					// Wraps Loadunsafe and turns a missing row into a ContentNotFound error, so
					// callers of Load never handle null.
					Setting setting = Loadunsafe(id);
					if ( setting == null )
					{
						EXM.Throw(ErrorType.ContentNotFound);
					}

					return setting;
				}

				/// <summary>
				/// 获取一个系统配置信息的实体类
				/// </summary>
				public static Setting Loadunsafe( int id )
				{
					// Ids below 1 return null without a database query, so an id of 0 or -5
					// behaves like a row that does not exist.
					if ( id < 1 ) return null;

					return SettingDao.SelectById(id);

				}



			
		
				#region Method : LoadConfig, SaveConfig

				/// <summary>
				/// 加设站点设置信息
				/// </summary>
				public static WebConfig LoadConfig()
				{

					// Reads the row again on each call rather than using the cache; Select reports
					// a DeadlyError if no row matches the build version.
					string xmlText = Select().WebConfig;

					// The stored value holds only the child elements, so it is wrapped in an XML
					// declaration and a namespaced WebConfig root to form a full document. For
					// example, a stored "<Name>A</Name>" becomes <WebConfig
					// ...><Name>A</Name></WebConfig>. Braces inside the stored text are safe
					// because only docText is parsed as a format string.
					string docText = @"<?xml version=""1.0"" encoding=""utf-8""?>
<WebConfig xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
{0}
</WebConfig>";
					string xml = string.Format(docText, xmlText);

					return (WebConfig)Serializer.XmlDeserializerFormText(typeof(WebConfig),xml);
				}

				/// <summary>
				/// 从默认配置项加载网站配置
				/// </summary>
				public static void LoadConfigFromDefault()
				{
					Setting setting = Select();


					// Copies the default fragment over the current one. The row is saved before
					// SaveCache runs because SaveCache reads the row back from the database, and
					// Clear forces Config to parse the restored XML.
					setting.WebConfig = setting.DefaultWebConfig;
					Save(setting);
					Clear();
					SaveCache();
				}


				/// <summary>
				/// 更新站点设置信息
				/// </summary>
				public static void SaveConfig( WebConfig webConfig )
				{
					SaveConfig(webConfig,WebConfigType.Current);
				}



				/// <summary>
				/// 更新站点设置信息到默认配置
				/// </summary>
				public static void SaveToDefault( WebConfig webConfig )
				{
					// Also drops the cached config, though Config is built from the current
					// fragment, not the default one.
					SaveConfig(webConfig,WebConfigType.Default);
					Clear();
				}

				/// <summary>
				/// Overwrites exactly one of the two fragments and leaves the other as stored. Any
				/// type other than Default or Current still re-saves the row unchanged.
				/// </summary>
				public static void SaveConfig( WebConfig webConfig , WebConfigType type )
				{

					if ( webConfig == null ) EXM.Throw(ErrorType.DeadlyError);

					string xmlText = Serializer.XmlSerializerToText(webConfig);

					// Removing the root tags leaves the same child-only fragment that LoadConfig
					// wraps again when reading.
					xmlText = xmlText.Replace("<WebConfig>","");
					xmlText = xmlText.Replace("</WebConfig>","");

					Setting setting = Select();
			
					if ( type == WebConfigType.Default )
					{
						setting.DefaultWebConfig = xmlText;
					}

					if ( type == WebConfigType.Current )
					{
						setting.WebConfig = xmlText;
					}
				
					Save(setting);



				}

				/// <summary>
				/// 载入默认配置项的站点配置
				/// </summary>
				public static void LoadInitConfig()
				{
					// Stores whatever a freshly constructed WebConfig holds as the current config;
					// the cache is not cleared here.
					WebConfig webConfig = new WebConfig();
					SaveConfig(webConfig,WebConfigType.Current);
				}
		
				#endregion Method : LoadConfig, SaveConfig
		
				#region Method : SelectBy -> GetSetting

				public static Setting Select()
				{
					// Every read and write in this class goes through this row, so there is one
					// setting record per build version.
					Setting setting  = SelectByBuildVersion(buildVersion);
					if ( setting == null )
					{
						EXM.Throw(ErrorType.DeadlyError,"Can't load the system setting info. Please chek the systemdatabase.", false);
					}

					return setting;
				}

			
				/// <summary>
				/// 根据部件版本号获取一个系统信息的实体类
				/// </summary>
				private static Setting SelectByBuildVersion( int buildVersion )
				{
					return SettingDao.SelectByBuildVersion(buildVersion);
				}

				
		
				#endregion Method : SelectBy
		
				#region Method : Delete

				public static void Delete( Setting setting )
				{
				}
		
				private static void Delete( int id )
				{

				}
				#endregion  Method - Delete


				#region Method : Save


				public static void Save( Setting setting )
				{

					// An Id of 0 marks a row not yet stored and is inserted. Any other Id,
					// including a negative one, is treated as existing and updated by that Id.
					if ( setting.Id == 0 )
					{
						SettingDao.Insert(setting);
					}
					else
					{
						SettingDao.UpdateById(setting);
					}


				}
		
				/// <summary>
				/// 保存无需配置到文件的缓存数据
				/// </summary>
				public static void SaveCache()
				{
					// Reads from the database rather than the cache, so the file reflects what was
					// last saved even if Config still holds an older instance.
					Setting setting = Select();

					//--更新页面配置
					ComponentCollection<SitePage> pages = SitePageBiz.LoadPages();

					// The setting row and the page collection are both passed in the context, and
					// the WebSiteConfig.xslt stylesheet turns them into the WebSite.config file.
					CacheContext context = new CacheContext();
					context.Components.Add(setting);
					context.Components.Add(pages);
					context.StyleSheet = "WebSiteConfig.xslt";
		
					CacheBuilderProvider.Instance().TransformToXmlFile(context,"WebSite.config");
				}


				#endregion Method - Save




				#region Method : BlogData

				/// <summary>
				/// 关闭博客的数据(仅用于在由单站点升级到多站点的时候才会执行)
				/// </summary>
				public static void CloseBlogData()
				{
					SettingDao.CloseDataConn();
				}
		
				#endregion  Method - BlogData



		}






}
