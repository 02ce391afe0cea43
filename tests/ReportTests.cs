/*
 * Checks the direct sales, group sales, weekly commission, unilevel, renewal, points and ISC
 * report pages. Each test logs in a seeded pair of accounts through LoggedIn from WalletMembers
 * and writes history rows for them directly. It then opens a report, chooses account and period
 * through postbacks, and reads the rendered grid with Grid. The instance field holds one session
 * per test, since xUnit creates a new instance for each test. Week tests add a weekhst row for a
 * week, even one with zero amounts, before picking that week.
 */
using System;
using System.Linq;
using Xunit;
using static Dashboard.Tests.WalletMembers;

namespace Dashboard.Tests
{
    public class ReportTests
    {
        readonly WebFormClient web = new WebFormClient();
        /// <summary>
        /// Two Mondays a week apart; rows dated Week2 check that reports for Week1 leave other
        /// weeks out.
        /// </summary>
        static readonly DateTime Week1 = new DateTime(2023, 3, 6), Week2 = new DateTime(2023, 3, 13);

        /// <summary>A weekhst row of account idno for a week, earned on member from's registration.</summary>
        static void Week(DateTime week, string idno, string from, decimal dsc, decimal gsc)
        {
            // Gross is dsc plus gsc, tax a tenth of gross and net nine tenths: dsc 1000 and gsc 0
            // give 1000, 100 and 900. The refno is R plus the from ID, and the period runs from
            // week to six days later.
            Db.Exec("INSERT INTO weekhst (refno, idno, primaryid, datefrom, dateto, svrdate, amt, dsc, gsc, grosscomm, wtax, netcomm, iscancel, isexpired) " +
                    "VALUES (@r, @i, @i, @f, @t, @f, @g, @dsc, @gsc, @g, @w, @n, 0, 0)",
                    "@r", "R" + from, "@i", idno, "@f", week, "@t", week.AddDays(6), "@dsc", dsc, "@gsc", gsc,
                    "@g", dsc + gsc, "@w", (dsc + gsc) / 10, "@n", (dsc + gsc) * 0.9m);
        }

        /// <summary>Picks the account, then the week (both post back).</summary>
        void Pick(string page, string idno, DateTime week)
        {
            // Each dropdown change goes as its own postback with that dropdown as the event
            // target, the account before the week.
            web.Get(page);
            web.Post(null, F("ddlaccounts", idno), "ddlaccounts");
            web.Post(null, F("ddlPeriodCovered", week.ToString("M/d/yyyy")), "ddlPeriodCovered");
        }

        [Fact]
        public void DirectSalesReportTotalsTheChosenWeek()
        {
            var ids = LoggedIn(web, "D");
            Week(Week1, ids[0], ids[1], 0, 0);
            foreach (var row in new[] { Tuple.Create(Week1, 1000m), Tuple.Create(Week1, 250.5m), Tuple.Create(Week2, 300m) })
                Db.Exec("INSERT INTO DSC (idno, datefrom, svrdate, refno, member_idno, member_name, pkagecod, amt, iscancel) VALUES (@i, @f, @f, @r, @m, 'DOWNLINE', 'STARTER', @a, 0)",
                        "@i", ids[0], "@f", row.Item1, "@r", "R" + ids[1], "@m", ids[1], "@a", row.Item2);
            Pick("dsc_report.aspx", ids[0], Week1);
            var rows = Grid(web.Html, "gv_commission");
            // Expects a header, the two Week1 rows and a total row; the Week2 row of 300 is left
            // out, so the total is 1000 plus 250.50, shown as 1,250.50.
            Assert.Equal(4, rows.Count);
            Assert.Equal("STARTER PACKAGE", rows[1][5]);
            Assert.Equal("1,250.50", rows[3][6]);
        }

        [Fact]
        public void DirectSalesReportOfAccountWithoutRowsSaysSo()
        {
            var ids = LoggedIn(web, "D");
            Week(Week1, ids[0], ids[1], 0, 0);
            // ids[1] has no DSC rows, so the page shows its message and the grid yields no rows at
            // all, not even a header.
            Pick("dsc_report.aspx", ids[1], Week1);
            Assert.Equal("No Record Found!", web.Text("lblMsg"));
            Assert.Empty(Grid(web.Html, "gv_commission"));
        }

