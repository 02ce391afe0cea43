/*
 * Queries a MySQL activity database that keeps one table per day, named by year, month and day
 * joined with underscores, and turns the results into counts, hour totals and DataTable rows. The
 * range methods walk from the start day to the end day inclusive and call a per-day method, which
 * builds the table name with dateTimeConvertToAseString. When _clientName is shorter than three
 * characters, the per-day method looks up the client name from the serial number. Queries go
 * through getDataReaderResults or dataTableFill, which share one set of connection, command,
 * reader and adapter fields. Failures are not thrown but counted in _failuresCount and appended to
 * _failureMessages, so callers must check those fields.
 */
using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Dashboard
{
    class DataAccessLayer: IDisposable
    {
        /// <summary>
        /// Set only by getDatabaseSummary, from the first column of its count query.
        /// </summary>
        public int recordsCount;
        public short _failuresCount = 0;

        /// <summary>
        /// These are computed once, when the type is first used, and give zero-padded parts in the
        /// same year_month_day shape that dateTimeConvertToAseString produces without minutes.
        /// </summary>
        public static DateTime dtGenesis = new DateTime(2015, 3, 10);
        public static string genesisYear = dtGenesis.Year.ToString();
        public static string genesisMonth = dtGenesis.Month.ToString("00");
        public static string genesisDate = dtGenesis.Day.ToString("00");
        public static string genesisDay = genesisYear + "_" + genesisMonth + "_" + genesisDate;
        /// <summary>
        /// Static initializers run once per process, so in a long-running session these keep the
        /// day of first use and do not roll over at midnight.
        /// </summary>
        public static DateTime dtToday = DateTime.Today;
        public static string todayYear = DateTime.Today.Year.ToString();
        public static string todayMonth = DateTime.Today.Month.ToString("00");
        public static string todayDate = DateTime.Today.Day.ToString("00");
        public static string today = todayYear + "_" + todayMonth + "_" + todayDate;

        public string _failureMessages = "";
        /// <summary>
        /// Static, so it is shared by every instance; the serial constructor overwrites it for all
        /// of them, and getClientName reads it.
        /// </summary>
        public static string _serialNumber;
        public string _clientName = "";

        #region PRIVATE / STATIC ACCESSORS
        /// <summary>
        /// Read from the application configuration when the type initializes; a missing
        /// "usagereport" entry makes the type initializer fail.
        /// </summary>
        public static string _connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["usagereport"].ConnectionString;
        /// <summary>
        /// Shared by every query; prepareQuery and dataTableFill dispose the old objects before
        /// creating new ones.
        /// </summary>
        MySqlConnection _mySqlConnection;
        MySqlCommand _mySqlCommand;
        MySqlDataReader _mySqlDataReader;
        MySqlDataAdapter _mySqlDataAdapter;
        DataSet _dataSet;
        /// <summary>
        /// Public, and it accumulates rows across the FillDataSet loops until dataTableCreate
        /// replaces it.
        /// </summary>
        public DataTable _dataTable;
        #endregion

        public DataAccessLayer()
        {

        }

        public DataAccessLayer(string serialNumber)
        {
            _serialNumber = serialNumber;
        }

        #region CLIENT NAME FINISHED
        /// <summary>
        /// Returns the client for the static serial, taking only the first row; a null serial is
        /// sent as an empty string, and a missing row or a failure returns "".
        /// </summary>
        public string getClientName()
        {
            string cName = "";

            try
            {
                string query = "SELECT client FROM InstallsRegistry WHERE serial = @serial LIMIT 1";
                getDataReaderResults(query, new MySqlParameter("@serial", _serialNumber ?? ""));
                if (_mySqlDataReader.HasRows)
                {
                    _mySqlDataReader.Read();
                    cName = _mySqlDataReader[0].ToString();
                }
            }
            catch (Exception ex)
            { logErrorEvents(ex.ToString()); }
            finally
            {
                // Closes this query's connection and reader, so the next query always opens a
                // fresh connection.
                disposeAllSqlObjects();
            }
            return cName;
        }
        #endregion

        #region USAGE HOURS FINISHED (uses getDataReaderResults)
        /// <summary>
        /// Each day opens its own connection and rounds its hours separately, so two days of 1.4
        /// hours each add up to 2, not 3; a start after the end returns "0".
        /// </summary>
        public string getUsageHoursDateRanged(DateTime dateStart, DateTime dateEnd, bool thisClientOnly)
        {
            long hoursThisDay = 0;
            long hoursTotal = 0;

            TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);

            // Whole days are added to dateStart's time of day, so if dateEnd falls on the same
            // date but at an earlier time, that date is skipped.
            for (DateTime day = dateStart; day <= dateEnd; day += oneDay)
            {
                hoursThisDay = getHoursForDate(day, thisClientOnly);
                hoursTotal = hoursTotal + hoursThisDay;
            }

            return hoursTotal.ToString();
        }
        #endregion

        #region LICENSE REQUESTS FINISHED (uses getDataReaderResults)
        /// <summary>
        /// Sums the per-day COUNT(id) results; a day whose query fails, such as one with no table,
        /// adds 0 and leaves an entry in _failureMessages.
        /// </summary>
        public string getLicenseRequestsDateRangedReader(DateTime dateStart, DateTime dateEnd, bool thisClientOnly)
        {
            long requestsThisDay = 0;
            long requestsTotal = 0;

            TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);

            for (DateTime day = dateStart; day <= dateEnd; day += oneDay)
            {
                requestsThisDay = getLicenseRequestsForDate(day, thisClientOnly);
                requestsTotal = requestsTotal + requestsThisDay;
            }

            return requestsTotal.ToString();
        }
        /// <summary>
        /// Starts a new _dataTable and appends one count row per day, in date order, so a three-day
        /// range ends with three rows.
        /// </summary>
        public void getLicenseRequestsData_DateRanged_FillDataSet(DateTime dateStart, DateTime dateEnd)
        {
            disposeSqlDataSetObject();
            dataTableCreate("clientActivity_Ranged");

            TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);

            for (DateTime day = dateStart; day <= dateEnd; day += oneDay)
                getLicenseRequestsData_ForDate(day);

        }
        /// <summary>
        /// Names are distinct only within a day, so a user active on two days of the range appears
        /// twice.
        /// </summary>
        public void getUserNamesDistinct_DateRanged_FillDataSet(DateTime dateStart, DateTime dateEnd)
        {
            disposeSqlDataSetObject();
            dataTableCreate("userNamesDistinct_Ranged");

            TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);

            for (DateTime day = dateStart; day <= dateEnd; day += oneDay)
                getUserNamesDistinct_ForDate(day);
        }

        /// <summary>
        /// Appends to _dataTable, so dataTableCreate must already have run.
        /// </summary>
        public void getLicenseRequestsData_ForDate(DateTime dateTime)
        {
            string year_month_date = dateTimeConvertToAseString(dateTime, "_", false);
            string clientName;

            // The looked-up name is not stored, so every call repeats the lookup until _clientName
            // is set, as getDatabaseSummary does.
            if (_clientName.Length < 3)
                clientName = getClientName();
            else
                clientName = _clientName;

            // The table name is concatenated into the SQL because an identifier cannot be a bound
            // parameter; the client name is bound.
            string sqlResultsQuery = "SELECT COUNT(clientName) FROM "
                                      + year_month_date
                                      + " WHERE clientName = @clientName";

            try
            {
                dataTableFill(sqlResultsQuery, new MySqlParameter("@clientName", clientName));
            }
            catch (Exception err)
            {
                logErrorEvents("An instance of 'DataAccessLayer.getLicenseRequestsForDate' threw an error:" + err.ToString());
            }
            finally
            { disposeAllSqlObjects(); }
        }
        public void getUserNamesDistinct_ForDate(DateTime dateTime)
        {
            string year_month_date = dateTimeConvertToAseString(dateTime, "_", false);
            string clientName;

            if (_clientName.Length < 3)
                clientName = getClientName();
            else
                clientName = _clientName;

            string sqlResultsQuery = "SELECT DISTINCT userName FROM " 
                                      + year_month_date 
                                      + " WHERE clientName = @clientName";

            try
            {
                dataTableFill(sqlResultsQuery, new MySqlParameter("@clientName", clientName));
            }
            catch (Exception err)
            {
                logErrorEvents("An instance of 'DataAccessLayer.getLicenseRequestsForDate' threw an error:" + err.ToString());
            }
            finally
            { disposeAllSqlObjects(); }
        }
        /// <summary>
        /// With filterResults the count covers this client only; without it, every row in the day's
        /// table is counted. It returns 0 on any failure.
        /// </summary>
        public long getLicenseRequestsForDate(DateTime dateTime, bool filterResults)
        {
            long results = 0;
            string year_month_date = dateTimeConvertToAseString(dateTime, "_", false);

            string sqlResultsQuery;
            MySqlParameter[] parameters;
            if (filterResults)
            {
                string clientName;
                if (_clientName.Length < 3)
                    clientName = getClientName();
                else
                    clientName = _clientName;
                sqlResultsQuery = "SELECT COUNT(id) FROM " + year_month_date + " WHERE clientName = @clientName";
                parameters = new MySqlParameter[] { new MySqlParameter("@clientName", clientName) };
            }
            else
            {
                sqlResultsQuery = "SELECT COUNT(id) FROM " + year_month_date;
                // Empty array, so getDataReaderResults adds no parameters.
                parameters = new MySqlParameter[0];
            }

            try
            {
                getDataReaderResults(sqlResultsQuery, parameters);
                if (_mySqlDataReader.HasRows)
                {
                    _mySqlDataReader.Read();
                    // This cast expects COUNT to arrive as a 64-bit integer; any other type
                    // throws, the error is logged and 0 is returned.
                    results = (Int64)_mySqlDataReader[0];
                }
            }
            catch (Exception err)
            {
                logErrorEvents("An instance of 'DataAccessLayer.getLicenseRequestsForDate' threw an error:" + err.ToString());
            }
            finally
            { disposeAllSqlObjects(); }

            return results;
        }
        #endregion

        #region USAGE HOURS FINISHED (uses getDataReaderResults)
        /// <summary>
        /// The day's usage is the span from the earliest to the latest logTime, read as whole
        /// seconds and converted to hours.
        /// </summary>
        public Int64 getHoursForDate(DateTime dateTime, bool filterResults) // filterResults is true if getting for clientName
        {
            Int64 results = 0;
            string year_month_date = dateTimeConvertToAseString(dateTime, "_", false);

            string sqlResultsQuery;
            MySqlParameter[] parameters;
            if (filterResults)
            {
                string clientName;
                if (_clientName.Length < 3)
                    clientName = getClientName();
                else
                    clientName = _clientName;
                sqlResultsQuery = "SELECT clientName, MIN(logTime), MAX(logTime) FROM " + year_month_date + " WHERE clientName = @clientName";
                parameters = new MySqlParameter[] { new MySqlParameter("@clientName", clientName) };
            }
            else
            {
                sqlResultsQuery = "SELECT `clientName`, MIN(`logTime`) AS `start`, MAX(`logTime`) AS `end` FROM " + year_month_date;
                parameters = new MySqlParameter[0];
            }
            
            try
            {
                getDataReaderResults(sqlResultsQuery, parameters);
                if (_mySqlDataReader.HasRows)
                {
                    _mySqlDataReader.Read();
                    // Math.Round rounds half to even: MIN 1000 and MAX 10000 give 9000 s, which is
                    // 2.5 h and rounds to 2. When the table is empty, MIN and MAX are NULL, the
                    // conversion throws, and 0 is returned after logging.
                    results = Convert.ToInt64(Math.Round((Convert.ToDouble(Convert.ToInt64(_mySqlDataReader[2]) - Convert.ToInt64(_mySqlDataReader[1]))) / 60 / 60));
                }
                else
                    MessageBox.Show("_mySqlDataReader has no rows.");
            }
            catch (Exception err)
            {
                logErrorEvents("An instance of 'DataAccessLayer.getLicenseRequestsForDate' threw an error:" + err.ToString());
            }
            finally
            { disposeAllSqlObjects(); }

            return results;
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public void getDatabaseSummary()
        {
            // Because the name is stored here, later per-day calls skip the lookup whenever it is
            // at least three characters long.
            _clientName = getClientName(); // this line will ascertain/set the class member _clientName value
            MessageBox.Show(_clientName);
            try 
            { 
                // Uses the static today stamp, padded like the names from
                // dateTimeConvertToAseString.
                string query = "SELECT COUNT(*) userName,activityType,logTime FROM " + today + " WHERE clientName=@clientName";
                // Reopens the connection object left in _mySqlConnection by getClientName's query
                // instead of creating a new one.
                _mySqlConnection.Open();

                MySqlCommand myCommand = new MySqlCommand(query, _mySqlConnection);
                myCommand.Parameters.AddWithValue("@clientName", _clientName);
                MySqlDataReader myReader = myCommand.ExecuteReader();
                myReader.Read();
                // The first column is the COUNT(*) value, aliased as userName.
                recordsCount = Convert.ToInt32(myReader[0]); // available outside of this function as class attribute recordsCount
                if (myReader.HasRows)
                {
                    MessageBox.Show("Number of Records: " + myReader[0]);
                    MessageBox.Show("Field Count: " + myReader.VisibleFieldCount);
                }
                myReader.Close();
            }
            catch (Exception ex) { MessageBox.Show("Error:" + ex.ToString()); }
            
            _mySqlConnection.Close();
            MessageBox.Show("Connection closed...");
        }

        public string dataSetContentsToXml()
        {
            return _dataSet.GetXml();
        }
        /// <summary>
        /// Each row becomes its values joined by tabs and ended with CRLF; a row holding "alice"
        /// and 3 gives "alice\t3\r\n", and an empty table gives "".
        /// </summary>
        public string dataTableContentsToString()
        {
            string contents = "";
            foreach (DataRow row in _dataTable.Rows)
                contents = contents + string.Join("\t", row.ItemArray) + "\r\n";
            return contents;
        }
        /// <summary>
        /// Passing true also writes the schema of any related child tables.
        /// </summary>
        public void dataTableSchemaToFile(string fileName)
        {
            _dataTable.WriteXmlSchema(fileName, true);
        }

        #region PRIVATE FUNCTIONS
        /// <summary>
        /// The helper methods below prepend this same banner before calling here, so their entries
        /// show it twice.
        /// </summary>
        private void logErrorEvents(string message)
        {
            _failuresCount++;
            _failureMessages = _failureMessages + "\r\n\n***************************************************************\n>>> : " + message;
        }

        /// <summary>
        /// The fields keep references to disposed objects, so these null checks only skip objects
        /// that were never created.
        /// </summary>
        private void disposeAllSqlObjects()
        {
            if (_mySqlConnection != null)
                _mySqlConnection.Dispose();
            if (_mySqlDataReader != null)
                _mySqlDataReader.Dispose();
            if (_mySqlCommand != null)
                _mySqlCommand.Dispose();
            if (_mySqlDataAdapter != null)
                _mySqlDataAdapter.Dispose();
        }
        /// <summary>
        /// Only the DataSet is disposed; _dataTable is left alone.
        /// </summary>
        private void disposeSqlDataSetObject()
        {
            if (_dataSet != null)
                _dataSet.Dispose();
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private void prepareQuery(string query)
        {
            disposeAllSqlObjects();
            _mySqlConnection = new MySqlConnection(_connectionString);
            _mySqlConnection.Open();
            _mySqlCommand = new MySqlCommand(query, _mySqlConnection);
        }
        // ------------------------------------------- MySqlDataReader Functions START
        private void getDataReaderResults(string query, params MySqlParameter[] parameters)
        {
            try
            {
                prepareQuery(query);
                if (parameters != null)
                    foreach (MySqlParameter parameter in parameters)
                        _mySqlCommand.Parameters.Add(parameter);
                _mySqlDataReader = _mySqlCommand.ExecuteReader();
            }
            catch (Exception err) { logErrorEvents("\r\n\n***************************************************************\n>>> : " + err.ToString()); }
        }
        // ------------------------------------------- MySqlDataReader Functions END
        // ------------------------------------------- MySqlDataSet Functions START
        private void dataSetCreate(string dataSetName)
        {
            try
            {
                _dataSet = new DataSet(dataSetName);
            }
            catch (Exception err) { logErrorEvents("\r\n\n***************************************************************\n>>> : " + err.ToString()); }
        }
        private void dataSetFill(string query)
        {
            try
            {
                prepareQuery(query);
                _mySqlDataAdapter = new MySqlDataAdapter(_mySqlCommand);
                _mySqlDataAdapter.Fill(_dataSet);
            }
            catch (Exception err) { logErrorEvents("\r\n\n***************************************************************\n>>> : " + err.ToString()); }
            // Runs after both success and failure, because the catch does not rethrow.
            disposeAllSqlObjects();
        }
        // ------------------------------------------- MySqlDataSet Functions END
        // ------------------------------------------- MySqlDataTable Functions START
        private void dataTableCreate(string dataTableName)
        {
            try
            {
                _dataTable = new DataTable(dataTableName);
            }
            catch (Exception err) { logErrorEvents("\r\n\n***************************************************************\n>>> : " + err.ToString()); }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private void dataTableFill(string query, params MySqlParameter[] parameters)
        {
                try
                {
                    disposeAllSqlObjects();
                    _mySqlConnection = new MySqlConnection(_connectionString);
                    _mySqlConnection.Open();

                    // The adapter builds its own SelectCommand from the query text, so this method
                    // opens its own connection instead of using prepareQuery.
                    _mySqlDataAdapter = new MySqlDataAdapter(query, _mySqlConnection);
                    if (parameters != null)
                        foreach (MySqlParameter parameter in parameters)
                            _mySqlDataAdapter.SelectCommand.Parameters.Add(parameter);

                    _mySqlDataAdapter.Fill(_dataTable);
                }
                catch (Exception err) { logErrorEvents("\r\n\n***************************************************************\n>>> : " + err.ToString()); }
                disposeAllSqlObjects();
        } // ------------------------------------------- MySqlDataTable Functions END
        #endregion

        /// <summary>
        /// Pads month, day, hour and minute to two digits but leaves the year as it is. With "_"
        /// and minute set, month 3, day 7 at 9:05 gives year_03_07_0905; the time part is always
        /// joined with "_", whatever delimiter is passed.
        /// </summary>
        public string dateTimeConvertToAseString(DateTime dateTime, string delimeter, bool minute)
        {
            string year = dateTime.Year.ToString();
            string month;
            if (dateTime.Month < 10) 
                 month = "0" + dateTime.Month.ToString();
            else month = dateTime.Month.ToString();

            string day; 
            if (dateTime.Day < 10)
                 day = "0" + dateTime.Day.ToString();
            else day = dateTime.Day.ToString();

            string hour;
            if (dateTime.Hour < 10)
                 hour = "0" + dateTime.Hour.ToString();
            else hour = dateTime.Hour.ToString();

            string minutes;
            if (dateTime.Minute < 10)
                 minutes = "0" + dateTime.Minute.ToString();
            else minutes = dateTime.Minute.ToString();

            if (!minute)
                 return year + delimeter + month + delimeter + day;
            else return year + delimeter + month + delimeter + day + "_" + hour + minutes;
        }




        /// <summary>
        /// Releases the shared SQL objects and the DataSet; _dataTable stays with the caller.
        /// </summary>
        public void Dispose()
        {
            disposeAllSqlObjects();
            disposeSqlDataSetObject();
        }
    }
}
