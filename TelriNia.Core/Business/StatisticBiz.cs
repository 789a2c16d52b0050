/*
 * Keeps one site Statistic record in memory, loaded by the configured build version, and counts
 * one visit each time Current is read. Changes stay in memory until Save writes them through
 * StatisticDao. AutoSave writes only after the configured interval has passed since LastUpdate.
 * ManualUpdateStatistic refreshes the user, blog and comment totals before saving.
 */
using System;
using TelriNia.Core.DAO;
using TelriNia.Framework.Configuration;
using TelriNia.Core.Component;
using TelriNia.Framework.Utility;

namespace TelriNia.Core.Business {

    /// <summary>
    /// 站点统计业务
    /// </summary>
    public static class StatisticBiz {

        /// <summary>
        /// [静态变量] 缓存统计器
        /// </summary>
        private static Statistic statistic;

        /// <summary>
        /// 读取当前站点统计器
        /// </summary>
        public static Statistic Current {
            get {
                // The lock covers the lazy load and the increment together, so concurrent readers
                // do not load twice or lose a count; AutoSave, Save and ManualUpdateStatistic each
                // read Current and so each add a visit.
                lock (sync) {
                    if (statistic == null) {
                        statistic = LoadDefault();
                    }
                    statistic.Visits += 1;
                    return statistic;
                }
            }
        }

        /// <summary>
        /// [静态变量] 统计器的同步锁
        /// </summary>
        private static readonly object sync = new object();

        /// <summary>
        /// [静态] 清空缓存
        /// </summary>
        public static void Clear() {
            // Takes no lock; the next read of Current reloads the record from the database, so
            // visits not yet saved are lost.
            statistic = null;
        }

        /// <summary>
        /// [静态] 获取平台统计器
        /// </summary>
        public static Statistic LoadDefault() {
            Statistic entity = StatisticDao.SelectByBuildVersion(buildVersion);
            if (entity == null) {
                EXM.Throw(ErrorType.DeadlyError, true);
            }
            return entity;
        }

        /// <summary>
        /// [静态] 自动同步统计器数据至数据库（适用内存变量的访问统计）
        /// </summary>
        public static void AutoSave() {
            Statistic current = Current;
            // With a 60 second interval and LastUpdate at 10:00:00, a call at 10:00:59 writes
            // nothing and a call at 10:01:01 saves.
            if (current.LastUpdate.AddSeconds(intervalSecond) < DateTime.Now) {
                Save(current);
            }
        }

        /// <summary>
        /// [静态] 同步统计器数据至数据库（适用内存变量的访问统计）
        /// </summary>
        public static void Save() {
            Save(Current);
        }

        /// <summary>
        /// [静态] 保存统计器信息
        /// </summary>
        /// <param name="statistic">统计器实体</param>
        public static void Save(Statistic statistic) {
            if (statistic == null) {
                return;
            }

            // Update Time
            statistic.LastUpdate = DateTime.Now;

            // LastUpdate is set even when Id is 0, but only a record with a nonzero Id is written.
            if (statistic.Id != 0) {
                StatisticDao.UpdateById(statistic);
            }
        }

        /// <summary>
        /// [静态] 手动更新各类统计参数
        /// </summary>
        public static void ManualUpdateStatistic() {
            Statistic current = Current;
            current.Users = UserAccountBiz.Count;
            current.Blogs = BlogBiz.Count;
            current.Comments = CommentBiz.Count;
            Save(current);
        }

        #region 缓存变量
        /// <summary>
        /// [缓存变量] 构建版本
        /// </summary>
        private static int buildVersion = ConfigHelper.Core.BuildVersion;

        /// <summary>
        /// [缓存变量] 同步缓存（秒）
        /// </summary>
        private static int intervalSecond = ConfigHelper.Core.CacheIntervalSecond;
        #endregion
    }
}
