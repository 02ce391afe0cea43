/*
 * Drives signup, additional-account creation, automatic registration, the success page and the SMS
 * test page of the running site, seeding each case's rows straight into member_h, member_o,
 * dealcard and registration. Member makes sponsors and primary accounts, Card makes an unused
 * dealcard row, and CardFields turns that row into the four activation fields. SignUp chains these
 * steps: it creates a sponsor, opens signup with sponsor and placement in the query string, posts
 * back on txtIDNo so the card is checked, then submits the rest of the form. Results are checked
 * in the database, in the landing URL and in the log returned by Db.SmsLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

namespace Dashboard.Tests
{
    /// <summary>signup, addaccount, autoreg, transaction_successful and test_sms, through the running site.</summary>
    public class RegistrationTests
    {
        /// <summary>
        /// Shared by every call to Id; access to it is locked because tests may run in parallel.
        /// </summary>
        static readonly Random random = new Random();

        // Ids of the full column width (idno char(8), refno char(15)), unique per call; letters keep
        // them apart from the 8-digit ids the site generates.
        static string Id(string prefix, int width)
        {
            lock (random)
            {
                // Appends one random digit at a time until the ID reaches the given width: Id("R",
                // 8) gives R plus seven digits, and Id("RM", 15) gives RM plus thirteen. A prefix
                // already as long as the width comes back unchanged.
                string digits = "";
                while (digits.Length < width - prefix.Length) digits += random.Next(10);
                return prefix + digits;
            }
        }

        /// <summary>
        /// Inserts a paid STARTER member whose primary ID and own ID match, with no sponsor or
        /// upline, dated now. A null mobileno skips the member_o row, as sponsors need none;
        /// AddAccount passes a number so its SMS can be found.
        /// </summary>
        static string Member(string fname, string mobileno)
        {
            string idno = Id("R", 8);
            Db.Exec("insert into member_h (idno,primaryid,refno,fname,sname,mname,recip,spno,uplno_m1,grp,svrdate,mdate,paydate,expdate,bdate,pkagecod,ispaid,heads)" +
                " values (@idno,@idno,@refno,@fname,'TESTER','M',@recip,'','',0,@now,@now,@now,@now,@now,'STARTER',1,1)",
                "@now", DateTime.Now, "@idno", idno, "@refno", Id("RM", 15), "@fname", fname, "@recip", fname + " M TESTER");
            if (mobileno != null)
                Db.Exec("insert into member_o (idno,mobile_countrycode,mobileno) values (@idno,'63',@mobileno)", "@idno", idno, "@mobileno", mobileno);
            return idno;
        }

        // A card as dealcard holds it: returns refno, activeno, pinno, idno.
        static string[] Card(string accountType, int heads, string primaryid, string fname)
        {
            // Each field is a fresh random value at its column width: refno 15, activeno 10, pinno
            // 7 and idno 8.
            string[] card = { Id("RC", 15), Id("A", 10), Id("P", 7), Id("R", 8) };
            // istaken 0 and iscancel 0 leave the card unused. A null primaryid falls back to the
            // card's own ID, as NEW cards use; ADD cards name an existing primary account.
            Db.Exec("insert into dealcard (refno,activeno,pinno,idno,primaryid,account_type,heads,sname,fname,mname,pkagecod,pkage_desc,pts,soldto,paytyp,ispaid,areacode,iscancel,istaken)" +
                " values (@refno,@activeno,@pinno,@idno,@primaryid,@type,@heads,'TESTER',@fname,'M','STARTER','STARTER PACKAGE',100,'','CASH',1,'000',0,0)",
                "@refno", card[0], "@activeno", card[1], "@pinno", card[2], "@idno", card[3], "@primaryid", primaryid ?? card[3],
                "@type", accountType, "@heads", heads, "@fname", fname);
            return card;
        }

        static Dictionary<string, string> CardFields(string[] card)
        {
            return new Dictionary<string, string> { { "txtReferenceNo", card[0] }, { "txtActivationNo", card[1] }, { "txtPinNo", card[2] }, { "txtIDNo", card[3] } };
        }

        /// <summary>
        /// A ten-digit mobile number starting with 9; tests search the SMS log for it after the 63
        /// country code.
        /// </summary>
        static string Mobile() { return Id("9", 10); }

        static WebFormClient SignUp(string[] card, string mobileno)
        {
            string sponsor = Member("SPONSOR", null);
            var web = new WebFormClient();
            // Sponsor and placement are the same new member, and grp=1 picks the group.
            web.Get("signup.aspx?sponsorid=" + sponsor + "&placementid=" + sponsor + "&grp=1");
            // Posting with txtIDNo as the event target makes the page check the four card values;
            // an empty lblMsg afterwards means the card was accepted.
            web.Post(null, CardFields(card), "txtIDNo");
            Assert.Equal("", web.Text("lblMsg"));
            // The user name is u plus the card's member ID, which the test later looks up in
            // web_users and logs in with.
            web.Post("btnsubmit", new Dictionary<string, string> {
                { "txtmobileno", mobileno }, { "txtEmailAddress", "new@example.com" }, { "txtaddress", "Street 1" },
                { "txtUserName", "u" + card[3] }, { "txtPassword", "secret1" }, { "txtConfirmPassword", "secret1" }, { "chkAgreement", "on" } });
            return web;
        }

        [Fact]
        public void SignupWithOneHeadMakesMemberLoginAndWelcomeSms()
        {
            string fname = Id("ONE", 8), mobileno = Mobile();
            var card = Card("NEW", 1, null, fname);
            var web = SignUp(card, mobileno);

            Assert.Contains("transaction_successful.aspx", web.Url);
            Assert.Equal("Registration successful...", web.Text("lblMsg"));
            // Db.Scalar returns the raw column value, so istaken is compared as a boolean and
            // count(*) as an int.
            Assert.Equal(true, Db.Scalar("select istaken from dealcard where refno=@r", "@r", card[0]));
            Assert.Equal(1, Db.Scalar("select count(*) from member_h where refno=@r and idno=@i", "@r", card[0], "@i", card[3]));
            Assert.Equal(1, Db.Scalar("select count(*) from web_users where usrname=@u and idno=@i", "@u", "u" + card[3], "@i", card[3]));
            // Each SMS log entry is JSON, and the number appears as 63 followed by the mobile
            // number.
            Assert.Contains("\"num\":\"63" + mobileno + "\"", Db.SmsLog());

            var login = new WebFormClient();
            login.Login("u" + card[3], "secret1");
            Assert.DoesNotContain("index.aspx", login.Url);
        }

        [Fact]
        public void SignupWithThreeHeadsPlacesTwoMoreUnderTheFirst()
        {
            string fname = Id("THREE", 8), mobileno = Mobile();
            var card = Card("NEW", 3, null, fname);
            var web = SignUp(card, mobileno);

            Assert.Contains("transaction_successful.aspx", web.Url);
            // A three-head card yields three member IDs under one refno: the card's own ID plus
            // two whose upline is that ID, in groups 1 and 2, and three posted registration rows
            // carrying country code 63.
            Assert.Equal(3, Db.Scalar("select count(distinct idno) from member_h where refno=@r", "@r", card[0]));
            Assert.Equal(2, Db.Scalar("select count(*) from member_h where refno=@r and uplno_m1=@i and grp in (1,2)", "@r", card[0], "@i", card[3]));
            Assert.Equal(3, Db.Scalar("select count(*) from registration where refno=@r and isposted=1 and mobile_countrycode='63'", "@r", card[0]));
            Assert.Contains("\"num\":\"63" + mobileno + "\"", Db.SmsLog());
        }

        [Fact]
        public void WrongPinIsRefused()
        {
            var card = Card("NEW", 1, null, "WRONGPIN");
            var web = new WebFormClient();
            web.Get("signup.aspx");
            Assert.DoesNotContain("disabled", Regex.Match(web.Html, "<input[^>]*txtSponsorNo[^>]*>").Value);   // no sponsor in the link: typed in
            var fields = CardFields(card);
            // Only the PIN is replaced, so the other three card fields stay valid and the refusal
            // comes from the PIN alone. The empty txtFirstName shows that no card details were
            // filled in.
            fields["txtPinNo"] = "0000000";
            web.Post(null, fields, "txtIDNo");
            Assert.Equal("Invalid Activation!", web.Text("lblMsg"));
            Assert.Equal("", web.Text("txtFirstName"));
        }

        [Fact]
        public void AdditionalAccountCardIsRefusedAtSignup()
        {
            // An ADD card names an existing owner as its primary account, and signup must refuse
            // it with its own message.
            var card = Card("ADD", 1, Member("OWNER", null), "OWNER");
            var web = new WebFormClient();
            web.Get("signup.aspx");
            web.Post(null, CardFields(card), "txtIDNo");
            Assert.Equal("This Activation Code is for Additional Account!", web.Text("lblMsg"));
        }

        [Fact]
        public void AddAccountWithThreeHeadsMakesThreeAccountsUnderThePlacement()
        {
            string mobileno = Mobile(), primary = Member("PRIMARY", mobileno);
            var card = Card("ADD", 3, primary, "PRIMARY");
            var web = new WebFormClient();
            web.Login("admin", "admin123");
            web.Get("addaccount.aspx");   // opened without its query string, the page still shows
            Assert.Contains("txtReferenceNo", web.Html);
            // Primary and placement are the same member with grp=2, which the first count below
            // checks against uplno_m1, grp and primaryid.
            web.Get("addaccount.aspx?primaryid=" + primary + "&placementid=" + primary + "&grp=2");
            web.Post(null, CardFields(card), "txtIDNo");
            Assert.Equal("", web.Text("lblMsg"));
            web.Post("btnsubmit");

            Assert.Contains("genealogy.aspx", web.Url);
            Assert.Equal(1, Db.Scalar("select count(*) from member_h where refno=@r and idno=@i and uplno_m1=@p and grp=2 and primaryid=@p", "@r", card[0], "@i", card[3], "@p", primary));
            // The other two heads sit under the card's own ID rather than under the placement.
            Assert.Equal(2, Db.Scalar("select count(distinct idno) from member_h where refno=@r and uplno_m1=@i", "@r", card[0], "@i", card[3]));
            Assert.Contains("\"num\":\"63" + mobileno + "\"", Db.SmsLog());
        }

        [Fact]
        public void AutoregPostsPendingRegistrationAndAnswersXml()
        {
            string fname = Id("AUTO", 8);
            var card = Card("NEW", 1, null, fname);
            // A pending registration with isposted 0, whose card values match the dealcard row
            // inserted just before.
            Db.Exec("insert into registration (refno,activeno,pinno,idno,primaryid,spno,uplno_m1,grp,sname,fname,mname,recip,bdate,heads,ismultiple_head,head_ctr," +
                "pkagecod,pkagedes,regdate,usrname,codedpword,sex,cstat,mobile_countrycode,mobileno,iscancel,isposted)" +
                " values (@refno,@activeno,@pinno,@idno,@idno,'','',1,'TESTER',@fname,'M',@fname,@now,1,0,1,'STARTER','STARTER PACKAGE',@now,@u,'',0,1,'63','9000000000',0,0)",
                "@now", DateTime.Now, "@refno", card[0], "@activeno", card[1], "@pinno", card[2], "@idno", card[3], "@fname", fname, "@u", "u" + card[3]);

            // Reading to the end with XmlReader throws, and so fails the test, unless the response
            // is well-formed XML; any DTD is refused.
            string html = new WebFormClient().Get("autoreg.aspx");
            using (var reader = XmlReader.Create(new StringReader(html), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                while (reader.Read()) { }

            Assert.Equal(1, Db.Scalar("select count(*) from member_h where refno=@r and idno=@i", "@r", card[0], "@i", card[3]));
            Assert.Equal(1, Db.Scalar("select count(*) from web_users where idno=@i", "@i", card[3]));
            Assert.Equal(true, Db.Scalar("select isposted from registration where refno=@r", "@r", card[0]));
            // Posting the registration also writes two member_inclusions rows for this refno.
            Assert.Equal(2, Db.Scalar("select count(*) from member_inclusions where refno=@r", "@r", card[0]));
        }

        [Fact]
        public void TransactionSuccessfulShowsTheMessage()
        {
            var web = new WebFormClient();
            // The + in msg decodes to a space; without query parameters, the page redirects to
            // index.aspx.
            web.Get("transaction_successful.aspx?msg=All+done&source=Registration");
            Assert.Equal("All done", web.Text("lblMsg"));
            web.Get("transaction_successful.aspx");
            Assert.Contains("index.aspx", web.Url);
        }

        [Fact]
        public void TestSmsReachesTheGateway()
        {
            // The page sends the encashment message of the seeded member 01000000 (reference E0027938).
            const string sms = "{\"num\":\"639171234567\",\"msg\":\"Your encashment of 850.00 for ID 01000000";
            // The test counts matches before and after instead of checking presence, because the
            // log keeps entries from earlier runs. Regex.Escape is needed because the text holds
            // regex characters such as { and the dot.
            int before = Regex.Matches(Db.SmsLog(), Regex.Escape(sms)).Count;
            var web = new WebFormClient();
            web.Login("admin", "admin123");
            web.Get("test_sms.aspx");
            web.Post("Button1");
            // TextBox1 shows the reply to the send, which must read OK.
            Assert.Equal("OK", Regex.Match(Regex.Match(web.Html, "<input[^>]*TextBox1[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value);
            Assert.Equal(before + 1, Regex.Matches(Db.SmsLog(), Regex.Escape(sms)).Count);
        }
    }
}
