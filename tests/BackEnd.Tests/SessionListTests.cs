/*
 * Checks session expiry. After a new SessionList is created, entries 20 and 65 minutes old must
 * disappear and one 19 minutes old must stay; the loop polls every 100 ms, up to 50 times, until
 * one entry is left.
 */
using System;
using System.Threading;
using RalsaTec;
using Xunit;

namespace BackEnd.Tests
{
    public class SessionListTests
    {
        [Fact]
        public void SweeperDropsSessionsTwentyMinutesAfterLogin()
        {
            // The table is static and shared by all tests, so it is cleared first.
            SessionList.hsTable.Clear();
            SessionList.hsTable["fresh"] = new UserInfo { LastLoginDate = DateTime.Now.AddMinutes(-19).ToString() };
            SessionList.hsTable["old"] = new UserInfo { LastLoginDate = DateTime.Now.AddMinutes(-20).ToString() };
            SessionList.hsTable["hour"] = new UserInfo { LastLoginDate = DateTime.Now.AddMinutes(-65).ToString() };

            new SessionList();
            for (int i = 0; i < 50 && SessionList.hsTable.Count > 1; i++)
            {
                Thread.Sleep(100);
            }

            Assert.True(SessionList.hsTable.ContainsKey("fresh"));
            Assert.False(SessionList.hsTable.ContainsKey("old"));
            Assert.False(SessionList.hsTable.ContainsKey("hour"));
        }
    }
}
