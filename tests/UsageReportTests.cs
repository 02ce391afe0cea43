/*
 * Exercises the usage-report forms through their controls against a live database. One test gives
 * the validator an empty temporary storage folder and expects a typed serial to be refused. The
 * other seeds a registry row and per-day activity tables, leaving the middle day without a table.
 * It then runs a three-day report for one client and again for every client. Run, Log and Cells
 * are the helpers for writing rows and reading grid columns.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

namespace Dashboard.Tests
{
    // The usage-report tool: needs an X display (Xvfb) and MariaDB from tools/UsageReport/db.sh.
    public class UsageReportTests
    {
        [Fact]
        public void ValidatorRefusesSerialWhileThePortalIsUnreachable()
        {
            // A first start: no serial has been stored yet.
            string folder = Path.Combine(Path.GetTempPath(), "usagereport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The static field is set before the form is built, so the new form finds no stored
            // serial in the empty folder.
            validator._storageFolder = folder;
            using (validator form = new validator())
            {
                form.Show();
                form.Controls["tbxSerialNumber"].Text = "ACME00000001";
                Assert.Equal("Invalid serial number!", form.Controls["lblSerialNumberStatus"].Text);
                Assert.False(form.Controls["btnShowUsage"].Enabled);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ReportsShowClientUsageOverThreeDays()
        {
            const string serial = "ACME00000001";
            using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["usagereport"].ConnectionString))
            {
                connection.Open();
                Run(connection, "DELETE FROM InstallsRegistry WHERE serial = @p0", serial);
                Run(connection, "INSERT INTO InstallsRegistry (serial, client) VALUES (@p0, @p1)", serial, "Acme Surveys");
                // 2 March has no table. MySql.Data 6.9 loses the connection on a statement that leaves a
                // note, as DROP TABLE IF EXISTS does for a missing table, so notes are off.
                Run(connection, "SET sql_notes = 0");
                // Dropping all three tables gives a clean start on every run and makes sure the
                // middle day has no table at all.
                Run(connection, "DROP TABLE IF EXISTS 2016_03_01, 2016_03_02, 2016_03_03");
                Run(connection, "CREATE TABLE 2016_03_01 LIKE clientActivity");
                Run(connection, "CREATE TABLE 2016_03_03 LIKE clientActivity");
                Log(connection, "2016_03_01", "Acme Surveys", "alice", new DateTime(2016, 3, 1, 8, 0, 0));
                Log(connection, "2016_03_01", "Acme Surveys", "bob", new DateTime(2016, 3, 1, 9, 0, 0));
                Log(connection, "2016_03_01", "Acme Surveys", "alice", new DateTime(2016, 3, 1, 11, 0, 0));
                // These two rows of the other client widen the first day from six to twelve
                // o'clock; they count only when the report is not limited to this client.
                Log(connection, "2016_03_01", "Other Co", "carol", new DateTime(2016, 3, 1, 6, 0, 0));
                Log(connection, "2016_03_01", "Other Co", "carol", new DateTime(2016, 3, 1, 12, 0, 0));
                Log(connection, "2016_03_03", "Acme Surveys", "alice", new DateTime(2016, 3, 3, 14, 0, 0));
                Log(connection, "2016_03_03", "Acme Surveys", "alice", new DateTime(2016, 3, 3, 16, 0, 0));
            }

            using (Reports form = new Reports(serial))
            using (Timer pressOk = new Timer { Interval = 200 })
            {
                // For a day with no table getHoursForDate shows a message box; press its OK as a user would.
                pressOk.Tick += (sender, e) =>
                {
                    // ToList takes a snapshot, since closing a form changes Application.OpenForms
                    // while it is being enumerated; the report form itself is kept open.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                        dialog.Close();
                };
                // The timer is started before Show, so it is already ticking when a blocking
                // dialog appears during the report.
                pressOk.Start();
                form.Show();
                Assert.Equal("Acme Surveys", form.Controls["lblClientName"].Text);
                ((DateTimePicker)form.Controls["dtpDateStart"]).Value = new DateTime(2016, 3, 1);
                ((DateTimePicker)form.Controls["dtpDateEnd"]).Value = new DateTime(2016, 3, 3);
                ((Button)form.Controls["btnShowReport"]).PerformClick();

                // Five equals first-to-last log per day for this client: eight to eleven on the
                // first day is 3 hours, two to four on the third day is 2.
                Assert.Equal("Usage hours: 5", form.Controls["lblUsageHours"].Text);
                // These are the five rows for this client across the two days that have tables:
                // three on the first day, two on the third.
                Assert.Equal("License requests: 5", form.Controls["lblLicenseRequests"].Text);
                Assert.Equal(new[] { "3", "2" }, Cells((DataGridView)form.Controls["dgvRequestsData"]));
                Assert.Equal(new[] { "alice", "bob", "alice" }, Cells((DataGridView)form.Controls["dgvUserNames"]));
                Assert.Contains("2016_03_02' doesn't exist", form.Controls["tbxFailures"].Text);

                ((CheckBox)form.Controls["cbxThisClientOnly"]).Checked = false;
                ((Button)form.Controls["btnShowReport"]).PerformClick();
                // With the other client counted, the first day spans six to twelve, or 6 hours,
                // and the third day adds 2 to give 8; its two rows raise requests from 5 to 7.
                Assert.Equal("Usage hours: 8", form.Controls["lblUsageHours"].Text);
                Assert.Equal("License requests: 7", form.Controls["lblLicenseRequests"].Text);
            }
        }

        static void Run(MySqlConnection connection, string sql, params object[] values)
        {
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        // The table name is one of the test's own; logTime is in seconds.
        static void Log(MySqlConnection connection, string table, string client, string user, DateTime time)
        {
            // The table name is pasted into the text because an identifier cannot be a parameter;
            // the time becomes whole seconds since the Unix epoch, with no time-zone conversion.
            Run(connection, "INSERT INTO " + table + " (clientName, userName, activityType, logTime) VALUES (@p0, @p1, @p2, @p3)",
                client, user, "license", (long)(time - new DateTime(1970, 1, 1)).TotalSeconds);
        }

        static string[] Cells(DataGridView grid)
        {
            // Only the first cell of each row is read; Convert.ToString turns a null value into an
            // empty string.
            return grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[0].Value)).ToArray();
        }
    }
}
