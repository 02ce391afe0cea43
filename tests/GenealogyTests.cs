/*
 * Checks genealogy.aspx against a fixed binary placement tree that the static constructor seeds
 * once, using ProfileTests' helpers. Each test logs in as a tree member and reads the slot labels
 * back from the page. Slots are numbered per leg, level by level: Left1 is the first child, Left2
 * and Left3 are its children, and Left4 to Left7 are theirs. So Left4 is C's left child G, and
 * Right7 is F's right child K. Each test builds its own client through Tree, so one test's
 * postbacks never carry into another.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static Dashboard.Tests.ProfileTests;

namespace Dashboard.Tests
{
    public class GenealogyTests
    {
        // A binary tree under T (which logs in), three levels deep on both legs; A is also one of T's own accounts:
        //              T
        //        A           B
        //     C     D     E     F
        //    G                     K
        static readonly string T = NewId("GN"), A = NewId("GN"), B = NewId("GN"), C = NewId("GN"), D = NewId("GN"),
                               E = NewId("GN"), F = NewId("GN"), G = NewId("GN"), K = NewId("GN");

        /// <summary>
        /// Each call matches the diagram: the fourth argument is the parent and the fifth is the
        /// leg, 1 for left and 2 for right. A alone passes T rather than itself as the third
        /// argument, in line with the note that A is one of T's accounts. Only A and G get a
        /// paydate, which the tests read back.
        /// </summary>
        static GenealogyTests()
        {
            AddMember(T, "tree1");
            AddMember(A, "tree1", T, T, 1, new DateTime(2024, 3, 4));
            AddMember(B, "tree1", B, T, 2);
            AddMember(C, "tree1", C, A, 1);
            AddMember(D, "tree1", D, A, 2);
            AddMember(E, "tree1", E, B, 1);
            AddMember(F, "tree1", F, B, 2);
            AddMember(G, "tree1", G, C, 1, new DateTime(2024, 4, 5));
            AddMember(K, "tree1", K, F, 2);
        }

        /// <summary>
        /// Logs in with the shared password (as T by default) and opens the tree centred on that
        /// member.
        /// </summary>
        static WebFormClient Tree(string member = null)
        {
            var web = new WebFormClient();
            web.Login(member ?? T, "tree1");
            web.Get("genealogy.aspx");
            return web;
        }

        [Fact]
        public void ShowsThreeLevelsAroundTheMember()
        {
            var web = Tree();
            Assert.Equal(T, Value(web.Html, "lblCenterIDNo"));
            var slots = new Dictionary<string, string> { { "Left1", A }, { "Right1", B }, { "Left2", C }, { "Left3", D },
                                                         { "Right2", E }, { "Right3", F }, { "Left4", G }, { "Right7", K } };
            foreach (var slot in slots)
                Assert.Equal(slot.Value, Value(web.Html, "lbl" + slot.Key + "IDNo"));
            Assert.Equal("MEMBER " + A, web.Text("lblLeft1Name"));
            Assert.Equal("STARTER PACKAGE", web.Text("lblLeft1Package"));
            Assert.Equal("3/4/2024", web.Text("lblLeft1Paydate"));
            Assert.Equal("300 - 200", web.Text("lblLeft1Downline"));
        }

        [Fact]
        public void ClickingASlotCentresItsMember()
        {
            var web = Tree();
            // Posting a slot's ID label recentres the tree on A, so A's left child C moves into
            // Left1.
            web.Post("lblLeft1IDNo");
            Assert.Equal(A, Value(web.Html, "lblCenterIDNo"));
            Assert.Equal("STARTER PACKAGE", web.Text("lblCenterPackage"));
            Assert.Equal("3/4/2024", web.Text("lblCenterPaydate"));
            Assert.Equal("300 - 200", web.Text("lblCenterDownline"));
            Assert.Equal(C, Value(web.Html, "lblLeft1IDNo"));
        }

        [Fact]
        public void SwitchesToAnotherOwnAccount()
        {
            var web = Tree();
            // Picking A from the own-accounts list recentres the tree on A. Left2 is the left
            // child of Left1 (C), so it now holds G.
            web.Post(null, new Dictionary<string, string> { { "ddlAccountToView", A } }, "ddlAccountToView");
            Assert.Equal(A, Value(web.Html, "lblCenterIDNo"));
            Assert.Equal("3/4/2024", web.Text("lblCenterPaydate"));
            Assert.Equal(G, Value(web.Html, "lblLeft2IDNo"));
        }

        [Fact]
        public void FindsAMemberOfTheDownline()
        {
            var web = Tree();
            // G is in T's downline, so the search leaves no message and centres G with its
            // paydate.
            web.Post("btnfindmember", new Dictionary<string, string> { { "txtFindIDNumber", G } });
            Assert.Equal("", web.Text("lblMsg"));
            Assert.Equal(G, Value(web.Html, "lblCenterIDNo"));
            Assert.Equal("4/5/2024", web.Text("lblCenterPaydate"));
        }

        [Fact]
        public void FindOutsideTheDownlineBlanksTheCentre()
        {
            // Logged in as A, B sits on T's other leg and not under A, so the centre ID comes back
            // empty.
            var web = Tree(A);
            web.Post("btnfindmember", new Dictionary<string, string> { { "txtFindIDNumber", B } });
            Assert.Equal("", Value(web.Html, "lblCenterIDNo"));
        }

        [Fact]
        public void ExtremeLeftAndRightOpenSignupAtTheEndOfTheLeg()
        {
            var web = Tree();
            // Extreme left follows left children from T through A, C and G. G has no left child,
            // so signup opens with G as placement, leg 1, and T as sponsor. Extreme right follows
            // B, F and K in the same way, giving K on leg 2.
            web.Post("btn_extremeleft");
            Assert.Contains("signup.aspx?placementid=" + G + "&grp=1&sponsorid=" + T, web.Url);
            web = Tree();
            web.Post("btn_extremeright");
            Assert.Contains("signup.aspx?placementid=" + K + "&grp=2&sponsorid=" + T, web.Url);
        }

        [Fact]
        public void ExtremeOnAnEmptyLegOpensSignupUnderTheAccount()
        {
            // D has no children, so extreme right stops at D itself; D is also the sponsor because
            // it is the logged-in member.
            var web = Tree(D);
            web.Post("btn_extremeright");
            Assert.Contains("signup.aspx?placementid=" + D + "&grp=2&sponsorid=" + D, web.Url);
        }

        [Fact]
        public void EmptySlotLinksToSignupAndAddAccount()
        {
            var web = Tree();
            // Left5 is C's right child, which is empty. Its button offers signup under C on leg 2
            // with T as sponsor, and the Add variant opens addaccount with T as primaryid.
            web.Post("btnLeft5");
            Assert.Contains("signup.aspx?placementid=" + C + "&grp=2&sponsorid=" + T, web.Url);
            web = Tree();
            web.Post("btnLeft5Add");
            Assert.Contains("addaccount.aspx?placementid=" + C + "&grp=2&primaryid=" + T, web.Url);
        }
    }
}
