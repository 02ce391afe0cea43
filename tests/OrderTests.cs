/*
 * Exercises the ordering pages end to end. Each test seeds its own member with member_h, member_o
 * and web_users rows, logs in, and steps through the page's views with postbacks. It then checks
 * the saved rows in member_i_order, member_p_order, tmp_or_details and member_order_payment, and
 * the SMS log. Grid rows and dropdown values are read out of the returned HTML with regular
 * expressions. Expected amounts follow from the seeded prices and, on order_product, from
 * item_discounts' rate for the member's account count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Dashboard.Tests
{
    /// <summary>order_product, beta_order_product, order_package and order_product_summary, through the running site,
    /// on the seed's branch 000, items ITEM001 (600.00) and ITEM002 (950.00), package STARTER (3500.00) and pay modes.</summary>
    public class OrderTests
    {
        /// <summary>
        /// Shared by every test. System.Random isn't thread-safe, so Digits takes a lock on it.
        /// </summary>
        static readonly Random random = new Random();

        static string Digits(int n)
        {
            lock (random)
            {
                // Builds the string one random digit at a time, so leading zeros survive; for
                // example, n = 3 can give 042.
                string s = "";
                while (s.Length < n) s += random.Next(10);
                return s;
            }
        }


        /// <summary>A member with a mobile number and a web login (user name = idno, password "pw"), logged in;
        /// with three accounts under it, so its member discount is item_discounts' row for head_count 3.</summary>
        static WebFormClient NewMember(out string idno, out string mobile, int accounts = 1)
        {
            idno = "O" + Digits(7);
            mobile = "9" + Digits(9);
            // The first account is the member itself. Each further one gets a Q ID under the same
            // primaryid, so accounts = 3 gives three accounts under one member.
            for (int i = 0; i < accounts; i++)
                Db.Exec("INSERT INTO member_h (primaryid, idno, refno, codedidno, fname, sname, mname, recip, svrdate, mdate, paydate, expdate, bdate) " +
                        "VALUES (@p, @i, @r, @c, 'Olga', 'Buyer', 'M', 'Olga M Buyer', @d, @d, @d, @e, @d)",
                        "@p", idno, "@i", i == 0 ? idno : "Q" + Digits(7), "@r", "OM" + Digits(13), "@c", Db.Md5(idno), "@d", DateTime.Today, "@e", DateTime.Today.AddYears(2));
            // The mobile number is stored without country code 63, which SmsTo adds back when
            // matching log lines.
            Db.Exec("INSERT INTO member_o (idno, mobile_countrycode, mobileno) VALUES (@i, '63', @m)", "@i", idno, "@m", mobile);
            Db.Exec("INSERT INTO web_users (isactive, idno, usrname, codedidno, codedusrname, codedpword) VALUES (1, @i, @i, @c, @c, @w)",
                    "@i", idno, "@c", Db.Md5(idno), "@w", Db.Md5("pw"));
            var web = new WebFormClient();
            web.Login(idno, "pw");
            return web;
        }

        /// <summary>The value of the option of a list whose text is text (list values keep the char columns' padding).</summary>
        static string Option(WebFormClient web, string list, string text)
        {
            // Finds the select whose name ends in $list, since ASP.NET prefixes names with their
            // containers. It then takes the value of the option whose text is exactly text. That
            // value is HTML-decoded but not trimmed, so padded values post back as rendered. A
            // missing option yields an empty string.
            string select = Regex.Match(web.Html, "<select[^>]*name=\"[^\"]*\\$" + list + "\".*?</select>", RegexOptions.Singleline).Value;
            return WebUtility.HtmlDecode(Regex.Match(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</option>").Groups[1].Value);
        }

        static int Rows(WebFormClient web, string grid)
        {
            // A grid without any td counts as 0 rows; otherwise every tr is counted, header and
            // footer included.
            string table = Regex.Match(web.Html, "<table[^>]*id=\"\\w*_" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            return Regex.Matches(table, "<td").Count == 0 ? 0 : Regex.Matches(table, "<tr").Count;
        }

        static List<string> SmsTo(string mobile)
        {
            var lines = new List<string>();
            // Each log line is treated as one message. Only lines whose num field is 63 followed
            // by this mobile number are kept, so other tests' messages are ignored.
            foreach (string line in Db.SmsLog().Split('\n'))
                if (line.Contains("\"num\":\"63" + mobile + "\"")) lines.Add(line);
            return lines;
        }

        /// <summary>Picks branch 000 and goes on to the items view of order_product or beta_order_product.</summary>
        static void ToItems(WebFormClient web, string page)
        {
            web.Get(page);
            // Selecting branch 000 posts back and fills in the branch details. The email label
            // confirms them before the test moves on to the items view.
            web.Post(null, new Dictionary<string, string> { { "ddlocation", "000" } }, "ddlocation");
            Assert.Equal("office@example.com", web.Text("lblemail"));
            web.Post("btnvv2");
        }

        static void Add(WebFormClient web, string item, int qty)
        {
            // Picks the item by its visible name through a ddlItem postback, then adds it with the
            // quantity. Each call adds a new cart line, even for an item already in the cart.
            web.Post(null, new Dictionary<string, string> { { "ddlItem", Option(web, "ddlItem", item) } }, "ddlItem");
            web.Post("btnAddItem", new Dictionary<string, string> { { "ddlqty", qty.ToString() } });
        }

        [Fact]
        public void OrderOfTwoItemsIsSavedAtMemberPriceUnderOneNumberWithOneSms()
        {
            // Makes sure a head_count 3 discount exists and reads its rate, so the expected prices
            // follow whatever the table holds.
            if (Convert.ToInt32(Db.Scalar("SELECT count(*) FROM item_discounts WHERE head_count=3")) == 0)
                Db.Exec("INSERT INTO item_discounts (head_count, discount1) VALUES (3, 0.2)");
            decimal rate = Convert.ToDecimal(Db.Scalar("SELECT discount1 FROM item_discounts WHERE head_count=3"));
            string idno, mobile;
            var web = NewMember(out idno, out mobile, 3);
            ToItems(web, "order_product.aspx");
            Add(web, "PRODUCT A", 2);
            Add(web, "PRODUCT B", 5);
            Add(web, "PRODUCT B", 1);
            // Leaves PRODUCT A × 2 and PRODUCT B × 1 in the cart.
            web.Post("ctl03\\$btnRemove");   // the second line (PRODUCT B × 5)
            Assert.Equal(4, Rows(web, "gv_itemlist"));   // header, two lines, footer
            web.Post("btnvv3");
            // The confirmation view shows the reference number that the saved lines must carry.
            string refno = web.Text("lblcrefno");
            web.Post("btnSubmit");

            Assert.Equal("Order Successfully Transacted!", web.Text("lblMsg"));
            // Member price is the list price less the rate, rounded to cents. With a rate of 0.2,
            // a = 480.00, b = 760.00 and total = 2 × 480 + 760 = 1720.00.
            decimal a = Math.Round(600m * (1 - rate), 2), b = Math.Round(950m * (1 - rate), 2), total = 2 * a + b;
            // Two rows, one per remaining cart line, both under the one refno.
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT count(*) FROM member_i_order WHERE idno=@i AND refno=@r", "@i", idno, "@r", refno)));
            Assert.Equal(a, Convert.ToDecimal(Db.Scalar("SELECT selpri FROM member_i_order WHERE idno=@i AND itmcod='ITEM001'", "@i", idno)));
            Assert.Equal(total, Convert.ToDecimal(Db.Scalar("SELECT sum(netamt) FROM member_i_order WHERE idno=@i AND refno=@r", "@i", idno, "@r", refno)));
            var sms = SmsTo(mobile);
            // Exactly one SMS is sent for the whole order, quoting the total to two decimals.
            Assert.Single(sms);
            Assert.Contains("Your product order was received.", sms[0]);
            Assert.Contains("Total " + total.ToString("0.00"), sms[0]);
        }

        [Fact]
        public void BetaOrderIsSavedAtListPriceWithoutSms()
        {
            string idno, mobile;
            var web = NewMember(out idno, out mobile);
            ToItems(web, "beta_order_product.aspx");
            Add(web, "PRODUCT A", 1);
            Add(web, "PRODUCT B", 2);
            web.Post("btnvv3");
            // The beta page gives no discount: 600 + 2 × 950 = 2500, shown with a thousands
            // separator.
            Assert.Equal("2,500.00", web.Text("lbltotal"));
            web.Post("btnSubmit");

            Assert.Equal("Order Successfully Transacted!", web.Text("lblMsg"));
            // Beta lines are saved with trantype 800 at the list selpri, and no SMS goes out.
            Assert.Equal(2500m, Convert.ToDecimal(Db.Scalar("SELECT sum(netamt) FROM member_i_order WHERE idno=@i AND trantype=800", "@i", idno)));
            Assert.Equal(950m, Convert.ToDecimal(Db.Scalar("SELECT selpri FROM member_i_order WHERE idno=@i AND itmcod='ITEM002'", "@i", idno)));
            Assert.Empty(SmsTo(mobile));
        }

        /// <summary>order_package up to the payment step: branch 000, package STARTER, a payment mode.</summary>
        static WebFormClient ToPayment(out string idno, out string mobile, out string refno)
        {
            var web = NewMember(out idno, out mobile);
            web.Get("order_package.aspx");
            web.Post(null, new Dictionary<string, string> { { "ddlocation", "000" } }, "ddlocation");
            web.Post("btnvv2");
            // The reference number is read from txtRefno's value attribute, which this pattern
            // expects to appear before its name attribute.
            refno = Regex.Match(web.Html, "value=\"(\\w+)\"[^>]*name=\"[^\"]*\\$txtRefno\"").Groups[1].Value;
            web.Post(null, new Dictionary<string, string> { { "ddlpackage", Option(web, "ddlpackage", "STARTER PACKAGE") } }, "ddlpackage");
            return web;
        }

        static Dictionary<string, string> Payment(WebFormClient web, string mode)
        {
            // Each call draws a new transaction number; the amount 3500 equals the STARTER package
            // price.
            return new Dictionary<string, string> { { "ddlPaymentMode", Option(web, "ddlPaymentMode", mode) }, { "txtTranno", "TR" + Digits(8) }, { "txtAmount", "3500" } };
        }

        [Fact]
        public void PackageOrderWithPaymentImageIsSavedWithSms()
        {
            string idno, mobile, refno;
            var web = ToPayment(out idno, out mobile, out refno);
            // The bytes are ASCII text containing the refno, so the file fetched back below can
            // only match this upload.
            byte[] image = Encoding.ASCII.GetBytes("JPEG " + refno);
            web.Post("btnUpload", Payment(web, "BANK DEPOSIT"), files: new Dictionary<string, Tuple<string, byte[]>> { { "FileUpload", Tuple.Create("slip.jpg", image) } });
            // Reads the src of the payment preview image, a relative path under images/payments.
            // The test then downloads it from the site root and compares it byte for byte.
            string src = Regex.Match(web.Html, "<img[^>]*id=\"\\w*img_payment\"[^>]*src=\"([^\"]*)\"").Groups[1].Value;
            Assert.StartsWith("images/payments/", src);
            Assert.Equal(image, new HttpClient().GetByteArrayAsync(WebFormClient.BaseUrl + src).Result);
            // A payment with an empty amount is refused before the valid one is added.
            var noAmount = Payment(web, "BANK DEPOSIT");
            noAmount["txtAmount"] = "";
            web.Post("btnAddPayment", noAmount);
            Assert.Equal("Invalid Transaction Number or Amount!", web.Text("lblMsg"));
            web.Post("btnAddPayment", Payment(web, "BANK DEPOSIT"));
            Assert.Equal("Payment Successfuly Saved!", web.Text("lblMsg"));
            // A name without a last name is refused. The retry sends only txtlname and leaves the
            // other fields as the form already holds them.
            web.Post("btnvv3", new Dictionary<string, string> {
                { "ddlpackageincl", Option(web, "ddlpackageincl", "PRODUCT A SET") }, { "txtfname", "Maria" }, { "txtmname", "S" }, { "txtlname", "" } });
            Assert.Equal("Invalid Customer Name!", web.Text("lblMsg"));
            web.Post("btnvv3", new Dictionary<string, string> { { "txtlname", "Reyes" } });
            Assert.Equal(refno, web.Text("lblcrefno"));
            web.Post("btnSubmit");

            Assert.Equal("Your Order Package Already Placed!", web.Text("lblMsg"));
            // The order row must carry the customer's first name, the dealer, package STARTER with
            // pkageid 1, and amount 3500.
            Assert.Equal("Maria", Db.Scalar("SELECT fname FROM member_p_order WHERE refno=@r AND dealer_idno=@i AND pkagecod='STARTER' AND pkageid=1 AND amt=3500", "@r", refno, "@i", idno).ToString().Trim());
            // The payment detail row for payid 2 keeps the uploaded file's name, and there is
            // exactly one payment row and one SMS quoting the total.
            Assert.EndsWith(Path.GetFileName(src), Db.Scalar("SELECT filepath FROM tmp_or_details WHERE orno=@r AND payid=2 AND amt=3500", "@r", refno).ToString());
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT count(*) FROM member_order_payment WHERE refno=@r", "@r", refno)));
            Assert.Contains("Total 3500.00", Assert.Single(SmsTo(mobile)));
        }

        [Fact]
        public void SummaryListsOrdersByStatusAndShowsItemsInPopup()
        {
            string idno, mobile;
            var web = NewMember(out idno, out mobile);
            string refno = "OS" + Digits(8);
            // These are pending lines (order_status 0) with netamt = price × quantity. That gives
            // 600 × 2 + 950 × 1 = 2150, the total the summary shows for the order.
            const string line = "INSERT INTO member_i_order (idno, refno, svrdate, dateorder, trantype, itmcod, selpri, req_qty, netamt, order_status, iscancel) " +
                                "VALUES (@i, @r, @d, @d, 800, @c, @p, @q, @p * @q, 0, 0)";
            Db.Exec(line, "@i", idno, "@r", refno, "@d", DateTime.Now, "@c", "ITEM001", "@p", 600m, "@q", 2);
            Db.Exec(line, "@i", idno, "@r", refno, "@d", DateTime.Now, "@c", "ITEM002", "@p", 950m, "@q", 1);
            web.Get("order_product_summary.aspx");
            web.Post("btnSubmit", new Dictionary<string, string> { { "ddlstatus", "0" } });
            Assert.Contains(refno, web.Text("gv_orders"));
            Assert.Contains("PENDING", web.Text("gv_orders"));
            Assert.Equal(2, Rows(web, "gv_orders"));   // header and the one order
            Assert.Contains("2150.00", web.Text("gv_orders"));
            // The popup extender's hidden value is 0 before any details are opened, and 1
            // afterwards.
            Assert.Contains("value=\"0\"", Regex.Match(web.Html, "<input[^>]*ModalPopupExtender1\"[^>]*>").Value);

            // ctl02 is the first data row. Its details button sets the selected refno and lists
            // both ordered items.
            web.Post("ctl02\\$btnDetails");
            Assert.Equal(refno, web.Text("lblSelectedRefNo"));
            Assert.Contains("value=\"1\"", Regex.Match(web.Html, "<input[^>]*ModalPopupExtender1\"[^>]*>").Value);
            string items = web.Text("gv_ordereditems");
            Assert.Contains("PRODUCT A", items);
            Assert.Contains("PRODUCT B", items);
            Assert.Contains("950.00", items);
        }

        [Fact]
        public void EmptyCartIsNotTakenToConfirmation()
        {
            string idno, mobile;
            var web = NewMember(out idno, out mobile);
            ToItems(web, "order_product.aspx");
            web.Post("btnvv3");
            Assert.Equal("Please Select Product to Purchase...", web.Text("lblMsg"));
            // With no btnSubmit anywhere in the HTML, the confirmation view was not rendered.
            Assert.DoesNotContain("btnSubmit", web.Html);
        }

        [Fact]
        public void ItemAddedTwiceIsConfirmedAsTheTwoLinesSaved()
        {
            string idno, mobile;
            var web = NewMember(out idno, out mobile);
            ToItems(web, "order_product.aspx");
            Add(web, "PRODUCT A", 1);
            Add(web, "PRODUCT A", 2);
            web.Post("btnvv3");
            // The two additions stay separate lines, and the total is 600 × 1 + 600 × 2 = 1800.
            Assert.Equal(3, Rows(web, "gv_order_summary"));   // header and both lines
            Assert.Equal("1,800.00", web.Text("lbltotal"));
        }

        [Fact]
        public void TwoMembersOrderingAtOnceEachSaveOnlyTheirOwnItems()
        {
            string first, second, mobile;
            // Both members share the mobile variable; only their IDs are checked.
            var one = NewMember(out first, out mobile);
            var two = NewMember(out second, out mobile);
            // Both carts are filled before either one submits. Each checkout must save only its
            // own session's cart: 9 of ITEM001 for the first, 1 of ITEM002 for the second, and two
            // rows in all.
            ToItems(one, "order_product.aspx");
            ToItems(two, "order_product.aspx");
            Add(one, "PRODUCT A", 9);
            Add(two, "PRODUCT B", 1);
            foreach (var web in new[] { one, two })
            {
                web.Post("btnvv3");
                web.Post("btnSubmit");
            }
            const string items = "SELECT count(*) FROM member_i_order WHERE idno=@i AND itmcod=@c AND req_qty=@q";
            Assert.Equal(1, Convert.ToInt32(Db.Scalar(items, "@i", first, "@c", "ITEM001", "@q", 9)));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar(items, "@i", second, "@c", "ITEM002", "@q", 1)));
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT count(*) FROM member_i_order WHERE idno IN (@a, @b)", "@a", first, "@b", second)));
        }

        [Fact]
        public void FailedUploadIsNoPaymentProof()
        {
            string idno, mobile, refno;
            var web = ToPayment(out idno, out mobile, out refno);
            // Uses the placeholder text as the payment mode, so the upload is refused because of
            // the mode.
            var fields = Payment(web, "Select payment mode...");
            web.Post("btnUpload", fields, files: new Dictionary<string, Tuple<string, byte[]>> { { "FileUpload", Tuple.Create("slip.jpg", new byte[] { 1 }) } });
            Assert.Equal("Invalid Payment Mode!", web.Text("lblMsg"));
            // A valid mode without an accepted upload is refused for missing proof, and no
            // tmp_or_details row is written for the refno.
            web.Post("btnAddPayment", Payment(web, "CASH"));
            Assert.Equal("Invalid payment proof!", web.Text("lblMsg"));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT count(*) FROM tmp_or_details WHERE orno=@r", "@r", refno)));
        }
    }
}
