using System;
using TelriNia.Framework;

namespace TelriNia.Core
{
    /// <summary>
    /// 博客异常管理器(Core Exception Manager)
    /// </summary>
    public static class EXM
    {
        /// <summary>
        /// Builds the exception without throwing it, for callers that throw it themselves.
        /// </summary>
        public static MessageException<MessageType> Get(MessageType value, string message, Boolean isRedirect)
        {
            return new MessageException<MessageType>(value, message, isRedirect);
        }

        /// <summary>
        /// 抛出 MessageException 异常
        /// </summary>
        /// <param name="value"></param>
        public static void Throw(MessageType value)
        {
            EXM.Throw(value, null, false);
        }
        /// <summary>
        /// 抛出 MessageException 异常
        /// </summary>
        /// <param name="value">消息类型</param>
        /// <param name="isRedirect">是否重定向</param>
        public static void Throw(MessageType value, Boolean isRedirect)
        {
            EXM.Throw(value, null, isRedirect);
        }
        /// <summary>
        /// 抛出 MessageException 异常
        /// </summary>
        /// <param name="value">消息类型</param>
        /// <param name="message">自定义消息内容</param>
        /// <param name="isRedirect">是否重定向</param>
        public static void Throw(MessageType value, String message, Boolean isRedirect)
        {
            // Every Throw overload ends either here or in the ErrorType overload, and none returns
            // normally. The compiler cannot see this, so callers still need their own return
            // statements after the call.
            throw new MessageException<MessageType>(value, message, isRedirect);
        }

        /// <summary>
        /// 抛出 ErrorException 异常
        /// </summary>
        /// <param name="value"></param>
        public static void Throw(ErrorType value)
        {
            EXM.Throw(value, null, false);
        }
        /// <summary>
        /// 抛出 ErrorException 异常
        /// </summary>
        /// <param name="value">异常类型</param>
        /// <param name="isRedirect">是否重定向</param>
        public static void Throw(ErrorType value, Boolean isRedirect)
        {
            EXM.Throw(value, null, isRedirect);
        }
        /// <summary>
        /// 抛出 ErrorException 异常
        /// </summary>
        /// <param name="value">异常类型</param>
        /// <param name="message">自定义消息内容</param>
        /// <param name="isRedirect">是否重定向</param>
        public static void Throw(ErrorType value, String message, Boolean isRedirect)
        {
            // The shorter overloads pass a null message and, when no flag is given, set isRedirect
            // to false.
            throw new ErrorException<ErrorType>(value, message, isRedirect);
        }
    }
}
