/*
 * Sends an SMS through an external HTTP service whose credentials and endpoint are stored in the
 * database. ExecuteSMSAPI first reads the company, key and client id for the api_type and
 * api_brand pair. Only if that row exists does it read the URL for the same pair plus
 * api_function. Only the "SendSMS" function posts a JSON body and returns the HTTP status name. A
 * missing row or any other function returns null.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Web.Script.Serialization;
using System.IO;


namespace Dashboard
{
	public class API_Controller
	{
		public static string ExecuteSMSAPI(string api_type, string api_function, string api_brand, string cMobileNo, string cMessage)
		{
			string cnString = WebClass1.GetConnectionString();
			bool isError = false;

			//vars credentials
			string cRetString = null;
			string cURL = null;
			string cApiKey = null;
			string cApiClientId = null;
			string cCompany = null;

			using (SqlConnection conn = new SqlConnection(cnString))
			{
				SqlCommand sqlcmd = new SqlCommand("SELECT api_type, api_brand, api_key, api_clientid, api_client_company FROM system_api_cred WHERE api_type=@api_type and api_brand=@api_brand", conn);
				sqlcmd.Parameters.Add("@api_type", SqlDbType.Char).Value = api_type;
				sqlcmd.Parameters.Add("@api_brand", SqlDbType.Char).Value = api_brand;

				conn.Open();
				SqlDataReader reader = sqlcmd.ExecuteReader();

				// HasRows sets the error flag. If several rows match, the loop overwrites the
				// variables, so the last row read wins.
				if (reader.HasRows)
				{
					try
					{
						while (reader.Read())
						{
							cCompany = reader["api_client_company"].ToString().Trim();
							cApiKey = reader["api_key"].ToString().Trim();
							cApiClientId = reader["api_clientid"].ToString().Trim();
						}
					}
					finally
					{
						sqlcmd.Dispose();
						reader.Dispose();
						conn.Close();
					}

					isError = false;
				}
				else
				{
					sqlcmd.Dispose();
					reader.Dispose();
					conn.Close();

					isError = true;
				}
				
				// The URL lookup opens a second connection and runs only after credentials were
				// found. Without them the method skips straight to returning null.
				if (!isError)
				{
					using (SqlConnection conn1 = new SqlConnection(cnString))
					{
						SqlCommand sqlcmd1 = new SqlCommand("SELECT api_url FROM system_api_urls WHERE api_type=@api_type and api_brand=@api_brand and api_function=@api_function", conn1);
						sqlcmd1.Parameters.Add("@api_type", SqlDbType.Char).Value = api_type;
						sqlcmd1.Parameters.Add("@api_brand", SqlDbType.Char).Value = api_brand;
						sqlcmd1.Parameters.Add("@api_function", SqlDbType.Char).Value = api_function;

						conn1.Open();
						SqlDataReader reader1 = sqlcmd1.ExecuteReader();

						if (reader1.HasRows)
						{
							try
							{
								while (reader1.Read())
								{
									cURL = reader1["api_url"].ToString().Trim();
								}
							}
							finally
							{
								sqlcmd1.Dispose();
								reader1.Dispose();
								conn1.Close();
							}

							isError = false;
						}
						else
						{
							sqlcmd1.Dispose();
							reader1.Dispose();
							conn1.Close();

							isError = true;
						}

						if (!isError)
						{
							// Trim lets a padded function name still match a case. "BalanceSMS"
							// and unmatched names leave cRetString null.
							switch (api_function.ToString().Trim())
							{
								case "BalanceSMS":
									break;

								case "SendSMS":

									var httpWebRequest = (HttpWebRequest)WebRequest.Create(cURL);
									httpWebRequest.ContentType = "application/json";
									httpWebRequest.Method = "POST";

									using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
									{
										// Anonymous-type property names become the JSON keys
										// exactly as written, so renaming a, b, c or the others
										// changes what the service receives. b and c are sent as
										// the strings "false", not as booleans.
										string json = new JavaScriptSerializer().Serialize(new
										{
											a = cCompany,
											b = "false",
											c = "false",
											msg = cMessage,
											num = cMobileNo,
											clientkey = cApiKey,
											jobordermemoid = cApiClientId
										});

										streamWriter.Write(json);
									}


									// GetResponse throws a WebException for error HTTP statuses,
									// so the status conversion below only runs for a response the
									// framework does not treat as an error.
									var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();

									using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
									{
										var result = streamReader.ReadToEnd();
									}

									// Convert.ToString on the HttpStatusCode enum yields its name;
									// for example, a 200 response returns "OK".
									cRetString = Convert.ToString(httpResponse.StatusCode);

									break;
							}
						}
					}
				}
			}

			return cRetString;
		}
	}
}
