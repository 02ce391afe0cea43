/*
 * Defines member_info, whose nested fields class is a property bag for one member record; the
 * outer class has only an empty constructor.
 */
using System.Web;
using Dashboard;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace Dashboard.Models
{
    public class member_info
    {
        /// <summary>
        /// The nested class is used as member_info.fields and needs no member_info instance; its
        /// string properties start null and its numeric ones start at zero.
        /// </summary>
        public class fields
        {
            public string cRefno { get; set; }
            public string cIDNO { get; set; }
            public string cPrimaryID { get; set; }
            public string cFname { get; set; }
            public string cSname { get; set; }
            public string cMname { get; set; }
            public string cRecip { get; set; }
            public string cPkageCod { get; set; }
            /// <summary>
            /// cPkagePts and the cEndBal_A and cEndBal_B balances are decimal, so amounts keep
            /// exact values, while cGrp is an int.
            /// </summary>
            public decimal cPkagePts { get; set; }
            public string cPkageDesc { get; set; }
            public string cSpno { get; set; }
            public string cUplno_m1 { get; set; }
            public int cGrp { get; set; }
            public decimal cEndBal_A { get; set; }
            public decimal cEndBal_B { get; set; }
            public string cHomeAddress { get; set; }
            public string cMobileNO { get; set; }
            public string cConno { get; set; }
            public string cHomePhone { get; set; }
            public string cEmailAddress { get; set; }
            public string cTinNo { get; set; }
            public string cSSSNo { get; set; }
            public string cCountryID { get; set; }
            public string cCountryDesc { get; set; }

            public string cUsername { get; set; }

        }

        public member_info()
        {

        }

    }
}
