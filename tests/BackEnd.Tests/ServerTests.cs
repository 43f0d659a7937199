/*
 * Tests the server from outside. The first test sends commands with a real session, an unknown one
 * and malformed XML, and checks the answer codes. The second starts Main itself and posts a login
 * over real HTTP to a free local port. The constructor calls Reset, so each test starts from a
 * clean database.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RalsaTec;
using WORK.INI;
using Xunit;
using static BackEnd.Tests.TestSupport;

namespace BackEnd.Tests
{
    public class ServerTests
    {
        public ServerTests() => Reset();

        [Fact]
        public void LoginGivesASessionThatIsThenAccepted()
        {
            string session = LoginAs("12");

            Assert.True(Guid.TryParse(session, out _));
            // A valid session reaches the handler. The 03 is ListTerminalProduct's own answer for
            // a terminal with no products.
            Assert.Equal("03", Send("ListTerminalProduct", session, Body("T1")));
            // A well-formed GUID that is not in the table is refused with 04.
            Assert.Equal("04", Send("ListTerminalProduct", Guid.NewGuid().ToString(), Body("T1")));
            Assert.Equal("01", Send("Logout", session, Body()));
            // The whole wrapper is checked here: malformed XML still yields a complete Response
            // whose Result is 01.
            Assert.Equal("<Response><Result>01</Result></Response>", Program.HandleRequest("<Request><Command>"));
        }

        [Fact]
        public async Task MainAnswersALoginPostedOverHttp()
        {
            AddUser("u1", "p", "u1", "12");
            // Binding to port 0 lets the system choose a free port; the probe is stopped so that
            // HttpListener can take the port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var ini = new INIFile();
            string url = ini.IniReadValue("Server", "Url");
            // Main reads its URL from Data.ini, so the test points it at the free port and
            // restores the old value in finally.
            ini.IniWriteValue("Server", "Url", "http://127.0.0.1:" + port + "/");
            try
            {
                // Main loops forever, so it runs on a background thread that does not keep the
                // test process alive.
                new Thread(() => Program.Main(new string[0])) { IsBackground = true }.Start();
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                var request = "<Request><Command>Login</Command><SessionId></SessionId><Body>" + Body("u1", "p", "IMEI-1", "1.0") + "</Body></Request>";
                string answer = null;
                // The listener starts on another thread, so a refused connection is retried every
                // 100 ms, up to 50 times, before answer stays null.
                for (int i = 0; i < 50 && answer == null; i++)
                {
                    try
                    {
                        var content = new StringContent(request, Encoding.UTF8, "text/xml");
                        var response = await client.PostAsync("http://127.0.0.1:" + port + "/", content);
                        answer = await response.Content.ReadAsStringAsync();
                    }
                    catch (HttpRequestException)
                    {
                        await Task.Delay(100);
                    }
                }
                Assert.StartsWith("<Response><Result><SessionId>", answer);
            }
            finally
            {
                ini.IniWriteValue("Server", "Url", url);
            }
        }
    }
}