        [Fact]
        public void GroupSalesReportTakesAmountFromWeekHistory()
        {
            var ids = LoggedIn(web, "G");
            Week(Week1, ids[0], ids[1], 0, 480);
            foreach (var week in new[] { Week1, Week2 })
                Db.Exec("INSERT INTO pairpts (idno, datefrom, svrdate, refno, member_idno, grp_a, grp_b, begbal_a, begbal_b, curbal_a, curbal_b, endbal_a, endbal_b, pairs, fifth, netpairs, begbal, endbal, levelno, rollupno, isflushout, iscancel) " +
                        "VALUES (@i, @f, @f, @r, @m, 3, 2, 1, 0, 2, 2, 1, 0, 2, 0, 2, 0, 0, 1, 0, 0, 0)",
                        "@i", ids[0], "@f", week, "@r", "R" + ids[1], "@m", ids[1]);
            // The account is preselected (no placeholder), so picking the week is enough.
            web.Get("gsc_report.aspx");
            // Both dropdown values go in one postback, with the period as the event target.
            web.Post(null, F("ddlaccounts", ids[0], "ddlPeriodCovered", Week1.ToString("M/d/yyyy")), "ddlPeriodCovered");
            var rows = Grid(web.Html, "gv_commission");
            // A header, the one Week1 pairpts row and a total row; the Week2 entry is left out.
            // The 480.00 in column 17 matches the gsc written to weekhst.
            Assert.Equal(3, rows.Count);
            Assert.Equal("MEMBER " + ids[1], rows[1][4]);
            Assert.Equal("480.00", rows[2][17]);
        }

        [Fact]
        public void WeeklyCommissionTotalsEachColumn()
        {
            var ids = LoggedIn(web, "K");
            Week(Week1, ids[0], ids[0], 1000, 0);
            Week(Week1, ids[0], ids[1], 0, 500);
            Week(Week2, ids[0], ids[1], 300, 0);
            Pick("weeklycommission.aspx", ids[0], Week1);
            var rows = Grid(web.Html, "gv_commission");
            // Week1 holds two weekhst rows, 1000 direct and 500 group, so the total row reads
            // 1,500.00 gross, 150.00 tax and 1,350.00 net; the Week2 row of 300 is left out.
            Assert.Equal(4, rows.Count);
            Assert.Equal(new[] { "Direct Sales", "Group Sales" }, new[] { rows[1][5], rows[2][5] });
            Assert.Equal(new[] { "1,000.00", "500.00", "1,500.00", "150.00", "1,350.00" }, rows[3].Skip(6).ToArray());
        }

        [Fact]
        public void UnilevelReportTotalsOverrideOfThePeriod()
        {
            var ids = LoggedIn(web, "U");
            foreach (var month in new[] { new DateTime(2023, 1, 1), new DateTime(2023, 2, 1) })
                Db.Exec("INSERT INTO monthst (idno, datefrom, dateto, netcomm, iscancel) VALUES (@i, @f, @t, 0, 0)", "@i", ids[0], "@f", month, "@t", month.AddMonths(1).AddDays(-1));
            foreach (var row in new[] { Tuple.Create(1, 120.5m, 1), Tuple.Create(2, 79.5m, 1), Tuple.Create(1, 10m, 2) })
                Db.Exec("INSERT INTO grpsales (idno, datefrom, svrdate, levelno, rollupno, refno, itmcod, baseval, qty, comm_rate, [override], iscancel) VALUES (@i, @f, @f, @l, 0, @r, 'ITEM001', 500, 1, 0.1, @o, 0)",
                        "@i", ids[0], "@f", new DateTime(2023, row.Item3, 1), "@l", row.Item1, "@r", "R" + ids[1], "@o", row.Item2);
            web.Get("uni_report.aspx");
            // Only the two January grpsales rows fall in the period, so their overrides of 120.5
            // and 79.5 give the 200.00 in the total row; the February row of 10 is left out.
            web.Post("btnSubmit", F("ddlaccounts", ids[0], "ddlPeriodCovered", "1/1/2023"));
            var rows = Grid(web.Html, "gv_unilevelhst");
            Assert.Equal(4, rows.Count);
            Assert.Equal("PRODUCT A", rows[1][5]);
            Assert.Equal("200.00", rows[3][9]);
        }

