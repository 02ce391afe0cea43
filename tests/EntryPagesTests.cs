/*
 * Drives the running site through WebFormClient to check the pages a member reaches after logging
 * in. Each test seeds member_h, web_users, memos and the commission tables directly with Db before
 * making any request. NewMember creates a fresh account and logs it in on its own client, so every
 * test has its own session. Account adds further accounts under the same primaryid, which fills
 * the home page's account grid. Tests that add a memo delete it in finally, because every member
 * sees the memos and a leftover one would change what later logins show.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Dashboard.Tests
{
    /// <summary>The pages a member sees right after logging in: Main.Master, announcement, Memo, home, the view switcher.</summary>
    public class EntryPagesTests
    {
        /// <summary>
        /// Shared by all tests of the class for IDs and memo subjects; the seven-digit range keeps
        /// each ID at eight characters including its letter prefix.
        /// </summary>
        static readonly Random random = new Random();


        /// <summary>A member account (member_h) under primaryid, activated on mdate.</summary>
        static void Account(string primaryid, string idno, string recip, DateTime mdate, bool getFlag = true)
        {
            // svrdate, mdate and bdate all take mdate, while expdate is two years from today. So
            // an account only expires when a test updates it afterwards. codedidno holds the MD5
            // of idno, the same coding web_users gets in NewMember.
            Db.Exec("INSERT INTO member_h (primaryid, idno, svrdate, mdate, expdate, bdate, fname, sname, mname, recip, endbal_a, endbal_b, codedidno, get_flag) " +
                    "VALUES (@p, @i, @d, @d, @e, @d, @f, 'Tester', '', @r, 10, 20, @c, @g)",
                    "@p", primaryid, "@i", idno, "@d", mdate, "@e", DateTime.Today.AddYears(2), "@f", "Ed" + idno, "@r", recip, "@c", Db.Md5(idno), "@g", getFlag);
        }

        /// <summary>A new member with a web login (user name = idno, password "pw"), logged in.</summary>
        static WebFormClient NewMember(out string idno)
        {
            idno = "E" + random.Next(1000000, 9999999);
            Account(idno, idno, "Tester, Ed", DateTime.Today);
            // usrname is the idno itself, and codedusrname and codedpword are the MD5 of idno and
            // of "pw". Login below sends that same pair in plain form.
            Db.Exec("INSERT INTO web_users (isactive, idno, usrname, codedidno, codedusrname, codedpword) VALUES (1, @i, @i, @c, @c, @w)",
                    "@i", idno, "@c", Db.Md5(idno), "@w", Db.Md5("pw"));
            var web = new WebFormClient();
            web.Login(idno, "pw");
            return web;
        }

        static string NewMemo(DateTime trandate)
        {
            string subject = "Memo E" + random.Next(1000000, 9999999);
            // The filename comes from the subject with each space turned into an underscore plus a
            // .png suffix; the tests expect that name in the memo's image URL.
            Db.Exec("INSERT INTO memos (memoid, trandate, subject, [filename], stat, isdeleted, memo_type) VALUES (@m, @t, @s, @f, 1, 0, 1)",
                    "@m", random.Next(1000, 30000), "@t", trandate, "@s", subject, "@f", subject.Replace(' ', '_') + ".png");
            return subject;
        }

        /// <summary>The cells of the last row (the footer) of a grid.</summary>
        static List<string> FooterCells(string html, string grid)
        {
            // Matches the first table whose id ends in the grid name after any number of word_
            // prefixes, as in nested ASP.NET client IDs. The lazy .*? stops at that table's first
            // closing tag.
            string table = Regex.Match(html, "<table[^>]*id=\"(?:\\w+_)*" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            var rows = Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline);
            var cells = new List<string>();
            // The last tr is taken as the footer. Each td's inner HTML is kept with only its
            // whitespace trimmed, so callers compare cells that hold plain text.
            foreach (Match c in Regex.Matches(rows[rows.Count - 1].Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline))
                cells.Add(c.Groups[1].Value.Trim());
            return cells;
        }

        [Fact]
        public void MainMasterSendsVisitorWithoutSessionToLogin()
        {
            var web = new WebFormClient();
            web.Get("isc_report.aspx"); // a page whose only guard is its master's
            Assert.Contains("index.aspx?msg=nullaccount2", web.Url);
        }

        [Fact]
        public void MainMasterShowsFirstName()
        {
            string idno;
            var web = NewMember(out idno);
            web.Get("isc_report.aspx");
            // Account sets fname to a prefix plus idno, so the label shows this member's unique
            // first name rather than one left by another test.
            Assert.Equal("Ed" + idno, web.Text("lblname"));
        }

        [Fact]
        public void PageIsServedAtItsNameWithoutExtension()
        {
            string idno;
            var web = NewMember(out idno);
            // The page is requested without .aspx; it must keep that extensionless URL and still
            // render the master page's name label.
            web.Get("isc_report");
            Assert.EndsWith("/isc_report", web.Url);
            Assert.Equal("Ed" + idno, web.Text("lblname"));
        }

        [Fact]
        public void AnnouncementAsksForTermsOnceThenShowsLatestMemo()
        {
            // A far-future trandate makes this memo the latest one, whatever other memos the table
            // holds.
            string memo = NewMemo(new DateTime(2099, 1, 1));
            try
            {
                string idno;
                var web = NewMember(out idno);
                // A member who has not yet accepted the terms lands on announcement.aspx, which
                // shows the terms first.
                Assert.Contains("announcement.aspx", web.Url);
                Assert.Equal("Terms and Conditions", web.Text("lbltitle"));
                Assert.Contains("Membership is personal", web.Text("lbltac"));

                // Accepting the terms posts back, and the same page then shows the newest memo,
                // with an image URL built from the underscored filename.
                web.Post("btnsubmit");
                Assert.Equal(memo, web.Text("lbltitle"));
                Assert.Contains("https://portal.example/images/memos/" + memo.Replace(' ', '_') + ".png", web.Html);

                // A second login skips the terms and shows the memo straight away. member_memo
                // holds exactly one memo_type 0 row for this member, so acceptance is stored once
                // rather than once per login.
                web.Login(idno, "pw");
                Assert.Equal(memo, web.Text("lbltitle"));
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT count(*) FROM member_memo WHERE idno=@i AND memo_type=0", "@i", idno)));

                web.Post("btnclose");
                Assert.EndsWith("home.aspx", web.Url);
            }
            finally
            {
                // Runs even when an assert fails, so the far-future memo never outlives the test.
                Db.Exec("DELETE FROM memos WHERE subject=@s", "@s", memo);
            }
        }

        [Fact]
        public void MemoListsMemosAndShowsTerms()
        {
            string memo = NewMemo(DateTime.Today);
            try
            {
                string idno;
                var web = NewMember(out idno);
                web.Get("Memo.aspx");
                // gv_memo lists the memo, and its link points at the image under the memos folder
                // by the same underscored file name.
                Assert.Contains(memo, web.Text("gv_memo"));
                Assert.Contains("href=\"https://portal.members.example/images/memos/" + memo.Replace(' ', '_') + ".png\"", web.Html);

                // A postback that changes ddlmemotype to 1 switches the page to the terms text.
                web.Post(null, new Dictionary<string, string> { { "ddlmemotype", "1" } }, "ddlmemotype");
                Assert.Contains("Membership is personal", web.Text("lbltac"));
            }
            finally
            {
                Db.Exec("DELETE FROM memos WHERE subject=@s", "@s", memo);
            }
        }

        [Fact]
        public void HomeShowsTotalsWeekAndAccounts()
        {
            string idno;
            var web = NewMember(out idno);
            // The second account reuses the digits with an F prefix and has the first account as
            // its primaryid, so both appear in the home page's account grid.
            string second = "F" + idno.Substring(1);
            Account(idno, second, "Tester, Second", DateTime.Today);
            // grosscomm is dsc + gsc, and netcomm is that minus a wtax of 10. The two rows below
            // therefore give a gross of 150 with a net of 140, and a gross of 200 with a net of
            // 190.
            const string week = "INSERT INTO weekhst (primaryid, idno, datefrom, dateto, dsc, gsc, grosscomm, wtax, netcomm, iscancel, isexpired) " +
                                "VALUES (@p, @i, @f, @t, @d, @g, @d + @g, 10, @d + @g - 10, 0, 0)";
            Db.Exec(week, "@p", idno, "@i", idno, "@f", new DateTime(2031, 1, 6), "@t", new DateTime(2031, 1, 12), "@d", 100m, "@g", 50m);
            Db.Exec(week, "@p", idno, "@i", second, "@f", new DateTime(2031, 1, 13), "@t", new DateTime(2031, 1, 19), "@d", 200m, "@g", 0m);
            Db.Exec("INSERT INTO monthst (idno, datefrom, dateto, netcomm, iscancel) VALUES (@i, @f, @t, 30, 0)",
                    "@i", second, "@f", new DateTime(2031, 1, 1), "@t", new DateTime(2031, 1, 31));
            Db.Exec("INSERT INTO profit_wallet (idno, amt, iscancel) VALUES (@i, 500, 0)", "@i", idno);
            Db.Exec("INSERT INTO profit_wallet (idno, amt, iscancel) VALUES (@i, 250, 0)", "@i", second);

            web.Get("home.aspx");
            // Totals across both accounts: dsc 100 + 200 = 300, gsc 50 + 0 = 50, the monthly
            // netcomm 30, and gross 300 + 50 + 30 = 380.
            Assert.Equal("300.00", web.Text("lbldsccomm"));
            Assert.Equal("50.00", web.Text("lblgrpcomm"));
            Assert.Equal("30.00", web.Text("lblunicomm"));
            Assert.Equal("380.00", web.Text("lblgrosscomm"));
            Assert.Contains("Tester, Second", web.Text("gv_accounts"));
            // In the account grid's footer, cell 5 equals the two weeks' grosscomm, 150 + 200 =
            // 350, and cell 8 equals the two wallets, 500 + 250 = 750.
            var footer = FooterCells(web.Html, "gv_accounts");
            Assert.Equal("350.00", footer[5]);
            Assert.Equal("750.00", footer[8]);

            // Choosing the first week in ddlweeklycomm fills gv_weeklycomm with that week alone:
            // its 150.00 gross, and not the second account's later week.
            web.Post(null, new Dictionary<string, string> { { "ddlweeklycomm", "1/6/2031" } }, "ddlweeklycomm");
            string grid = web.Text("gv_weeklycomm");
            Assert.Contains("1/6/2031 To 1/12/2031", grid);
            Assert.Contains("150.00", grid);
            Assert.DoesNotContain("1/13/2031", grid);
        }

        [Fact]
        public void HomeGivesAccountActivatedOn1900AYearToExpire()
        {
            string idno;
            var web = NewMember(out idno);
            // This account has get_flag false, and its mdate and expdate are both the same old
            // date. The grid is expected to show a date one year after that, not the stored
            // expiry.
            Account(idno, "G" + idno.Substring(1), "Tester, Old", new DateTime(1900, 1, 1), false);
            Db.Exec("UPDATE member_h SET expdate=@d WHERE idno=@i", "@d", new DateTime(1900, 1, 1), "@i", "G" + idno.Substring(1));
            web.Get("home.aspx");
            Assert.Contains("1/1/1901", web.Text("gv_accounts"));
        }
    }
}
