/*
 * Declares a public message string, initially empty, and a static GetMemberInformation taking an
 * ID.
 */
using System;
using System.Data.SqlClient;
using System.Web;

namespace Dashboard.Controller
{
    public class MemberInfo
    {
        public String cMsg = "";

        public static void GetMemberInformation(string idno)
        {

        }

    }
}
