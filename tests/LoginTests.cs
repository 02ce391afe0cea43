/*
 * Logs in through index.aspx with the seeded account, once with its password and once with a wrong
 * one, and checks where the browser ends up.
 */
using Xunit;

namespace Dashboard.Tests
{
    public class LoginTests
    {
        [Fact]
        public void SeededUserLogsInAndLandsOnAnnouncement()
        {
            var web = new WebFormClient();
            web.Login("admin", "admin123");
            Assert.Contains("announcement.aspx", web.Url);
        }

        [Fact]
        public void WrongPasswordShowsMessage()
        {
            var web = new WebFormClient();
            web.Login("admin", "wrong");
            Assert.Contains("index.aspx", web.Url);
            Assert.Equal("Invalid user name / password", web.Text("lblMsg"));
        }
    }
}
