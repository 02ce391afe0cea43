/*
 * Fetches a web resource as text: the address comes from the constructor or the webAddress
 * property, and reading WebResponse sends a GET request with a fixed user-agent header and returns
 * the whole response body.
 */
using System;
using System.IO;
using System.Net;

namespace Dashboard
{
    class AseWebResponse
    {
        string _webAddress;

        public AseWebResponse()
        {
        }

        public string webAddress
        {
            get { return _webAddress; }
            set { _webAddress = value; }
        }

        public AseWebResponse(string argument)
        {
            _webAddress = argument;
        }

        public string WebResponse
        {
            get
            {
                try
                {
                    // Any failure, such as a malformed address or an HTTP error status, is caught
                    // below and its message returned in place of the body.
                    HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(this.webAddress);
                    oRequest.UserAgent = "Sample Vendor Client";
                    StreamReader reader = new StreamReader(((HttpWebResponse)oRequest.GetResponse()).GetResponseStream());

                    return reader.ReadToEnd();
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }

        }

    }
}