        [Fact]
        public void RenewalReportListsRenewalsWithTotal()
        {
            var ids = LoggedIn(web, "N");
            foreach (var year in new[] { 2022, 2023 })
                Db.Exec("INSERT INTO member_renewal (idno, refno, renewal_date, expire_date, trandesc, pkagecod, amt, trandate) VALUES (@i, @r, @d, @e, 'RENEWAL', 'STARTER', 1500, @d)",
                        "@i", ids[1], "@r", "N" + year + ids[1], "@d", new DateTime(year, 1, 1), "@e", new DateTime(year + 1, 1, 1));
            web.Get("renewal_report.aspx");
            web.Post(null, F("ddlaccounts", ids[1]), "ddlaccounts");
            var rows = Grid(web.Html, "gv_renewal");
            // A header, two renewal rows with 2023 listed first, and a total row of 3,000.00;
            // switching to ids[0], which has no renewals, brings the no-record message.
            Assert.Equal(4, rows.Count);
            Assert.Equal("N2023" + ids[1], rows[1][3]);
            Assert.Equal("3,000.00", rows[3][6]);
            web.Post(null, F("ddlaccounts", ids[0]), "ddlaccounts");
            Assert.Equal("No Record Found!", web.Text("lblMsg"));
        }

        [Fact]
        public void PointsReportShowsEachOptionAndTotals()
        {
            var ids = LoggedIn(web, "T");
            foreach (var pv in new[] { Tuple.Create("R", 0, 2880m, 1), Tuple.Create("R", 203, -1440m, 2), Tuple.Create("P", 0, 4320m, 3) })
                Db.Exec("INSERT INTO wallet_pv (idno, refno, trandate, trantype, trandesc, amt, use_as, iscancel) VALUES (@i, @r, @d, @t, 'PV', @a, @u, 0)",
                        "@i", ids[0], "@r", "V" + ids[0], "@d", new DateTime(2023, 1, pv.Item4), "@t", pv.Item2, "@a", pv.Item3, "@u", pv.Item1);
            foreach (var pv in new[] { Tuple.Create(201, 7200m), Tuple.Create(100, 1440m) })
                Db.Exec("INSERT INTO wallet_pv_p (idno, refno, trandate, trantype, trandesc, amt, iscancel) VALUES (@i, @r, @d, @t, 'PV', @a, 0)",
                        "@i", ids[0], "@r", "V" + ids[0], "@d", new DateTime(2023, 2, 1), "@t", pv.Item1, "@a", pv.Item2);
            web.Get("pts_report.aspx");
            web.Post(null, F("ddlaccounts", ids[0]), "ddlaccounts");
            Assert.Equal(new[] { "1", "6", "7" }, new[] { web.Text("lblrpts"), web.Text("lblppts"), web.Text("totpts") });
            Assert.Equal(5, Grid(web.Html, "gv_wallethistory").Count);
            // Each option change posts back and filters the history to two rows, whose
            // descriptions are listed after the header.
            web.Post(null, F("ddloption", "1"), "ddloption");
            Assert.Equal(new[] { "FIFTH PAIR RENEWAL POINTS", "ACCOUNT RENEWAL" }, Grid(web.Html, "gv_wallethistory").Skip(1).Select(r => r[2]));
            web.Post(null, F("ddloption", "2"), "ddloption");
            Assert.Equal(new[] { "FIFTH PAIR PRODUCT POINTS", "PRODUCT PURCHASE" }, Grid(web.Html, "gv_wallethistory").Skip(1).Select(r => r[2]));
        }

        [Fact]
        public void IscReportShowsUnderTheMaster()
        {
            // Only checks that the page renders its title after login; no report rows are seeded.
            LoggedIn(web, "I");
            web.Get("isc_report.aspx");
            Assert.Contains("ISC report", web.Html);
        }
    }
}
