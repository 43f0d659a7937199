/*
 * Serves the phones over HTTP. Main creates the session list, listens on the configured URL and
 * passes each request to a thread-pool worker, which reads the posted XML, gets the answer from
 * HandleRequest and writes it back as UTF-8. GetResult parses the request, lets Login through
 * without a session, looks every other command's SessionId up in the shared SessionList.hsTable
 * and dispatches on Command. Unreadable XML and unknown commands answer 01, a missing session
 * answers 04 and any exception from a handler answers 02. A successful Login adds a session keyed
 * by a new GUID.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using WORK.INI;

namespace RalsaTec
{
    /// <summary>
    /// 服务入口: answers the phones' XML requests posted to Data.ini [Server] Url.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // Created before any request is served; SessionListTests expect a new SessionList to
            // remove sessions whose LastLoginDate is twenty or more minutes old.
            new SessionList();
            string url = new INIFile().IniReadValue("Server", "Url");
            HttpListener listener = new HttpListener();
            // HttpListener rejects a prefix that does not end in a slash, so the configured Url
            // needs one.
            listener.Prefixes.Add(url);
            listener.Start();
            Console.WriteLine("Back end listening on " + url);
            // GetContext blocks until the next request arrives, so Main never returns. context is
            // a fresh variable on each pass, so each queued worker answers its own request.
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(delegate { Answer(context); });
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            string request;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                request = reader.ReadToEnd();
            }
            byte[] body = Encoding.UTF8.GetBytes(HandleRequest(request));
            context.Response.ContentType = "text/xml; charset=utf-8";
            // The length must be set before the first write; Close then completes the response.
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// 处理请求: takes the request XML, returns the response XML.
        /// </summary>
        public static string HandleRequest(string requestXml)
        {
            return "<Response><Result>" + GetResult(requestXml) + "</Result></Response>";
        }

        private static string GetResult(string requestXml)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // Malformed input, such as an unclosed Request and Command, throws here and
                // answers 01 before any session is checked.
                doc.LoadXml(requestXml);
            }
            catch (XmlException)
            {
                return "01";                                                    // 请求解析异常
            }
            XmlNode commandNode = doc.SelectSingleNode("/Request/Command");
            XmlNode sessionNode = doc.SelectSingleNode("/Request/SessionId");
            // A missing Command becomes the empty string, so it still needs a valid session and
            // then reaches the default 01.
            string command = commandNode == null ? "" : commandNode.InnerText.Trim();
            XmlNodeList nodeList = doc.SelectNodes("/Request/Body");
            try
            {
                if (command == "Login")
                {
                    return Login(nodeList);
                }
                // Hashtable's indexer gives null for an unknown key, so a missing SessionId
                // element, an unknown session or an expired one all answer 04. Login is tested
                // before this step because it has no session yet.
                UserInfo model = sessionNode == null ? null : (UserInfo)SessionList.hsTable[sessionNode.InnerText.Trim()];
                if (model == null)
                {
                    return "04";                                                // 会话不存在或已过期
                }
                switch (command)
                {
                    case "GetNeedSynInfo": return SynInformationReq.GetNeedSynInfo(nodeList, model);
                    case "AddTerminal": return TerminalReq.AddTerminal(nodeList, model);
                    case "GetOneTerminal": return TerminalReq.GetOneTerminal(nodeList);
                    case "UpdateTerminal": return TerminalReq.UpdateTerminal(nodeList);
                    case "ListTerminal": return TerminalReq.ListTerminal(nodeList, model);
                    case "AddTerminalPerson": return TerminalReq.AddTerminalPerson(nodeList);
                    case "UpdateTerminalPerson": return TerminalReq.UpdateTerminalPerson(nodeList);
                    case "ListTerminalPerson": return TerminalReq.ListTerminalPerson(nodeList);
                    case "AddTermProduct": return TerminalReq.AddTermProduct(nodeList);
                    case "DelTermProduct": return TerminalReq.DelTermProduct(nodeList);
                    case "ListTerminalProduct": return TerminalReq.ListTerminalProduct(nodeList);
                    // Unlisted commands, such as Logout, answer 01 even with a valid session.
                    default: return "01";
                }
            }
            catch (Exception)
            {
                return "02";
            }
        }

        private static string Login(XmlNodeList nodeList)
        {
            UserInfo model = LoginReq.CheckUserInfo(nodeList);
            // CheckUserInfo reports failure through UserName. The login tests expect 001 for a
            // wrong or empty name or password and for a second phone, 02 for client version 0.9,
            // and 01 for a body without the version field.
            if (model.UserName == "01" || model.UserName == "02" || model.UserName == "001")
            {
                return model.UserName;
            }
            // Stored as DateTime.Now.ToString(), the same format SessionListTests use to age
            // sessions.
            model.LastLoginDate = DateTime.Now.ToString();
            string sessionId = Guid.NewGuid().ToString();
            SessionList.hsTable[sessionId] = model;
            return "<SessionId>" + sessionId + "</SessionId>";
        }
    }
}
