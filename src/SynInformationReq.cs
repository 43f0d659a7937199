/*
 * Compares the ids a caller already holds for five kinds of reference data against the rows the
 * database currently returns for the user, and builds an XML fragment of change records.
 * GetNeedSynInfo reads a last-sync time from the request and runs one batched query whose five
 * result sets line up by index with the five sections. It handles each section the same way: ids
 * sent by the caller are matched and removed from their table, then whatever rows remain are
 * reported. In each record, SynType 2 marks an item changed since the last sync, 3 an id the
 * database no longer returns, and 0 an item the caller lacks. The codes "02" and "03" are returned
 * instead of XML on failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Xml;
using LQ_MSEC.DbUtility;
using WORK.INI;

namespace RalsaTec
{
    public class SynInformationReq
    {
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted literal of a DataTable.Select
        /// filter expression; no other character is changed.
        /// </summary>
        private static string FilterLiteral(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// nodeList[0] is the request element: its first child holds the last sync time, and its
        /// lineInfo, terminalTypeInfo, dealerInfo, benpin and jingpin children hold the ids the
        /// caller has. Any of these sections may be absent, in which case every matching database
        /// row is reported as type 0.
        /// </summary>
        public static string GetNeedSynInfo(XmlNodeList nodeList, UserInfo model)
        {
            string lineXML = "";
            string TelTypeXML = "";
            string dealerXML = "";
            string benpinXML = "";
            string jingpinXML = "";
            string lastSynTime = "1900-01-01 00:00:00";
            XmlNodeList xmList;
            try
            {
                // An empty node list, or a request element with no children, throws here and is
                // reported as "02" before any database work is done.
                xmList = nodeList[0].ChildNodes;
                lastSynTime = xmList[0].InnerText;
            }
            catch (Exception)
            {
                return "02";//根据传输数据不能完成同步请求
            }
            // The statements are joined with semicolons into one batch, and their order fixes the
            // table indices used below: 0 is lines, 1 is terminal types with state '1', 2 is
            // dealers, and 3 and 4 are the product and vie queries appended next.
            string query = PowerCommon.getLineQuery(model.UserRole, model.UserArea, model.UserInc, model.BusLeCode, model.UserOffice) + ";select TelTypeCode,TelTypeName,createdate from t_b_TerminalType where state = '1' ;" +
                PowerCommon.getDealerQuery(model.UserRole, model.UserArea, model.UserInc, model.BusLeCode, model.UserOffice,model.UserName);


            // A null, empty or whitespace-only office leaves the product and vie queries
            // unfiltered by office. Otherwise both are limited to that office, with its quotes
            // doubled for the SQL literal.
            if (model.UserOffice != null && model.UserOffice.Trim().Length > 0)
            {
                string office = model.UserOffice.Replace("'", "''");
                query += ";select a.ProductCode,b.ProductName,b.CreateDate from t_b_Product_Detailed as a left outer join t_b_Product as b on a.ProductCode = b.id where a.OfficeCode = '" + office + "' and a.state = 1";
                query += ";select a.VieId,b.ProductName,b.CreateDate from t_b_vie_Detailed as a left outer join t_b_vie as b on a.VieId = b.id where a.OfficeCode = '" + office + "' and a.state = 1";
            }
            else
            {
                query += ";select a.ProductCode,b.ProductName,b.CreateDate from t_b_Product_Detailed as a left outer join t_b_Product as b on a.ProductCode = b.id where  a.state = 1";
                query += ";select a.VieId,b.ProductName,b.CreateDate from t_b_vie_Detailed as a left outer join t_b_vie as b on a.VieId = b.id where  a.state = 1";

            }

            // A null DataSet counts as a failed query and yields "03".
            DataSet ds = AosySql.ExecuteforDataSet(query);
            if (ds != null)
            {
                XmlNodeList linenodes = nodeList[0].SelectNodes("lineInfo");
                for (int i = 0; i < linenodes.Count; i++)
                {
                    // Only the first matching row is used, even if the table holds several rows
                    // with this code.
                    DataRow[] tmpLineDrs = ds.Tables[0].Select("linecode='" + FilterLiteral(linenodes[i].InnerText) + "'");
                    if (tmpLineDrs != null && tmpLineDrs.Length > 0)
                    {
                        // The row counts as changed only when its createDate is strictly later
                        // than the last sync time. An equal or earlier date emits nothing for a
                        // matched id.
                        if (DateTime.Compare(DateTime.Parse(tmpLineDrs[0]["createDate"].ToString()), DateTime.Parse(lastSynTime)) > 0)
                        {
                            lineXML = lineXML + "<lineInfo><SynId>" + SecurityElement.Escape(tmpLineDrs[0]["linecode"].ToString().Trim()) +
                             "</SynId><SynType>2</SynType><SynName>" + SecurityElement.Escape(tmpLineDrs[0]["lineName"].ToString().Trim()) +
                             "</SynName></lineInfo>";
                        }
                        // Removing the matched row lets the trailing loop report only rows the
                        // caller did not send. If an id is sent twice, the second lookup finds no
                        // row and that id is reported as type 3.
                        ds.Tables[0].Rows.Remove(tmpLineDrs[0]);
                        ds.Tables[0].AcceptChanges();
                    }
                    else
                    {
                        // The client's own text is echoed back, escaped, as the id to delete.
                        lineXML = lineXML + "<lineInfo><SynId>" + SecurityElement.Escape(linenodes[i].InnerText) + "</SynId><SynType>3</SynType></lineInfo>";
                    }
                }
                // Example: the caller sends A and B, and the table holds A and C. A is matched and
                // removed, and is type 2 only if newer. B gets type 3, and C is left here and
                // reported as type 0.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    lineXML = lineXML + "<lineInfo><SynId>" + SecurityElement.Escape(ds.Tables[0].Rows[i]["linecode"].ToString().Trim())
                        + "</SynId><SynType>0</SynType><SynName>" + SecurityElement.Escape(ds.Tables[0].Rows[i]["lineName"].ToString().Trim())
                        + "</SynName></lineInfo>";
                }

                // Terminal types, dealers and both product sections repeat the line steps against
                // tables 1 to 4, each with its own id and name columns.
                XmlNodeList terminalnodes = nodeList[0].SelectNodes("terminalTypeInfo");
                for (int i = 0; i < terminalnodes.Count; i++)
                {
                    DataRow[] tmpTerminalDrs = ds.Tables[1].Select("TelTypeCode='" + FilterLiteral(terminalnodes[i].InnerText) + "'");
                    if (tmpTerminalDrs != null && tmpTerminalDrs.Length > 0)
                    {
                        if (DateTime.Compare(DateTime.Parse(tmpTerminalDrs[0]["createDate"].ToString()), DateTime.Parse(lastSynTime)) > 0)
                        {
                            TelTypeXML = TelTypeXML + "<terminalTypeInfo><SynId>" + SecurityElement.Escape(tmpTerminalDrs[0]["TelTypeCode"].ToString().Trim()) +
                             "</SynId><SynType>2</SynType><SynName>" + SecurityElement.Escape(tmpTerminalDrs[0]["TelTypeName"].ToString().Trim()) +
                             "</SynName></terminalTypeInfo>";
                        }
                        ds.Tables[1].Rows.Remove(tmpTerminalDrs[0]);
                        ds.Tables[1].AcceptChanges();
                    }
                    else
                    {
                        TelTypeXML = TelTypeXML + "<terminalTypeInfo><SynId>" + SecurityElement.Escape(terminalnodes[i].InnerText) + "</SynId><SynType>3</SynType></terminalTypeInfo>";
                    }
                }
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    TelTypeXML = TelTypeXML + "<terminalTypeInfo><SynId>" + SecurityElement.Escape(ds.Tables[1].Rows[i]["TelTypeCode"].ToString().Trim())
                        + "</SynId><SynType>0</SynType><SynName>" + SecurityElement.Escape(ds.Tables[1].Rows[i]["TelTypeName"].ToString().Trim())
                        + "</SynName></terminalTypeInfo>";
                }


                XmlNodeList dealernodes = nodeList[0].SelectNodes("dealerInfo");
                for (int i = 0; i < dealernodes.Count; i++)
                {
                    // Dealers are matched on DlerCode, and their names are read from DlerName.
                    DataRow[] tmpDealerDrs = ds.Tables[2].Select("DlerCode='" + FilterLiteral(dealernodes[i].InnerText) + "'");
                    if (tmpDealerDrs != null && tmpDealerDrs.Length > 0)
                    {
                        if (DateTime.Compare(DateTime.Parse(tmpDealerDrs[0]["createDate"].ToString()), DateTime.Parse(lastSynTime)) > 0)
                        {
                            dealerXML = dealerXML + "<dealerInfo><SynId>" + SecurityElement.Escape(tmpDealerDrs[0]["DlerCode"].ToString().Trim()) +
                             "</SynId><SynType>2</SynType><SynName>" + SecurityElement.Escape(tmpDealerDrs[0]["DlerName"].ToString().Trim()) +
                             "</SynName></dealerInfo>";
                        }
                        ds.Tables[2].Rows.Remove(tmpDealerDrs[0]);
                        ds.Tables[2].AcceptChanges();
                    }
                    else
                    {
                        dealerXML = dealerXML + "<dealerInfo><SynId>" + SecurityElement.Escape(dealernodes[i].InnerText) + "</SynId><SynType>3</SynType></dealerInfo>";
                    }
                }
                for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                {
                    dealerXML = dealerXML + "<dealerInfo><SynId>" + SecurityElement.Escape(ds.Tables[2].Rows[i]["DlerCode"].ToString().Trim())
                        + "</SynId><SynType>0</SynType><SynName>" + SecurityElement.Escape(ds.Tables[2].Rows[i]["DlerName"].ToString().Trim())
                        + "</SynName></dealerInfo>";
                }


                // Same steps against table 3; the name and date come from the joined product row
                // and are empty when the join finds none, and such an item is not marked changed.
                XmlNodeList benpinnodes = nodeList[0].SelectNodes("benpin");
                for (int i = 0; i < benpinnodes.Count; i++)
                {
                    DataRow[] tmpBenpinDrs = ds.Tables[3].Select("ProductCode='" + FilterLiteral(benpinnodes[i].InnerText) + "'");
                    if (tmpBenpinDrs != null && tmpBenpinDrs.Length > 0)
                    {
                        if (!tmpBenpinDrs[0].IsNull("createDate") && DateTime.Compare(DateTime.Parse(tmpBenpinDrs[0]["createDate"].ToString()), DateTime.Parse(lastSynTime)) > 0)
                        {
                            benpinXML = benpinXML + "<benpin><SynId>" + SecurityElement.Escape(tmpBenpinDrs[0]["ProductCode"].ToString().Trim()) +
                             "</SynId><SynType>2</SynType><SynName>" + SecurityElement.Escape(tmpBenpinDrs[0]["ProductName"].ToString().Trim()) +
                             "</SynName></benpin>";
                        }
                        ds.Tables[3].Rows.Remove(tmpBenpinDrs[0]);
                        ds.Tables[3].AcceptChanges();
                    }
                    else
                    {
                        benpinXML = benpinXML + "<benpin><SynId>" + SecurityElement.Escape(benpinnodes[i].InnerText) + "</SynId><SynType>3</SynType></benpin>";
                    }
                }
                for (int i = 0; i < ds.Tables[3].Rows.Count; i++)
                {
                    // An unmatched product row whose join found no product still appears here, and
                    // its SynName is empty because a null column converts to an empty string.
                    benpinXML = benpinXML + "<benpin><SynId>" + SecurityElement.Escape(ds.Tables[3].Rows[i]["ProductCode"].ToString().Trim())
                        + "</SynId><SynType>0</SynType><SynName>" + SecurityElement.Escape(ds.Tables[3].Rows[i]["ProductName"].ToString().Trim())
                        + "</SynName></benpin>";
                }


                XmlNodeList jingpinnodes = nodeList[0].SelectNodes("jingpin");
                for (int i = 0; i < jingpinnodes.Count; i++)
                {
                    // Vie items are matched on VieId, and their names come from the joined t_b_vie
                    // row.
                    DataRow[] tmpJingpinDrs = ds.Tables[4].Select("VieId='" + FilterLiteral(jingpinnodes[i].InnerText) + "'");
                    if (tmpJingpinDrs != null && tmpJingpinDrs.Length > 0)
                    {
                        if (!tmpJingpinDrs[0].IsNull("createDate") && DateTime.Compare(DateTime.Parse(tmpJingpinDrs[0]["createDate"].ToString()), DateTime.Parse(lastSynTime)) > 0)
                        {
                            jingpinXML = jingpinXML + "<jingpin><SynId>" + SecurityElement.Escape(tmpJingpinDrs[0]["VieId"].ToString().Trim()) +
                             "</SynId><SynType>2</SynType><SynName>" + SecurityElement.Escape(tmpJingpinDrs[0]["ProductName"].ToString().Trim()) +
                             "</SynName></jingpin>";
                        }
                        ds.Tables[4].Rows.Remove(tmpJingpinDrs[0]);
                        ds.Tables[4].AcceptChanges();
                    }
                    else
                    {
                        jingpinXML = jingpinXML + "<jingpin><SynId>" + SecurityElement.Escape(jingpinnodes[i].InnerText) + "</SynId><SynType>3</SynType></jingpin>";
                    }
                }
                for (int i = 0; i < ds.Tables[4].Rows.Count; i++)
                {
                    jingpinXML = jingpinXML + "<jingpin><SynId>" + SecurityElement.Escape(ds.Tables[4].Rows[i]["VieId"].ToString().Trim())
                        + "</SynId><SynType>0</SynType><SynName>" + SecurityElement.Escape(ds.Tables[4].Rows[i]["ProductName"].ToString().Trim())
                        + "</SynName></jingpin>";
                }
                // The sections are joined in a fixed order with no enclosing root element. If
                // nothing needs syncing, the result is an empty string.
                return lineXML + TelTypeXML + dealerXML + benpinXML + jingpinXML;
            }
            else
            {
                return "03";//数据库查询失败
            }
        }
    }
}
