/*
 * Drives the member site's wallet pages over HTTP and checks the rows they write to the database.
 * WalletMembers seeds each test's own data: random IDs, a primary member with a second account
 * under it, a web login and wallet rows. It also parses input values and grid rows out of the
 * returned HTML. Each test logs in through its own client and seeds a balance. It then steps
 * through a page's postbacks in the order the page needs and checks labels, grids and database
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static Dashboard.Tests.WalletMembers;

namespace Dashboard.Tests
{
    /// <summary>Members for the wallet and report tests: a primary account with a web login and accounts under it.</summary>
    static class WalletMembers
    {
        static readonly Random rnd = new Random();

        /// <summary>
        /// Random is not thread-safe and xUnit may run test classes at the same time, so calls are
        /// locked; the number always has seven digits.
        /// </summary>
        public static string NewId(string prefix) { lock (rnd) return prefix + rnd.Next(1000000, 9999999); }


        /// <summary>Adds a member_h row: idno, its primary id, refno R+idno, registered at the given minute.</summary>
        public static void Add(string idno, string primaryid, int minute = 0)
        {
            // The coded ID is the MD5 of the idno; dates sit on one fixed day shifted by the
            // minute offset, and expiry is a year from now.
            Db.Exec("INSERT INTO member_h (refno, primaryid, old_primaryid, codedidno, idno, sname, fname, mname, recip, svrdate, mdate, paydate, expdate, bdate, pkagecod, pts, grp, isterminated) " +
                    "VALUES (@refno, @p, @p, @c, @i, 'TEST', @i, 'M', @recip, @d, @d, @d, @exp, @d, 'STARTER', 100, 1, 0)",
                    "@refno", "R" + idno, "@p", primaryid, "@c", Db.Md5(idno), "@i", idno, "@recip", "MEMBER " + idno,
                    "@d", new DateTime(2023, 1, 1).AddMinutes(minute), "@exp", DateTime.Now.AddYears(1));
        }

        /// <summary>A primary account and a second one under it, logged in; returns [primary, second].</summary>
        public static string[] LoggedIn(WebFormClient web, string prefix)
        {
            string p = NewId(prefix), s = NewId(prefix);
            Add(p, p, 0);
            Add(s, p, 1);
            Db.Exec("INSERT INTO member_o (refno, idno, mobile_countrycode, mobileno, isverified) VALUES (@r, @i, '63', '09170000001', 1)", "@r", "R" + p, "@i", p);
            // The coded user name is the MD5 of the lower-cased ID, matching the lower-cased name
            // used to log in next; the password is stored as the MD5 of pw.
            Db.Exec("INSERT INTO web_users (refno, idno, codedidno, usrname, codedusrname, codedpword, isactive) VALUES (@r, @i, @c, @u, @cu, @cp, 1)",
                    "@r", "R" + p, "@i", p, "@c", Db.Md5(p), "@u", p, "@cu", Db.Md5(p.ToLower()), "@cp", Db.Md5("pw"));
            web.Login(p.ToLower(), "pw");
            return new[] { p, s };
        }

        public static void Wallet(string idno, string refno, int trantype, decimal amt, decimal wtax = 0, decimal fee = 0)
        {
            // Net is the amount less tax and fee, so 1000, 100 and 50 give 850; a debit passes all
            // three as negatives, so -1000, -100 and -50 give -850.
            Db.Exec("INSERT INTO profit_wallet (refno, idno, datefrom, dateto, svrdate, trandate, commtyp, trantype, trandesc, amt, process_fee, wtax, netamt, orig_amt, iscancel) " +
                    "VALUES (@r, @i, @d, @d, @d, @d, 'BIN', @t, @desc, @a, @f, @w, @n, @a, 0)",
                    "@r", refno, "@i", idno, "@d", new DateTime(2023, 1, 2), "@t", trantype, "@desc", "TRAN " + trantype,
                    "@a", amt, "@f", fee, "@w", wtax, "@n", amt - wtax - fee);
        }

        /// <summary>The value of a text box.</summary>
        public static string Value(string html, string id) =>
            Regex.Match(Regex.Match(html, "<input[^>]*name=\"[^\"]*" + id + "\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;

        /// <summary>Form fields from control ID / value pairs.</summary>
        public static Dictionary<string, string> F(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>The rows of a grid (header first, footer last), each as its cells' texts.</summary>
        public static List<string[]> Grid(string html, string id)
        {
            // The id only has to end the attribute, which allows a naming-container prefix; the
            // lazy match stops at the first closing table tag.
            var table = Regex.Match(html, "<table[^>]*id=\"[^\"]*" + id + "\".*?</table>", RegexOptions.Singleline).Value;
            return Regex.Matches(table, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => Regex.Matches(r.Value, "<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>", "")).Trim()).ToArray())
                .ToList();
        }
    }

    public class WalletTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own client and cookie
        /// session.
        /// </summary>
        readonly WebFormClient web = new WebFormClient();

        /// <summary>Opens wallet.aspx, picks the account and the cheque pick-up; returns the reference number given.</summary>
        string ChequeFor(string idno)
        {
            web.Get("wallet.aspx");
            // Each step posts the form the previous response returned, so the account is chosen
            // before the transaction type; the reference number is read from the page that the
            // last postback returns.
            web.Post(null, F("ddlaccounts", idno), "ddlaccounts");
            web.Post(null, F("ddlTransactionType", "200"), "ddlTransactionType");
            return Value(web.Html, "txtReferenceNo");
        }

        [Fact]
        public void ChequeWithdrawalWritesDebitAndSendsSms()
        {
            var ids = WalletMembers.LoggedIn(web, "W");
            WalletMembers.Wallet(ids[0], "C" + ids[0], 100, 2000);
            string refno = ChequeFor(ids[0]);
            // The confirmation shows 10% tax and a fee of 50, so 1000 − 100 − 50 leaves 850 net.
            web.Post("btnSubmit", F("txtAmount", "1000"));
            Assert.Equal("100.00", web.Text("lblConfirmWTax"));
            Assert.Equal("50.00", web.Text("lblConfirmProcessingFee"));
            Assert.Equal("850.00", web.Text("lblConfirmNetAmount"));
            web.Post("btnConfirm");
            Assert.Contains("home.aspx", web.Url);
            // The debit row keeps the gross -1000 as amt and -850 as netamt, under the reference
            // number the page gave.
            Assert.Equal(-850m, Convert.ToDecimal(Db.Scalar("SELECT netamt FROM profit_wallet WHERE refno=@r AND idno=@i AND amt=-1000 AND trantype=200", "@r", refno, "@i", ids[0])));
            // The recorded SMS text must name the net amount and the primary's ID.
            Assert.Contains("850.00 for ID " + ids[0], Db.SmsLog());
        }

        [Fact]
        public void WithdrawalBelowMinimumOrAboveBalanceIsRefused()
        {
            var ids = WalletMembers.LoggedIn(web, "W");
            WalletMembers.Wallet(ids[0], "C" + ids[0], 100, 600);
            ChequeFor(ids[0]);
            web.Post("btnSubmit", F("txtAmount", "400"));
            Assert.Equal("Minimum encashment is 500.00 pesos", web.Text("lblMsg"));
            web.Post("btnSubmit", F("txtAmount", "700"));
            Assert.Equal("Insuficient fund...", web.Text("lblMsg"));
            // 400 is below the minimum and 700 exceeds the 600 balance; the single row left is the
            // seeded credit, so neither refused attempt wrote anything.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT count(*) FROM profit_wallet WHERE idno=@i", "@i", ids[0])));
        }

        [Fact]
        public void WithExpiryEnforcedAValidAccountShowsItsBalance()
        {
            var ids = WalletMembers.LoggedIn(web, "W");
            WalletMembers.Wallet(ids[0], "C" + ids[0], 100, 600);
            // Adds a status row with trantype 13 and stat 1; the finally block removes it even
            // when an assert fails, so later tests run without it.
            Db.Exec("INSERT INTO system_status (trantype, stat) VALUES (13, 1)");
            try
            {
                web.Get("wallet.aspx");
                web.Post(null, F("ddlaccounts", ids[0]), "ddlaccounts");
                Assert.Equal("600.00", Value(web.Html, "txtAvailableBalance"));
            }
            finally
            {
                Db.Exec("DELETE FROM system_status WHERE trantype=13");
            }
        }

        [Fact]
        public void TransferMovesFundsToOwnAccount()
        {
            var ids = WalletMembers.LoggedIn(web, "W");
            WalletMembers.Wallet(ids[0], "C" + ids[0], 100, 2000);
            web.Get("wallet_transfer.aspx");
            Assert.Equal("2,000.00", Value(web.Html, "txtAvailableBalance"));
            web.Post(null, F("ddlDestinationIDNumber", ids[1]), "ddlDestinationIDNumber");
            web.Post("btnSubmit", F("txtAmount", "300", "txtRemarks", "to second"));
            string debit = web.Text("lblConfirmReferenceNo"), credit = web.Text("lblTransferReferenceNo");
            web.Post("btnConfirm");
            Assert.Equal("Fund Transfer Successful...", web.Text("lblMessageSuccess"));
            // The debit is -300 with trantype 300, flagged as transferred, and it points at the
            // second account and at the credit's reference number shown on the confirmation.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT count(*) FROM profit_wallet WHERE refno=@r AND idno=@i AND amt=-300 AND trantype=300 AND istransferred=1 AND tx_idno=@d AND tx_refno=@c",
                "@r", debit, "@i", ids[0], "@d", ids[1], "@c", credit)));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT count(*) FROM profit_wallet WHERE refno=@c AND idno=@d AND amt=300 AND trantype=301", "@c", credit, "@d", ids[1])));
        }

        [Fact]
        public void TransferToSameAccountIsRefused()
        {
            var ids = WalletMembers.LoggedIn(web, "W");
            WalletMembers.Wallet(ids[0], "C" + ids[0], 100, 2000);
            web.Get("wallet_transfer.aspx");
            web.Post("btnSubmit", F("ddlDestinationIDNumber", ids[0], "txtAmount", "300"));
            Assert.Equal("Invalid Transfer Fund", web.Text("lblMsg"));
        }

        [Fact]
        public void StatementShowsRunningBalance()
        {
            var ids = WalletMembers.LoggedIn(web, "W");
            WalletMembers.Wallet(ids[0], "C" + ids[0], 100, 2000);
            // A debit of 1000 with 100 tax and 50 fee, all passed as negatives, so its net is
            // -850.
            WalletMembers.Wallet(ids[0], "E" + ids[0], 200, -1000, -100, -50);
            web.Get("wallet_details.aspx");
            web.Post(null, F("ddlaccounts", ids[0]), "ddlaccounts");
            var rows = WalletMembers.Grid(web.Html, "gv_wallethistory");
            // Row 0 is the header. From the fifth cell on, the debit row shows amount, tax, fee,
            // net and a balance of 2000 − 1000 = 1000, which follows the amount and not the net.
            Assert.Equal(new[] { "-1,000.00", "-100.00", "-50.00", "-850.00", "1,000.00" }, rows[2].Skip(4).ToArray());
            // Cell 8 is the balance column: 2000 after the seeded credit.
            Assert.Equal("2,000.00", rows[1][8]);
            // An ID missing from the list is posted directly, and the page answers with an error.
            web.Post(null, F("ddlaccounts", "NON"), "ddlaccounts");
            Assert.Equal("Invalid Account", web.Text("lblMsg"));
        }

        [Fact]
        public void PointsWalletStatementShowsRunningBalance()
        {
            var ids = WalletMembers.LoggedIn(web, "W");
            foreach (var amt in new[] { 1440m, -720m })
                Db.Exec("INSERT INTO wallet_pv_p (idno, refno, trandate, trantype, trandesc, amt, iscancel) VALUES (@i, @r, @d, 201, 'PV', @a, 0)",
                        "@i", ids[1], "@r", "P" + ids[1], "@d", new DateTime(2023, 2, 1), "@a", amt);
            web.Get("walletpv_details.aspx");
            // The points rows belong to the second account, not to the logged-in primary.
            web.Post(null, F("ddlaccounts", ids[1]), "ddlaccounts");
            var rows = WalletMembers.Grid(web.Html, "gv_wallethistory");
            Assert.Equal(3, rows.Count);
            Assert.Equal(new[] { "1,440.00", "", "1,440.00" }, rows[1].Skip(3).ToArray());
            // From the fourth cell the columns are credit, debit and balance; 1440 − 720 leaves
            // 720.
            Assert.Equal(new[] { "", "-720.00", "720.00" }, rows[2].Skip(3).ToArray());
        }
    }
}
