/*
 * Lazily created singleton that holds the current user and that user's daily flash-count record,
 * stored as a per-user .dat file in the cache folder and named by user name. LoadUserFlashData
 * reads that file, replaces an unreadable or nameless record with a fresh one, and zeroes the
 * count and saves when the stored day isn't today. SaveUserFlashData stamps today's date and the
 * user name before serializing. Both return without a user name and log exceptions instead of
 * throwing, so UName must be set first.
 */
using System;
using cylaTia.Model;
using cylaTia.Global;

namespace cylaTia.DataManager
{
    /// <summary>
    /// 数据管理：数据查询，数据存储
    /// </summary>
    public class DMUser
    {
        private static DMUser m_instance;
        private DMUser()
        {
           
        }
        public static DMUser INSTANCE {
            get
            {
                // Built on first access; every later read returns the same instance.
                if (m_instance == null) {
                    m_instance = new DMUser();
                }
                return m_instance;
            }
        }

        private MUser _currentMUser;
        /// <summary>
        /// 当前用户信息
        /// </summary>
        public MUser CurrentMUser
        {
            get 
            {
                if (_currentMUser == null)
                {
                    _currentMUser = new MUser();
                }
                return _currentMUser ;
            }
            set
            {
                _currentMUser  = value;
            }
        }
        /// <summary>
        /// 保存用户刷机信息
        /// </summary>
        public void SaveUserFlashData()
        {
            try
            {
                if (CurrentMUser == null || CurrentMUser.UName == null)
                {
                    return;
                }
                // Uses the same yyyyMMdd form that LoadUserFlashData compares against, so saving
                // marks the record as belonging to today.
                CurrentUserFlashData.FlashDate = DateTime.Now.ToString("yyyyMMdd");
                CurrentUserFlashData.UName = CurrentMUser.UName;
                SerialHelp.SerialObject(string.Format(GlobalInfo.FLASHTOOLS_CACHE_PATH + "\\{0}.dat", CurrentMUser.UName), CurrentUserFlashData);
                

            }
            catch (Exception e)
            {
                Log.PrintErrorLog("DMUser", "序列化数据出错" + "\r\n" + "保存用户刷机次数数据信息失败SaveUserData()" + "\r\n" + e.Message, ErrorLevel.MIDDLE_LEVEL);
            }
        }
        private MUserFlashData _currentUserFlashData;
        public MUserFlashData CurrentUserFlashData
        {
            get 
            {
                if (_currentUserFlashData == null)
                {
                    _currentUserFlashData = new MUserFlashData();
                }
                return _currentUserFlashData;
            }
            set
            {
                _currentUserFlashData = value;
                
            }
        }
        /// <summary>
        /// 加载用户刷机次数信息
        /// </summary>
        public void LoadUserFlashData()
        {
            try
            {
                if (CurrentMUser == null || CurrentMUser.UName == null)
                {
                    return;
                }
                string filePath = string.Format(GlobalInfo.FLASHTOOLS_CACHE_PATH + "\\{0}.dat", CurrentMUser.UName);
                // The as cast gives null when the file holds some other type, which the next check
                // then treats like a missing record.
                CurrentUserFlashData = SerialHelp.LoadFromBinaryFile(filePath) as MUserFlashData;
                if (CurrentUserFlashData == null || string.IsNullOrEmpty(CurrentUserFlashData.UName))//反序列化出错的时候重新创建一个新数据
                {
                    CurrentUserFlashData = new MUserFlashData();
                    CurrentUserFlashData.UName = CurrentMUser.UName;
                }
                else
                {
                    string strCurrentDate = DateTime.Now.ToString("yyyyMMdd");
                    // A record from an earlier day starts over at zero and is written back at
                    // once, so the file also shows the reset.
                    if (CurrentUserFlashData.FlashDate != strCurrentDate)
                    {
                        CurrentUserFlashData.FlashDate = strCurrentDate;
                        CurrentUserFlashData.FlashCount = 0;
                        SaveUserFlashData();
                    }
                }
                

            }
            catch (Exception e)
            {
                // If loading throws, the assignment above never runs and the previous
                // CurrentUserFlashData is kept.
                Log.PrintErrorLog("DMUser", "反序列化数据出错"+"\r\n"+"提取用户刷机信息失败 LoadUserData()" + "\r\n" + e.Message, ErrorLevel.MIDDLE_LEVEL);
            }
            
        }

    }
}
