/*
 * Exercises the member profile pages of the running site end to end: each test seeds a member
 * straight into the database with AddMember, logs in through a WebFormClient, drives postbacks on
 * the page, then checks both the rendered HTML and the stored rows. NewId gives each test its own
 * member ID, so tests sharing the same tables do not collide. The small Value and Selected helpers
 * pull form values out of the returned markup with regular expressions. LoggedIn must run after
 * AddMember, because the login needs the web_users row that AddMember writes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Dashboard.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// Shared by every call to NewId, including tests that may run in parallel; System.Random
        /// is not thread-safe, which is why NewId locks on it.
        /// </summary>
        static readonly Random random = new Random();

        /// <summary>A fresh 8-character member ID: the prefix, then random digits.</summary>
        internal static string NewId(string prefix)
        {
            // The format "D" plus the remaining width zero-pads the number: prefix "PF" gives
            // "D6", so 42 becomes "PF000042", eight characters. Values run from 0 to 999999, so an
            // ID can repeat across runs.
            lock (random) return prefix + random.Next(0, 1000000).ToString("D" + (8 - prefix.Length));
        }


        /// <summary>A member (member_h, member_o) with a web login whose user name is its ID.
        /// complete: the contact details that unlock the ID-card panel and lock the personal ones.</summary>
        internal static void AddMember(string idno, string password, string primaryid = null, string upline = "", int grp = 0,
                                       DateTime? mdate = null, bool complete = true, string countryCode = "63")
        {
            // member_h row: primaryid falls back to the member's own ID, so a call without one
            // makes a primary account, and old_primaryid and spno take the same value. codedidno
            // holds Db.Md5 of the ID, and expdate is set far beyond mdate.
            Db.Exec("INSERT INTO member_h (refno, primaryid, old_primaryid, codedidno, idno, spno, uplno_m1, grp, sname, fname, mname, recip, " +
                    "bdate, svrdate, mdate, paydate, expdate, pkagecod, pkagedes, pts, endbal_a, endbal_b, areacode, isterminated) VALUES " +
                    "(@idno, @primaryid, @primaryid, @coded, @idno, @primaryid, @upline, @grp, 'CRUZ', 'JUAN', 'S', @recip, " +
                    "@bdate, @mdate, @mdate, @mdate, @expdate, 'STARTER', 'STARTER PACKAGE', 100, 300, 200, '000', 0)",
                    "@idno", idno, "@primaryid", primaryid ?? idno, "@coded", Db.Md5(idno), "@upline", upline, "@grp", grp,
                    "@recip", "MEMBER " + idno, "@bdate", new DateTime(1980, 5, 17), "@mdate", mdate ?? new DateTime(2024, 2, 3),
                    "@expdate", new DateTime(2099, 12, 31));
            // member_o row: with complete false, the emergency contact name and number are stored
            // empty, and tests that post btnUpdateProfile pass complete: false. The email is
            // always the ID followed by @example.com, which ProfileShowsTheMembersDetails reads
            // back.
            Db.Exec("INSERT INTO member_o (refno, idno, sex, cstat, nationality, mobile_countrycode, mobileno, emailadd, homadd, " +
                    "contactper_emerg, contactno_emerg, conno, homphon, country, city, brgy, isverified) VALUES " +
                    "(@idno, @idno, 1, 1, 1, @cc, '9171234567', @email, 'MANILA', @person, @phone, '', '', 'Philippines', '', '', 1)",
                    "@idno", idno, "@cc", countryCode, "@email", idno + "@example.com",
                    "@person", complete ? "MARIA CRUZ" : "", "@phone", complete ? "9181234567" : "");
            // web_users row: the user name is the ID itself, stored plain in usrname and hashed in
            // codedusrname. The password is stored only as Db.Md5 of it, so
            // WrongOldPasswordChangesNothing can compare codedpword with that hash.
            Db.Exec("INSERT INTO web_users (refno, idno, codedidno, usrname, codedusrname, codedpword, usrtyp, isactive) VALUES " +
                    "(@idno, @idno, @coded, @idno, @user, @pword, 'U', 1)",
                    "@idno", idno, "@coded", Db.Md5(idno), "@user", Db.Md5(idno), "@pword", Db.Md5(password));
        }

        /// <summary>The value of the input (text box, button) with the given ID.</summary>
        internal static string Value(string html, string id)
        {
            // Matches an input whose id ends in the given name after any number of word_ prefixes,
            // so naming-container ids such as ContentPlaceHolder1_txtemailadd match too. The id is
            // spliced in unescaped, and the first match in document order wins.
            var tag = Regex.Match(html, "<input[^>]*id=\"(?:\\w+_)*" + id + "\"[^>]*>").Value;
            // With no matching tag, or no value attribute, the group is empty and the result is an
            // empty string; HTML entities are decoded back to plain text.
            return System.Net.WebUtility.HtmlDecode(Regex.Match(tag, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        /// <summary>
        /// Returns the value of the option marked selected in the named select list, or an empty
        /// string when none is marked. Singleline lets .*? cross line breaks, and the lazy match
        /// stops at the first closing &lt;/select&gt;.
        /// </summary>
        static string Selected(string html, string id)
        {
            var select = Regex.Match(html, "<select[^>]*id=\"(?:\\w+_)*" + id + "\".*?</select>", RegexOptions.Singleline).Value;
            var option = Regex.Match(select, "<option[^>]*selected[^>]*>").Value;
            return Regex.Match(option, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// Logs in and asserts the landing page is announcement.aspx, so a failed login fails the
        /// test here. It then opens myprofile.aspx, where callers find the update forms.
        /// </summary>
        static WebFormClient LoggedIn(string idno, string password)
        {
            var web = new WebFormClient();
            web.Login(idno, password);
            Assert.Contains("announcement.aspx", web.Url);
            web.Get("myprofile.aspx");
            return web;
        }

        [Fact]
        public void ProfileShowsTheMembersDetails()
        {
            var id = NewId("PF");
            AddMember(id, "secret1");
            var web = new WebFormClient();
            web.Login(id, "secret1");
            web.Get("profile.aspx");
            Assert.Equal(id, web.Text("lblidno"));
            Assert.Equal("MEMBER " + id, web.Text("ContentPlaceHolder1_lblname"));
            Assert.Equal("STARTER PACKAGE", web.Text("lblpackage"));
            Assert.Equal("5/17/1980", Value(web.Html, "txtBirthdate"));
            Assert.Equal(id + "@example.com", Value(web.Html, "txtemailadd"));
        }

        [Fact]
        public void MyProfileSavesContactDetailsKeepingTheMembersCountryCode()
        {
            // Adds country code 1 only when it is absent, because the table persists between runs
            // and the member below is created with that code.
            if (Convert.ToInt32(Db.Scalar("SELECT count(*) FROM country WHERE country_code=@cc", "@cc", "1")) == 0)
                Db.Exec("INSERT INTO country (country, country_code) VALUES (@name, @cc)", "@name", "United States", "@cc", "1");
            var id = NewId("PF");
            AddMember(id, "secret1", complete: false, countryCode: "1");
            var web = LoggedIn(id, "secret1");
            Assert.Equal("1", Selected(web.Html, "dllCountryCode"));
            // Only the two emergency fields are posted and the rest of the form is left as the
            // page rendered it. The mobile_countrycode query then shows that saving kept code 1;
            // Trim allows for padding in the stored value.
            web.Post("btnUpdateProfile", new Dictionary<string, string> { { "txtemcontactperson", "ANA REYES" }, { "txtemmobileno", "9187654321" } });
            Assert.Equal("Profile update successful...", web.Text("lblpfMsg"));
            Assert.Equal("ANA REYES", Db.Scalar("SELECT contactper_emerg FROM member_o WHERE idno=@id", "@id", id));
            Assert.Equal("1", Db.Scalar("SELECT mobile_countrycode FROM member_o WHERE idno=@id", "@id", id).ToString().Trim());
        }

        [Fact]
        public void EmptyRequiredFieldShowsItsMessage()
        {
            var id = NewId("PF");
            AddMember(id, "secret1", complete: false);
            var web = LoggedIn(id, "secret1");
            // The first post blanks the email and must be refused. The second restores valid
            // contact fields but sends the impossible day 32, so the only error left is the birth
            // date. The final query shows that neither refused post changed the stored email.
            web.Post("btnUpdateProfile", new Dictionary<string, string> { { "txtemailadd", "" } });
            Assert.Equal("Invalid Email Address!", web.Text("lblpfMsg"));
            web.Post("btnUpdateProfile", new Dictionary<string, string> { { "txtemailadd", id + "@example.com" }, { "txtemmobileno", "9181234567" }, { "txtemcontactperson", "MARIA CRUZ" }, { "txtbdate", "5/32/1980" } });
            Assert.Equal("Invalid Birth Date!", web.Text("lblpfMsg"));
            Assert.Equal(id + "@example.com", Db.Scalar("SELECT emailadd FROM member_o WHERE idno=@id", "@id", id));
        }

        [Fact]
        public void AddsABankAccount()
        {
            var id = NewId("PF");
            AddMember(id, "secret1");
            var web = LoggedIn(id, "secret1");
            // A post with no button and ddlbanklist as the event target reproduces the dropdown's
            // own postback, selecting bank 2 before the account details are added.
            web.Post(null, new Dictionary<string, string> { { "ddlbanklist", "2" } }, "ddlbanklist");
            web.Post("btnaddbank", new Dictionary<string, string> { { "txtaccountno", "09170000001" }, { "txtaccountname", "Juan Cruz" } });
            Assert.Contains("09170000001", web.Text("gv_bank_list"));
            // The name is typed in mixed case and read back from member_bank_info in upper case.
            Assert.Equal("JUAN CRUZ", Db.Scalar("SELECT account_name FROM member_bank_info WHERE primaryid=@id", "@id", id));
            // A bank's card image is kept as a .jpg under the member's and the account's numbers.
            web.Post(null, new Dictionary<string, string> { { "ddlbanklist", "1" } }, "ddlbanklist");
            var fields = new Dictionary<string, string> { { "txtaccountno", "5500112233" }, { "txtaccountname", "Juan Cruz" } };
            web.Post("btn_uploadfront", fields, files: new Dictionary<string, Tuple<string, byte[]>> { { "fileupload_front", Tuple.Create("card.png", new byte[] { 1, 2 }) } });
            web.Post("btnaddbank", fields);
            // The stored path joins the member ID, the account number and the uploaded file's base
            // name, with a .jpg extension: card.png under account 5500112233 becomes
            // ID_5500112233_card.jpg.
            Assert.Equal("~/images/member_atm/" + id + "_5500112233_card.jpg", Db.Scalar("SELECT img_front FROM member_bank_info WHERE primaryid=@id AND account_no='5500112233'", "@id", id));
        }

        [Fact]
        public void UploadsAndAddsAnIdCardWhoseImageTheSiteServes()
        {
            var id = NewId("PF");
            AddMember(id, "secret1");
            var web = LoggedIn(id, "secret1");
            web.Post(null, new Dictionary<string, string> { { "ddlidlist", "1" } }, "ddlidlist");
            // A real image is needed here because the test later downloads the served file and
            // compares it byte for byte with these bytes.
            var image = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
            web.Post("btn_idcfrontupload", new Dictionary<string, string> { { "txtidcnumber", "N" + id }, { "txtidcname", "JUAN CRUZ" } },
                     files: new Dictionary<string, Tuple<string, byte[]>> { { "fileupload_idcfront", Tuple.Create("front.png", image) } });
            // After the upload and before the add, the page previews the image inline as a data
            // URI.
            Assert.Contains("data:image/png;base64,", web.Html);
            web.Post("btn_addidc");
            Assert.Contains("N" + id, web.Text("gv_member_id"));
            // Takes the href of the front-image link from the ID grid and resolves it against the
            // current page URL, so a relative link works too.
            var link = Regex.Match(web.Html, "<a[^>]*id=\"[^\"]*hyp_idcfront[^\"]*\"[^>]*href=\"([^\"]*)\"").Groups[1].Value;
            Assert.Contains("images/member_cardid/", link);
            using (var http = new System.Net.Http.HttpClient())
                Assert.Equal(image, http.GetByteArrayAsync(new Uri(new Uri(web.Url), link)).Result);
        }

        [Fact]
        public void ChangedPasswordLogsIn()
        {
            var id = NewId("PF");
            AddMember(id, "oldpass1");
            var web = LoggedIn(id, "oldpass1");
            // The login trims what is typed, so a new password typed with a trailing space must still work.
            web.Post("btnupdatepassword", new Dictionary<string, string> {
                { "txtoldpassword", "oldpass1" }, { "txtnewpassword", "newpass1 " }, { "txtconfirmpassword", "newpass1 " } });
            Assert.Equal("Change password successful...", web.Text("lblpwMsg"));
            var again = new WebFormClient();
            // A fresh client logs in with the new password, still carrying its trailing space.
            again.Login(id, "newpass1 ");
            Assert.Contains("announcement.aspx", again.Url);
        }

        [Fact]
        public void WrongOldPasswordChangesNothing()
        {
            var id = NewId("PF");
            AddMember(id, "oldpass1");
            var web = LoggedIn(id, "oldpass1");
            web.Post("btnupdatepassword", new Dictionary<string, string> {
                { "txtoldpassword", "guess" }, { "txtnewpassword", "newpass1" }, { "txtconfirmpassword", "newpass1" } });
            Assert.Equal("Invalid user name/password", web.Text("lblpwMsg"));
            // The stored hash must still equal that of the old password after the refused change.
            Assert.Equal(Db.Md5("oldpass1"), Db.Scalar("SELECT codedpword FROM web_users WHERE idno=@id", "@id", id).ToString().Trim());
        }
    }
}
