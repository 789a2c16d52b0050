/*
 * Declares the error codes and success message codes for the core layer. CommentBiz passes
 * ErrorType values such as ParameterNotSpecified, CommentNoTopic and CommentNoContent to
 * EXM.Throw.
 */
namespace TelriNia.Core
{
    /// <summary>
    /// 错 误 类 型
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// Values are explicit and out of declaration order; for example, UnknownError is 6 right
        /// after DataProvider at 0. Look codes up by value, not position. The numbers 0 to 61 are
        /// each used once, so a new member needs 62 or higher.
        /// </summary>
        DataProvider = 0,
        UnknownError = 6,
        AccessDenied = 1,
        OperateDenied = 2,
        DataLimit = 3,
        ContentNotFound = 5,
        ParameterNotSpecified = 4,
        DeadlyError = 7,
        WebSiteIsClosed = 9,

        AuthenticationRequest = 8,
        ValidCodeRequest = 10,
        ValidCodeError = 11,
        CategoryHasItem = 12,

        UserAvatarRequest = 13,
        UserAvatarNotExists = 14,
        UserAvatarTooBig = 15,

        UserAccountRequest = 16,
        UserNameRequest = 17,
        UserNickRequest = 18,
        UserNickExists = 19,
        UserEmailRequest = 20,
        UserPasswordRequest = 21,
        UserRePasswordRequest = 22,
        UserRePasswordError = 23,
        UserMobileRequest = 24,
        UserExists = 25,
        UserNotExists = 26,
        UserPasswordError = 27,
        UserProtectPasswordRequest = 28,
        UserProtectPasswordError = 29,
        UserNeedLogin = 30,
        UserOldPasswordRequest = 31,
        UserNewPasswordRequest = 32,
        UserOldPasswordError = 33,
        UserRegisterIsClosed = 34,
        UserStatusAbnormal = 35,

        UserProfileBankNameRequest = 36,
        UserProfileBankAccountRequest = 37,
        UserProfileAddressRequest = 38,
        UserProfilePhoneRequest = 39,
        UserProfileBankUserNameRequest = 40,
        UserProfileOICQRequest = 41,
        UserProfileMSNRequest = 42,

        UserAddressNameRequest = 43,
        UserAddressAddressRequest = 44,
        UserAddressPhoneRequest = 45,
        UserAddressMobileRequest = 46,
        UserAddressZipcodeRequest = 47,

        UserMessageReceiverRequest = 48,
        UserMessageReceiverNotExists = 49,
        UserMessageTitleRequest = 50,
        UserMessageContentRequest = 51,
        UserMessageNotExists = 52,
        UserMessageOperationForbidden = 53,
        UserMessageSendMyselfForbidden = 54,

        TitleRequest = 55,
        CategoryIdRequest = 56,
        TagRequest = 57,
        NameRequest = 58,
        
        /// <summary>
        /// CommentBiz.Change passes CommentNoTopic when the form has no valid BlogId, and
        /// CommentNoContent when Content is missing or filters down to under 5 characters.
        /// </summary>
        CommentFlood=59,
        CommentNoTopic=60,
        CommentNoContent=61
    }
   
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Unlike ErrorType, these codes run from 0 to 10 in declaration order.
        /// </summary>
        DataSaveSuccess = 0,
        DataInsertSuccess = 1,
        DataUpdateSuccess = 2,
        DataDeleteSuccess = 3,
        UserLoginSucceed = 4,
        UserLogoutSucceed = 5,
        RegisterSuccess = 6,
        ModifyPasswordSuccess = 7,
        SendResetPasswordEmailSuccess = 8,
        ResetPasswordSuccess = 9,
        SendMessageSuccess = 10
    }
}
