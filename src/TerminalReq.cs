/*
 * Handles terminal requests. Each public method reads fields by position from the children of the
 * first request node. It builds SQL text whose string values are quote-doubled by SqlText, runs it
 * through AosySql, and returns either an XML fragment or a short status string. Most exceptions
 * are caught and turned into a code such as 02, and 03 marks a query with no usable result. Adding
 * and updating a terminal touch three tables linked by TelCode: the terminal, its dealer link and
 * its line link. The contact methods combine rows of t_b_TerminalLinkMan with the key-contact
 * columns stored on the terminal row itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using System.Security;
using LQ_MSEC.DbUtility;

namespace RalsaTec
{
    /// <summary>
    /// Holds no state. Every member is static, and each call builds its own SQL and reply string.
    /// </summary>
    public class TerminalReq
    {
        #region 转义SQL字符串
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>可拼入SQL字符串的值</returns>
        private static string SqlText(string value)
        {
            // Same quote doubling as in LoginReq. The callers here place the result inside single
            // quotes in the SQL text.
            return value == null ? value : value.Replace("'", "''");
        }
        #endregion

        #region 添加通行机信息
        /// <summary>
        /// 添加通行机信息
        /// </summary>
        /// <param name="nodeList">请求的XML</param>
        /// <param name="model">操作人用户信息</param>
        /// <returns>结果</returns>
        public static string AddTerminal(XmlNodeList nodeList, UserInfo model)
        {
            try
            {
                // Child 0 is not read here, because AddTerminal generates its own TelCode.
                // Children 6 and 7 are read out of order: child 6 is the capacity and child 7 the
                // dealer code. Fewer than twelve children throws and returns 02.
                XmlNodeList _childList = nodeList[0].ChildNodes;
                string Telname = _childList[1].InnerText;                       // 通行机名称
                string TelAddress = _childList[2].InnerText;                    // 通行机地址
                string TelTypeCode = _childList[3].InnerText;                   // 通行机类型编码
                string keyUser = _childList[4].InnerText;                       // 重要联系人
                string keyUserTel = _childList[5].InnerText;                    // 重要联系人电话
                string DealerCode = _childList[7].InnerText;                    // 客户编码
                string TelCapacity = _childList[6].InnerText;                   // 通行容量
                string telState = _childList[8].InnerText;                      // 通行机状态
                string Tel_X = _childList[9].InnerText;                         // X坐标
                string Tel_Y = _childList[10].InnerText;                        // Y坐标
                string LineCode = _childList[11].InnerText;                     // 线路信息
                // A fresh GUID is the key that ties the terminal row to its dealer and line rows.
                // It is not returned to the caller, who receives only the ExecuteListSQL result.
                string TelCode = Guid.NewGuid().ToString();

                List<string> sqllist = new List<string>();
                // BusinessCode and ofccode come from the operator's UserInfo, not from the
                // request, so the new terminal is recorded under the user who created it.
                sqllist.Add(string.Format("insert into t_b_terminal(TelCode,Telname,TelTypeCode,TelAddress,Tel_X,Tel_Y,TelCapacity,telState,KeyUser,KeyUserTel,BusinessCode,ofccode) values ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')",
                                            TelCode, SqlText(Telname), SqlText(TelTypeCode), SqlText(TelAddress), SqlText(Tel_X), SqlText(Tel_Y), SqlText(TelCapacity), SqlText(telState), SqlText(keyUser), SqlText(keyUserTel),
                                            SqlText(model.UserName), SqlText(model.UserOffice)));
                sqllist.Add(string.Format("insert into T_o_DealerTermainal(DlerCode,TerminalCode) values ('{0}','{1}')", SqlText(DealerCode), TelCode));
                sqllist.Add(string.Format("insert into T_b_LineTemainal(LineCode,TelCode) values ('{0}','{1}')", SqlText(LineCode), TelCode));

                // All three statements are passed as one list. The returned value is converted to
                // text as is, so the reply is that number rather than an XML fragment.
                return AosySql.ExecuteListSQL(sqllist).ToString();

            }
            catch (Exception)
            {
                return "02";
            }
        }
        #endregion

        #region 获取一条通行机信息
        /// <summary>
        /// 获取一条通行机信息
        /// </summary>
        /// <param name="nodeList">请求XML</param>
        /// <returns>结果</returns>
        public static string GetOneTerminal(XmlNodeList nodeList)
        {
            try
            {
                XmlNodeList _childList = nodeList[0].ChildNodes;
                string telCode = _childList[0].InnerText;             // 通行机编码

                // The left joins keep the terminal even when it has no dealer or line link; those
                // columns then come back empty. If several links exist, only the first joined row
                // is written below.
                string sql = @"SELECT a.TelCode,a.Telname,a.TelTypeCode, a.TelAddress, a.Tel_X, a.Tel_Y, a.TelCapacity, a.telState, a.KeyUser,a.KeyUserTel, b.DlerCode,c.LineCode
                               FROM   t_b_terminal as a LEFT OUTER JOIN
                                      T_o_DealerTermainal as b ON a.TelCode = b.TerminalCode
                                      left outer join T_b_LineTemainal as c on a.TelCode = c.TelCode
                               WHERE a.TelCode = '" + SqlText(telCode) + "'";
                DataSet dataset = AosySql.ExecuteforDataSet(sql);
                if (dataset != null && dataset.Tables[0].Rows.Count > 0)
                {
                    // Escape replaces <, >, &, " and ' with XML entities. A DBNull column becomes
                    // an empty element.
                    string ReturnResult = "<TelCode>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["TelCode"].ToString()) + "</TelCode>";
                    ReturnResult += "<Telname>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["Telname"].ToString()) + "</Telname>";
                    ReturnResult += "<TelTypeCode>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["TelTypeCode"].ToString()) + "</TelTypeCode>";
                    ReturnResult += "<TelAddress>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["TelAddress"].ToString()) + "</TelAddress>";
                    ReturnResult += "<Tel_X>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["Tel_X"].ToString()) + "</Tel_X>";
                    ReturnResult += "<Tel_Y>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["Tel_Y"].ToString()) + "</Tel_Y>";
                    ReturnResult += "<TelCapacity>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["TelCapacity"].ToString()) + "</TelCapacity>";
                    ReturnResult += "<telState>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["telState"].ToString()) + "</telState>";
                    ReturnResult += "<KeyUser>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["KeyUser"].ToString()) + "</KeyUser>";
                    ReturnResult += "<KeyUserTel>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["KeyUserTel"].ToString()) + "</KeyUserTel>";
                    ReturnResult += "<DlerCode>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["DlerCode"].ToString()) + "</DlerCode>";
                    ReturnResult += "<LineCode>" + SecurityElement.Escape(dataset.Tables[0].Rows[0]["LineCode"].ToString()) + "</LineCode>";
                    return ReturnResult;
                }
                else
                {
                    // No terminal has the requested code.
                    return "03";
                }
            }
            catch (Exception)
            {
                return "02";
            }
        }
        #endregion

        #region 修改通行机信息
        /// <summary>
        /// 修改通行机信息
        /// </summary>
        /// <param name="nodeList">请求XML</param>
        /// <returns>结果</returns>
        public static string UpdateTerminal(XmlNodeList nodeList)
        {
            try
            {
                // Uses the same child positions as AddTerminal, except that child 0 now carries
                // the TelCode of the terminal to change.
                XmlNodeList _childList = nodeList[0].ChildNodes;
                string Telname = _childList[1].InnerText;                       // 通行机名称
                string TelAddress = _childList[2].InnerText;                    // 通行机地址
                string TelTypeCode = _childList[3].InnerText;                   // 通行机类型编码
                string keyUser = _childList[4].InnerText;                       // 重要联系人
                string keyUserTel = _childList[5].InnerText;                    // 重要联系人电话
                string DealerCode = _childList[7].InnerText;                    // 客户编码
                string TelCapacity = _childList[6].InnerText;                   // 通行容量
                string telState = _childList[8].InnerText;                      // 通行机状态
                string Tel_X = _childList[9].InnerText;                         // X坐标
                string Tel_Y = _childList[10].InnerText; 
                string LineCode =_childList[11].InnerText;
                string TelCode = _childList[0].InnerText;

                List<string> sqllist = new List<string>();
                // KeyUser and KeyUserTel are overwritten here as well. They are the same columns
                // UpdateTerminalPerson writes when no SysCode is given.
                sqllist.Add(string.Format(@"update t_b_terminal set Telname='{0}',TelTypeCode='{1}',TelAddress='{2}',Tel_X='{3}',Tel_Y='{4}',TelCapacity='{5}',telState='{6}',KeyUser='{7}',KeyUserTel='{8}' where TelCode = '{9}'", SqlText(Telname), SqlText(TelTypeCode), SqlText(TelAddress), SqlText(Tel_X), SqlText(Tel_Y), SqlText(TelCapacity),
                                    SqlText(telState), SqlText(keyUser), SqlText(keyUserTel), SqlText(TelCode)));
                // These updates only change existing link rows, so a terminal without a dealer or
                // line link gets none added.
                sqllist.Add(string.Format(@"update T_o_DealerTermainal set DlerCode = '{0}' where TerminalCode = '{1}'", SqlText(DealerCode), SqlText(TelCode)));
                sqllist.Add(string.Format(@"update T_b_LineTemainal set LineCode = '{0}' where TelCode = '{1}'", SqlText(LineCode), SqlText(TelCode)));

                return AosySql.ExecuteListSQL(sqllist).ToString();

            }
            catch (Exception)
            {
                return "02";
            }
        }
        #endregion

        #region 获取通行机信息列表
        /// <summary>
        /// 获取通行机信息列表
        /// </summary>
        /// <param name="nodeList">请求XML</param>
        /// <returns>结果</returns>
        public static string ListTerminal(XmlNodeList nodeList,UserInfo model)
        {
            try
            {
                XmlNodeList _childList = nodeList[0].ChildNodes;
                string Line = _childList[0].InnerText.Trim();               // 线路名称
                string TelType = _childList[1].InnerText.Trim();            // 通行机类型
                string TelName = _childList[2].InnerText.Trim();            // 通行机名称
                string PageSize = _childList[3].InnerText.Trim();           // 每页数据量
                string PageIndex = _childList[4].InnerText.Trim();          // 当前页面索引

                try
                {
                    // Checks both paging values before any SQL is built, so a non-numeric value
                    // gives 02. The parsed results are thrown away and parsed again below.
                    int.Parse(PageSize);
                    int.Parse(PageIndex);
                }
                catch (Exception)
                {
                    return "02";
                }

                // PowerCommon picks both base queries from the operator's role, area, customer,
                // business line, office and name. The filters below are appended as " and ...", so
                // they depend on these queries ending in a condition and exposing the aliases tm
                // and tb.
                string _sqlTelPage = PowerCommon.getTelQuery(model.UserRole, model.UserArea, model.UserInc, model.BusLeCode, model.UserOffice, model.UserName);
                string _sqlCountTel = PowerCommon.getCountTelQuery(model.UserRole, model.UserArea, model.UserInc, model.BusLeCode, model.UserOffice, model.UserName);

                // An empty or whitespace-only base query returns 03 without touching the database.
                if (_sqlTelPage.Trim().Length == 0 || _sqlCountTel.Trim().Length == 0)
                {
                    return "03";
                }

                // Each filter goes into both queries so the total count matches the paged rows,
                // and empty filters are skipped. The name filter is a substring LIKE match, so %
                // or _ in the name act as wildcards.
                if (Line.Length != 0)
                {
                    _sqlTelPage += " and tb.LineCode = '" + SqlText(Line) + "'";
                    _sqlCountTel += " and tb.LineCode = '" + SqlText(Line) + "'";
                }
                if (TelType.Length != 0)
                {
                    _sqlTelPage += " and tm.TelTypeCode = '" + SqlText(TelType) + "'";
                    _sqlCountTel += " and tm.TelTypeCode = '" + SqlText(TelType) + "'";
                }
                if (TelName.Length != 0)
                {
                    _sqlTelPage += " and tm.TelName like '%" + SqlText(TelName) + "%'";
                    _sqlCountTel += " and tm.TelName like '%" + SqlText(TelName) + "%'";
                }
                // Rows are picked by the rowindex column of the base query. Example: PageIndex 3
                // and PageSize 10 give pagestart 20 and pagestop 30, so rows 21 to 30 are
                // returned.
                int pagestart = (int.Parse(PageIndex) - 1) * int.Parse(PageSize);
                int pagestop = int.Parse(PageIndex) * int.Parse(PageSize);
                _sqlTelPage = "select * from (" + _sqlTelPage + ") t where t.rowindex>" + pagestart + " and rowindex<=" + pagestop;

                // Both statements run in one batch and yield two tables: first the page rows, then
                // the total count. Any other number of tables gives 03.
                DataSet dataset = AosySql.ExecuteforDataSet(_sqlTelPage + ";" + _sqlCountTel);
                if (dataset != null && dataset.Tables.Count == 2)
                {
                    // recordCount is the number of matching rows across all pages, taken from the
                    // first cell of the count result. It comes before the TerminalList elements.
                    string Result = "<recordCount>" + dataset.Tables[1].Rows[0][0].ToString() + "</recordCount>";
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        Result += "<TerminalList>";
                        Result += "<TelCode>" + SecurityElement.Escape(dataset.Tables[0].Rows[i]["TelCode"].ToString()) + "</TelCode>";
                        Result += "<TelName>" + SecurityElement.Escape(dataset.Tables[0].Rows[i]["TelName"].ToString()) + "</TelName>";
                        Result += "<TelTypeName>" + SecurityElement.Escape(dataset.Tables[0].Rows[i]["TelTypeName"].ToString()) + "</TelTypeName>";
                        Result += "<TelAddress>" + SecurityElement.Escape(dataset.Tables[0].Rows[i]["TelAddress"].ToString()) + "</TelAddress>";
                        Result += "<LineName>" + SecurityElement.Escape(dataset.Tables[0].Rows[i]["LineName"].ToString()) + "</LineName>";
                        Result += "<TelPtltypeName>" + SecurityElement.Escape(dataset.Tables[0].Rows[i]["TelPtltypeName"].ToString()) + "</TelPtltypeName>";
                        Result += "</TerminalList>";
                    }
                    return Result;
                }
                else
                {
                    return "03";
                }
            }
            catch (Exception)
            {
                return "02";
            }
        }
        #endregion

        #region 通行机信息联系人信息
        /// <summary>
        /// 通行机信息联系人信息
        /// </summary>
        /// <param name="nodeList">请求XML</param>
        /// <returns>结果</returns>
        public static string AddTerminalPerson(XmlNodeList nodeList)
        {
            try
            {
                XmlNodeList _childList = nodeList[0].ChildNodes;
                // Child 0 is not read. Positions 1 to 8 match those used by UpdateTerminalPerson.
                string telCode = _childList[1].InnerText;
                string TelLMName = _childList[2].InnerText;             // 联系人
                string TelLMHandSet = _childList[3].InnerText;          // 手机
                string TelLMtel = _childList[4].InnerText;              // 固话
                string TelLMQQ = _childList[5].InnerText;               // QQ
                string TelLMEmail = _childList[6].InnerText;            // 邮箱
                string TelLMBirthday = _childList[7].InnerText;         // 生日
                string TelLMDuty = _childList[8].InnerText;             // 职务

                // TelCode, contact name and mobile number are required. A whitespace-only value
                // counts as missing and gives 02.
                if( telCode.Trim().Length == 0 || TelLMName.Trim().Length == 0 || TelLMHandSet.Trim().Length == 0)
                {
                    return "02";
                }

                // The trailing select @@IDENTITY returns the identity value created by the insert
                // in the same batch, so the new contact's key comes back through ExecuteScalar.
                string Sql_InsertTerminalPerson = "insert into t_b_TerminalLinkMan (TelCode, TelLMName, TelLMHandSet, TelLMtel, TelLMQQ, TelLMEmail, TelLMBirthday, TelLMDuty) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}');select @@IDENTITY";
                string sql = string.Format(Sql_InsertTerminalPerson, SqlText(telCode), SqlText(TelLMName), SqlText(TelLMHandSet), SqlText(TelLMtel), SqlText(TelLMQQ), SqlText(TelLMEmail), SqlText(TelLMBirthday), SqlText(TelLMDuty));

                object result = AosySql.ExecuteScalar(sql);
                if (result != null)
                {
                    // A key that int.Parse cannot read throws and ends in 02. A key of zero or
                    // less gives 0, and so does a null result.
                    if (int.Parse(result.ToString()) > 0)
                    {
                        return result.ToString();
                    }
                    else
                    {
                        return "0";
                    }
                }
                else
                {
                    return "0";
                }

            }
            catch (Exception)
            {
                return "02";
            }
        }
        #endregion

        #region 修改通行机联系人
        /// <summary>
        /// 修改通行机联系人
        /// </summary>
        /// <param name="nodeList">请求XML</param>
        /// <returns>结果</returns>
        public static string UpdateTerminalPerson(XmlNodeList nodeList)
        {
            try
            {
                XmlNodeList _childList = nodeList[0].ChildNodes;
                string SysCode = _childList[0].InnerText; 
                string telCode = _childList[1].InnerText;               // 通行机编码
                string TelLMName = _childList[2].InnerText;             // 联系人
                string TelLMHandSet = _childList[3].InnerText;          // 手机
                string TelLMtel = _childList[4].InnerText;              // 固话
                string TelLMQQ = _childList[5].InnerText;               // QQ
                string TelLMEmail = _childList[6].InnerText;            // 邮箱
                string TelLMBirthday = _childList[7].InnerText;         // 生日
                string TelLMDuty = _childList[8].InnerText;             // 职务

                // At least one of SysCode or TelCode must be non-blank, and name and mobile are
                // both required; otherwise 02.
                if ((SysCode.Trim().Length == 0 && telCode.Trim().Length == 0) || TelLMName.Trim().Length == 0 || TelLMHandSet.Trim().Length == 0)
                {
                    return "02";
                }

                string sql = "";
                // A SysCode selects a row of t_b_TerminalLinkMan. Without one, the key contact
                // stored on the terminal row is updated instead; ListTerminalPerson shows that
                // contact with an empty SysCode.
                if (SysCode.Trim().Length != 0)
                {
                    string Sql_UpdateTerminalPerson = "update t_b_TerminalLinkMan set TelLMName='{0}', TelLMHandSet='{1}', TelLMtel='{2}', TelLMQQ='{3}', TelLMEmail='{4}', TelLMBirthday='{5}', TelLMDuty='{6}' where SysCode = '{7}'";
                    sql = string.Format(Sql_UpdateTerminalPerson, SqlText(TelLMName), SqlText(TelLMHandSet), SqlText(TelLMtel), SqlText(TelLMQQ), SqlText(TelLMEmail), SqlText(TelLMBirthday), SqlText(TelLMDuty), SqlText(SysCode));
                }
                else
                {
                    string Sql_UpdateTer = "update t_b_terminal set KeyUser='{0}',KeyUserTel='{1}',KeyTel='{2}',keyQQ='{3}',KeYEmail='{4}',keyBirthday='{5}',keyDuty='{6}' where TelCode = '{7}'";
                    sql = string.Format(Sql_UpdateTer, SqlText(TelLMName), SqlText(TelLMHandSet), SqlText(TelLMtel), SqlText(TelLMQQ), SqlText(TelLMEmail), SqlText(TelLMBirthday), SqlText(TelLMDuty), SqlText(telCode));
                }
                if (AosySql.ExecuteforBool(sql))
                {
                    // Echoes the request's SysCode, which is empty when the terminal's own key
                    // contact was updated.
                    return "<SysCode>" + SecurityElement.Escape(SysCode) + "</SysCode>";
                }
                else
                {
                    return "0";
                }

            }
            catch (Exception)
            {
                return "02";
            }
        }
        #endregion

        #region 通行机联系人列表
        /// <summary>
        /// 通行机联系人列表
        /// </summary>
        /// <param name="nodeList">请求XML</param>
        /// <returns>结果</returns>
        public static string ListTerminalPerson(XmlNodeList nodeList)
        {
            try
            {
                XmlNodeList _childList = nodeList[0].ChildNodes;
                string telcode = _childList[0].InnerText.Trim();             // 通行机编码

                // A blank TelCode returns 02 without querying.
                if (telcode.Trim().Length != 0)
                {
                    // Two result sets come back: first the extra contacts of the terminal, then
                    // the key-contact columns of the terminal row.
                    DataSet dataset = AosySql.ExecuteforDataSet("select * from t_b_TerminalLinkMan where TelCode = '" + SqlText(telcode) + "';select KeyUser,KeyUserTel,KeyTel,keyQQ,KeYEmail,keyBirthday,keyDuty from t_b_terminal where TelCode = '" + SqlText(telcode) + "'");
                    if (dataset != null && dataset.Tables.Count == 2)
                    {
                        string resultStr = "";
                        // The key contact is written first with an empty SysCode, which marks it
                        // as the terminal's own contact. It appears whenever the terminal row
                        // exists, even if all its fields are empty.
                        if (dataset.Tables[1].Rows.Count > 0)
                        {
                            resultStr = "<PersonList><SysCode></SysCode><TelLMName>" + SecurityElement.Escape(dataset.Tables[1].Rows[0]["KeyUser"].ToString()) + "</TelLMName>";
                            resultStr += "<TelLMHandSet>" + SecurityElement.Escape(dataset.Tables[1].Rows[0]["KeyUserTel"].ToString()) + "</TelLMHandSet>";
                            resultStr += "<TelLMtel>" + SecurityElement.Escape(dataset.Tables[1].Rows[0]["KeyTel"].ToString()) + "</TelLMtel>";
                            resultStr += "<TelLMQQ>" + SecurityElement.Escape(dataset.Tables[1].Rows[0]["keyQQ"].ToString()) + "</TelLMQQ>";
                            resultStr += "<TelLMEmail>" + SecurityElement.Escape(dataset.Tables[1].Rows[0]["KeYEmail"].ToString()) + "</TelLMEmail>";
                            resultStr += "<TelLMBirthday>" + SecurityElement.Escape(dataset.Tables[1].Rows[0]["keyBirthday"].ToString()) + "</TelLMBirthday>";
                            resultStr += "<TelLMDuty>" + SecurityElement.Escape(dataset.Tables[1].Rows[0]["keyDuty"].ToString()) + "</TelLMDuty>";
                            resultStr += "</PersonList>";
                        }

                        // Each extra contact follows with its SysCode, the key
                        // UpdateTerminalPerson needs to edit that row. With no terminal row and no
                        // contacts the reply is an empty string, not 03.
                        foreach (DataRow _row in dataset.Tables[0].Rows)
                        {
                            resultStr += "<PersonList><SysCode>" + SecurityElement.Escape(_row["SysCode"].ToString()) + "</SysCode><TelLMName>" + SecurityElement.Escape(_row["TelLMName"].ToString()) + "</TelLMName>";
                            resultStr += "<TelLMHandSet>" + SecurityElement.Escape(_row["TelLMHandSet"].ToString()) + "</TelLMHandSet>";
                            resultStr += "<TelLMtel>" + SecurityElement.Escape(_row["TelLMtel"].ToString()) + "</TelLMtel>";
                            resultStr += "<TelLMQQ>" + SecurityElement.Escape(_row["TelLMQQ"].ToString()) + "</TelLMQQ>";
                            resultStr += "<TelLMEmail>" + SecurityElement.Escape(_row["TelLMEmail"].ToString()) + "</TelLMEmail>";
                            resultStr += "<TelLMBirthday>" + SecurityElement.Escape(_row["TelLMBirthday"].ToString()) + "</TelLMBirthday>";
                            resultStr += "<TelLMDuty>" + SecurityElement.Escape(_row["TelLMDuty"].ToString()) + "</TelLMDuty>";
                            resultStr += "</PersonList>";
                        }

                        return resultStr;
                    }
                    else
                    {
                        return "03";
                    }
                }
                else
                {
                    return "02";
                }
            }
            catch (Exception)
            {
                return "02";
            }
        }
        #endregion

        #region 添加通行机售卖产品信息
        /// <summary>
        /// 添加通行机售卖产品信息
        /// </summary>
        /// <param name="nodeList">请求XML</param>
        /// <returns>结果</returns>
        public static string AddTermProduct(XmlNodeList nodeList)
        {
            try
            {
                List<string> _sqlList = new List<string>();
                // Only direct children named TermProduct are read. Each one holds TelCode at
                // position 0 and the product code at position 1.
                XmlNodeList productList = nodeList[0].SelectNodes("TermProduct");

                for (int i = 0; i < productList.Count; i++)
                {
                    string telCode = productList[i].ChildNodes[0].InnerText;
                    string productCode = productList[i].ChildNodes[1].InnerText;

                    _sqlList.Add("insert into t_o_terminalProduct(TelCode,protID) values ('" + SqlText(telCode) + "','" + SqlText(productCode) + "')");
                }

                // A request with no TermProduct elements returns 02 without touching the database.
                if (_sqlList.Count > 0)
                {
                    int rows = AosySql.ExecuteListSQL(_sqlList);
                    if (rows > 0)
                    {
                        // The element carries the count returned by ExecuteListSQL, not the ID of
                        // an inserted row.
                        return "<productID>" + rows + "</productID>";
                    }
                    else
                    {
                        return "0";
                    }
                }
                else
                {
                    return "02";
                }
            }
            catch (Exception)
            {
                return "02";
            }
        }
        #endregion

        #region 删除通行机售卖产品信息
        /// <summary>
        /// 删除通行机售卖产品信息
        /// </summary>
        /// <param name="nodeList">请求XML</param>
        /// <returns>结果</returns>
        public static string DelTermProduct(XmlNodeList nodeList)
        {
            try
            {
                XmlNodeList _childList = nodeList[0].ChildNodes;
                string id = _childList[0].InnerText;                // 记录ID

                try
                {
                    // int.Parse only checks that the id is an integer; the request text, not the
                    // parsed number, goes into the SQL. A non-integer id or a failing delete gives
                    // 02, while a request that cannot be read gives 01.
                    int.Parse(id);

                    string sql = "delete from t_o_terminalProduct where id = '" + id + "'";

                    if (AosySql.ExecuteforBool(sql))
                    {
                        // Echoes the requested id on success.
                        return "<productID>" + id + "</productID>";
                    }
                    else
                    {
                        return "0";
                    }
                }
                catch (Exception)
                {
                    return "02";
                }
            }
            catch (Exception)
            {
                return "01";
            }
        }
        #endregion

        #region 查询通行机售卖的产品列表
        /// <summary>
        /// 查询通行机售卖的产品列表
        /// </summary>
        /// <param name="nodeList">XML请求</param>
        /// <returns>结果</returns>
        public static string ListTerminalProduct(XmlNodeList nodeList)
        {
            // This read is outside the try, so a null list or a missing first node throws to the
            // caller instead of returning 02.
            XmlNodeList _childList = nodeList[0].ChildNodes;
            try
            {
                string telCode = _childList[0].InnerText;           // 通行机编码

                // The left join keeps links whose product row is missing; ProductName is then
                // empty.
                string sql = "SELECT t.id, t.TelCode, t.protID,p.ProductName FROM   t_o_terminalProduct as t LEFT OUTER JOIN t_b_Product as p ON t.protID = p.id where t.TelCode = '" + SqlText(telCode) + "'";

                DataSet dataset = AosySql.ExecuteforDataSet(sql);

                // A terminal with no linked products returns 03.
                if (dataset != null && dataset.Tables[0].Rows.Count > 0)
                {
                    string resultStr = "";
                    foreach(DataRow _row in dataset.Tables[0].Rows)
                    {
                        resultStr += "<product>";
                        // id is the key of the link row, which is the value DelTermProduct
                        // expects. productCode carries protID.
                        resultStr += "<id>" + SecurityElement.Escape(_row["id"].ToString()) + "</id>";
                        resultStr += "<productCode>" + SecurityElement.Escape(_row["protID"].ToString()) + "</productCode>";
                        resultStr += "<ProductName>" + SecurityElement.Escape(_row["ProductName"].ToString()) + "</ProductName>";
                        resultStr += "</product>"; 
                    }
                    return resultStr;
                }
                else
                {
                    return "03";
                }
            }
            catch (Exception)
            {
                return "02";
            }
        }
        #endregion
    }
}
