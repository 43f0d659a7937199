/*
 * Validates a terminal login. CheckUserInfo reads the user name, password, IMEI and client version
 * from the first request node and compares the version with the Version entry of the INI file.
 * Only then does it pass the credentials to GetOneUserInfo for a database lookup. The outcome is
 * always returned as a UserInfo. On failure its UserName holds a short status code instead of an
 * account name, so callers must tell codes apart from real names. A successful lookup either binds
 * the account to the requesting device on first login or checks that the request comes from the
 * bound device.
 */
using System;
using System.Linq;
using System.Xml;
using LQ_MSEC.DbUtility;
using System.Data;
using WORK.INI;

namespace RalsaTec
{
    /// <summary>
    /// 终端登录
    /// </summary>
    public class LoginReq
    {
        #region 验证用户信息是否合法
        /// <summary>
        /// 验证用户信息是否合法
        /// </summary>
        /// <param name="nodeList">XML内容字符串</param>
        /// <returns>返回结果</returns>
        public static UserInfo CheckUserInfo(XmlNodeList nodeList)
        {
            UserInfo model = new UserInfo();
            // The expected version is read on every call, before the request is parsed. The
            // request's version must equal this string exactly, with case and whitespace counted,
            // or the result is code 02.
            string Version = new INIFile().IniReadValue("Version", "Version");

            string userName = ""; string userPwd = ""; string Imei = ""; string _version = "";
            try
            {
                // Children are read by position, not by element name: name, password, IMEI,
                // version. A null list, a missing first node or fewer than four children throws
                // here and becomes code 01.
                XmlNodeList _childList = nodeList[0].ChildNodes;
                userName = _childList[0].InnerText;
                userPwd = _childList[1].InnerText;
                Imei = _childList[2].InnerText;
                _version = _childList[3].InnerText;
            }
            catch (Exception)
            {
                model.UserName = "01";                                          // 请求解析异常
                return model;
            }

            // The version check runs before the credential checks, so an outdated client gets 02
            // even when its name or password is empty or wrong.
            if (_version != Version)
            {
                model.UserName = "02";                                          // 客户端版本需要更新
            }
            else if (userName.Length == 0 || userPwd.Length == 0)
            {
                model.UserName = "001";                   // 用户名或者密码不能为空
            }
            else
            {
                // Only zero-length values are rejected above, so whitespace-only names and
                // passwords still reach the database query.
                model = GetOneUserInfo(userName, userPwd, Imei);
            }
            return model;
        }
        #endregion

        #region 转义SQL字符串
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>可拼入SQL字符串的值</returns>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value fits inside a '...' literal; for example,
            // O'Brien becomes O''Brien. Null is returned unchanged and concatenates as an empty
            // string.
            return value == null ? value : value.Replace("'", "''");
        }
        #endregion

        #region 检索用户信息
        /// <summary>
        /// 检索用户信息
        /// </summary>
        /// <param name="userName">用户昵称</param>
        /// <param name="userPwd">用户密码</param>
        /// <returns>结果</returns>
        private static UserInfo GetOneUserInfo(string userName, string userPwd, string Imei)
        {
            // Both name and password must match. If several rows match, only the first is used
            // below.
            string _sql = "select IMEI, role,userInc,BusLeCode,userArea,userOffice from t_b_User where username = '" + SqlText(userName) + "' and userpwd = '" + SqlText(userPwd) + "'";
            UserInfo model = new UserInfo();
            DataSet dataset= AosySql.ExecuteforDataSet(_sql);
            if (dataset != null && dataset.Tables[0].Rows.Count > 0)
            {
                string _imei = dataset.Tables[0].Rows[0]["IMEI"].ToString().Trim();
                // A stored IMEI equal to the user name marks an account not yet bound to a device.
                // Any other stored value must equal the request's IMEI. Example: stored A with
                // request IMEI A passes, while stored A with request B returns 001.
                if (_imei != userName)                                          // 非首次登录
                {
                    if (_imei != Imei)                                          // 非首次登录，且更换设备登录
                    {
                        // This is the same code as a wrong password, so the caller cannot tell the
                        // two cases apart.
                        model.UserName = "001";                   // 非首次登录
                        return model;
                    }
                }
                else                                                            // 首次登录
                {
                    // Binds the account to the requesting device. The update's result is not
                    // checked, and login continues either way.
                    AosySql.ExecuteforBool("update t_b_User set IMEI = '" + SqlText(Imei) + "' where username = '" + SqlText(userName) + "'");
                }

                model.UserName = userName;                                      // 用户账号
                model.UserRole = dataset.Tables[0].Rows[0]["role"].ToString();  // 用户角色名称
                model.UserInc = dataset.Tables[0].Rows[0]["userInc"].ToString();    // 用户客户
                model.BusLeCode = dataset.Tables[0].Rows[0]["BusLeCode"].ToString();  // 用户业务线ID
                model.UserArea = dataset.Tables[0].Rows[0]["userArea"].ToString();  // 用户区域
                model.UserOffice = dataset.Tables[0].Rows[0]["userOffice"].ToString();// 用户所属部门
                // Always empty; no permission nodes are loaded here.
                model.UserPower = "";                                           // 用户权限节点
            }
            else                                                                // 查询不到用户登录信息
            {
                model.UserName = "001";
            }

            return model;           
        }
        #endregion
    }
}
