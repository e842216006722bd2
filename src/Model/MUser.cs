/*
 * Logged-in user holding only a name; Serializable for binary storage.
 */
using System;

namespace cylaTia.Model
{
    /// <summary>
    /// 登录用户
    /// </summary>
    [Serializable]
    public class MUser
    {
        public string UName { get; set; }
    }
}
