/*
 * Tests login both through LoginReq.CheckUserInfo and through the Login command, starting each
 * test from Reset. LoginBody parses a Request around the Body children, so CheckUserInfo gets the
 * same node list that GetResult passes it. The four fields are name, password, IMEI and client
 * version.
 */
using System.Xml;
using RalsaTec;
using Xunit;
using static BackEnd.Tests.TestSupport;

namespace BackEnd.Tests
{
    public class LoginTests
    {
        public LoginTests() => Reset();

        private static XmlNodeList LoginBody(params string[] children)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Request><Body>" + Body(children) + "</Body></Request>");
            return doc.SelectNodes("/Request/Body");
        }

        [Fact]
        public void CheckUserInfoAnswersRoleAndOfficeOrACode()
        {
            // The password and the office hold apostrophes, so the lookup must still match values
            // that contain quotes.
            AddUser("u1", "p'w", "u1", "12", "O'1");

            UserInfo user = LoginReq.CheckUserInfo(LoginBody("u1", "p'w", "IMEI-1", "1.0"));
            Assert.Equal("u1", user.UserName);
            Assert.Equal("12", user.UserRole);
            Assert.Equal("O'1", user.UserOffice);

            // A wrong password and a client version of 0.9 come back as codes in UserName, not as
            // an exception.
            Assert.Equal("001", LoginReq.CheckUserInfo(LoginBody("u1", "wrong", "IMEI-1", "1.0")).UserName);
            Assert.Equal("02", LoginReq.CheckUserInfo(LoginBody("u1", "p'w", "IMEI-1", "0.9")).UserName);
        }

        [Fact]
        public void FirstLoginBindsTheImeiAndAnotherPhoneIsRefused()
        {
            AddUser("u1", "p", "u1", "12");

            // The first login writes the phone's IMEI onto the user. The same IMEI may log in
            // again, while a second phone is refused with 001.
            Assert.StartsWith("<SessionId>", Send("Login", "", Body("u1", "p", "IMEI-1", "1.0")));
            Assert.Equal("IMEI-1", Scalar("select IMEI from t_b_user where UserName='u1'"));
            Assert.StartsWith("<SessionId>", Send("Login", "", Body("u1", "p", "IMEI-1", "1.0")));
            Assert.Equal("001", Send("Login", "", Body("u1", "p", "IMEI-2", "1.0")));
        }

        [Fact]
        public void EmptyNameOrPasswordAnswers001()
        {
            Assert.Equal("001", Send("Login", "", Body("", "p", "IMEI-1", "1.0")));
            Assert.Equal("001", Send("Login", "", Body("u1", "", "IMEI-1", "1.0")));
        }

        [Fact]
        public void UnreadableLoginBodyAnswers01()
        {
            // Three fields, with no version, make the body unreadable and answer 01.
            Assert.Equal("01", Send("Login", "", Body("u1", "p", "IMEI-1")));
        }
    }
}
