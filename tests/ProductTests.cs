/*
 * Tests the pages that track a member's items. Each test logs in a fresh member with two accounts
 * and seeds purchases into i_itemhist2 or cards into dealcard. It then drives the product and
 * inventory pages through postbacks and reads results from the GridView tables parsed by Grid.
 * Marks and transfers land in i_itemhist0, which the transfer tests query directly. xUnit creates
 * a new class instance for every test, so the web client that Mark works on is fresh each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Dashboard.Tests
{
    public class ProductTests
    {
        readonly WebFormClient web = new WebFormClient();

        static readonly Random rnd = new Random();


        /// <summary>A new member (ID K + 7 digits, name "MEMBER id") and a second account under it, logged in on web; returns both IDs.</summary>
        static string[] LoggedIn(WebFormClient web)
        {
            // The second ID swaps the K prefix for L on the same digits. Both rows share primaryid
            // p, and the second account's dates fall one minute after the first's.
            string p; lock (rnd) p = "K" + rnd.Next(1000000, 9999999);
            string[] ids = { p, "L" + p.Substring(1) };
            foreach (var i in ids)
                Db.Exec("INSERT INTO member_h (refno, primaryid, old_primaryid, codedidno, idno, sname, fname, mname, recip, svrdate, mdate, paydate, bdate, expdate, pkagecod, pts, grp, isterminated) " +
                        "VALUES (@r, @p, @p, @c, @i, 'TEST', @i, 'M', @n, @d, @d, @d, @d, @x, 'STARTER', 100, 1, 0)",
                        "@r", "R" + i, "@p", p, "@c", Db.Md5(i), "@i", i, "@n", "MEMBER " + i, "@d", new DateTime(2023, 1, 1, 0, i == p ? 0 : 1, 0), "@x", DateTime.Now.AddYears(1));
            // Only p gets a login. codedusrname hashes the lower-case ID, matching the lower-case
            // name that Login sends.
            Db.Exec("INSERT INTO web_users (refno, idno, codedidno, usrname, codedusrname, codedpword, isactive) VALUES (@r, @i, @c, @i, @cu, @cp, 1)",
                    "@r", "R" + p, "@i", p, "@c", Db.Md5(p), "@cu", Db.Md5(p.ToLower()), "@cp", Db.Md5("pw"));
            web.Login(p.ToLower(), "pw");
            return ids;
        }

        static Dictionary<string, string> F(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            // Reads the arguments as key, value pairs; a repeated key keeps its last value.
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>The rows of a grid (header first), each as its cells' texts.</summary>
        static List<string[]> Grid(string html, string id)
        {
            // The id only has to end in the given name, so container prefixes are allowed. The
            // rows include the header's th cells.
            var table = Regex.Match(html, "<table[^>]*id=\"[^\"]*" + id + "\".*?</table>", RegexOptions.Singleline).Value;
            return Regex.Matches(table, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => Regex.Matches(r.Value, "<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>", "")).Trim()).ToArray())
                .ToList();
        }

        /// <summary>A purchase of the seeded item ITEM001 (stored as a negative qty, trantype 200).</summary>
        static void Buy(string idno, string refno, int qty, DateTime date)
        {
            // qty is stored negative and netamt positive; for example, qty 5 gives -5 and 3000.
            Db.Exec("INSERT INTO i_itemhist2 (refno, iscancel, qty, itmcod, partic, selpri, netamt, idno, trandate, trantype) " +
                    "VALUES (@r, 0, @q, 'ITEM001', 'PRODUCT A', 600, @n, @i, @d, 200)",
                    "@r", refno, "@q", -qty, "@n", 600 * qty, "@i", idno, "@d", date);
        }

        /// <summary>On products_list: opens the item, submits qty with option 1 (own use) or 2 (to destination).</summary>
        void Mark(string qty, string option, string destination = "")
        {
            web.Get("products_list.aspx");
            web.Post("Button1");
            // With option 2, the marking-option postback comes first, so the destination field is
            // on the page before submit.
            if (option == "2")
                web.Post(null, F("ddlMarkingOptions", "2"), "ddlMarkingOptions");
            web.Post("btnSubmit", option == "2" ? F("txtQty", qty, "txtDestinationIDNumber", destination) : F("txtQty", qty));
        }

        [Fact]
        public void MarkAndTransferShowOnBothSides()
        {
            var a = LoggedIn(web)[0];
            var other = new WebFormClient();
            var b = LoggedIn(other)[0];
            Buy(a, "P" + a, 5, new DateTime(2024, 3, 1));
            // Of 5 bought, 1 is marked for own use and 2 are sent to b. Each step is confirmed,
            // and its reference is read from the confirmation.
            Mark("1", "1");
            web.Post("btnConfirm");
            string markRef = web.Text("lblReferenceNo");
            Mark("2", "2", b);
            web.Post("btnConfirm");
            string sendRef = web.Text("lblReferenceNo");
            // The transfer row in i_itemhist0 carries -2, with prev_idno a, idno b and status 2.
            Assert.Equal(-2, Convert.ToInt32(Db.Scalar("SELECT qty FROM i_itemhist0 WHERE refno=@r AND prev_idno=@a AND idno=@b AND item_statusid=2", "@r", sendRef, "@a", a, "@b", b)));
            web.Get("products_list.aspx");
            // The list shows 5 − 1 − 2 = 2 left in column 3.
            Assert.Equal("2", Grid(web.Html, "GridView1")[1][3]);
            web.Get("products_marked.aspx");
            // Rows are keyed by the reference in column 2. Columns 5 and 6 hold the sent and
            // own-use quantities, and column 7 the receiving member, so the own-use mark goes to a
            // itself.
            var marked = Grid(web.Html, "GridView1").Skip(1).ToDictionary(r => r[2], r => r[5] + "|" + r[6] + "|" + r[7]);
            Assert.Equal("|1|MEMBER " + a, marked[markRef]);
            Assert.Equal("2||MEMBER " + b, marked[sendRef]);
            web.Get("products_receive.aspx");
            // a receives only its own-use mark; b receives the transfer with item code, qty 2 and
            // a as the sender.
            Assert.Equal(new[] { markRef }, Grid(web.Html, "GridView1").Skip(1).Select(r => r[2]));
            other.Get("products_receive.aspx");
            var received = Grid(other.Html, "GridView1")[1];
            Assert.Equal(new[] { sendRef, "ITEM001", "2", "MEMBER " + a }, new[] { received[2], received[3], received[5], received[6] });
        }

        [Fact]
        public void TransferOfMoreThanHeldOrToUnknownIdIsRefused()
        {
            var a = LoggedIn(web)[0];
            var b = LoggedIn(new WebFormClient())[0];
            Buy(a, "P" + a, 3, new DateTime(2024, 3, 1));
            // Sending 4 when only 3 are held is refused. An ID with no member is then refused too:
            // no confirm button appears and nothing is written to i_itemhist0.
            Mark("4", "2", b);
            Assert.Equal("Insuficient Quantity!", web.Text("lblMsg"));
            web.Post("btnSubmit", F("txtQty", "1", "txtDestinationIDNumber", "K0000000"));
            Assert.Equal("ID Number not found!", web.Text("lblMsg"));
            Assert.DoesNotContain("btnConfirm", web.Html);
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT count(*) FROM i_itemhist0 WHERE prev_idno=@a", "@a", a)));
        }

        [Fact]
        public void ProductInventoryForAllDatesAndForARange()
        {
            var ids = LoggedIn(web);
            // Both purchases go to the second account and carry times of day. The later one falls
            // on the range's To day and must still be included.
            Buy(ids[1], "P1" + ids[1], 2, new DateTime(2024, 3, 1, 10, 0, 0));
            Buy(ids[1], "P2" + ids[1], 4, new DateTime(2024, 4, 15, 18, 0, 0));
            web.Get("product_inventory.aspx");
            web.Post("btnSubmit", F("ddlaccounts", ids[1]));
            Assert.Equal(new[] { "P1" + ids[1], "P2" + ids[1] }, Grid(web.Html, "gv_productlist").Skip(1).Select(r => r[2]));
            web.Post(null, F("ddloption", "2"), "ddloption");
            // Option 2 switches to a date range. Only the second purchase falls inside it, listed
            // with qty 4 and 4 × 600 = 2,400.00.
            web.Post("btnSubmit", F("txtFrom", "4/1/2024", "txtTo", "4/15/2024"));
            var rows = Grid(web.Html, "gv_productlist").Skip(1).ToList();
            Assert.Equal(new[] { "4/15/2024", "P2" + ids[1], "4", "2,400.00" }, new[] { rows.Single()[1], rows[0][2], rows[0][5], rows[0][6] });
            // A From value that is not a real calendar day is refused with the range message.
            web.Post("btnSubmit", F("txtFrom", "4/31/2024", "txtTo", "4/15/2024"));
            Assert.Equal("Invalid Date Ranged!", web.Text("lblMsg"));
        }

        [Fact]
        public void PackageInventoryListsRegisteredAndUnregisteredCards()
        {
            var me = LoggedIn(web)[0];
            // Adds two cards for this dealer, one not taken and one taken, a day apart; the
            // Registered column follows istaken.
            for (int taken = 0; taken < 2; taken++)
                Db.Exec("INSERT INTO dealcard (refno, activeno, pinno, idno, sname, fname, mname, ordate, dealerno, istaken, iscancel) " +
                        "VALUES (@r, '7777000000', '8880000', @i, 'REYES', 'ANA', 'B', @d, @me, @t, 0)",
                        "@r", "C" + taken + me, "@i", "N" + taken + me.Substring(2), "@d", new DateTime(2024, 2, 1 + taken), "@me", me, "@t", taken == 1);
            web.Get("package_inventory.aspx");
            web.Post("btnSubmit", F("ddlstatus", "1"));
            // Status 1 lists both cards, unregistered first. Status 3 lists only the taken card,
            // with the name built as last, first middle.
            Assert.Equal(new[] { "Unregistered", "Registered" }, Grid(web.Html, "gv_packagelist").Skip(1).Select(r => r[7]));
            web.Post("btnSubmit", F("ddlstatus", "3"));
            var row = Grid(web.Html, "gv_packagelist")[1];
            Assert.Equal(new[] { "C1" + me, "REYES, ANA B", "Registered" }, new[] { row[2], row[6], row[7] });
        }

        [Fact]
        public void PagesWithoutLogicShow()
        {
            LoggedIn(web);
            // Each page must render the shared panel at its own URL. forgotpassword is fetched on
            // a client that has not logged in.
            foreach (var page in new[] { "MyProducts", "MyProduct_History", "MyProduct_Transfer" })
            {
                web.Get(page + ".aspx");
                Assert.EndsWith(page + ".aspx", web.Url);
                Assert.Contains("pnl_main", web.Html);
            }
            Assert.Contains("<h2>Forgot password</h2>", new WebFormClient().Get("forgotpassword.aspx"));
        }
    }
}
