using Cloud.Sync.Core.Helpers;
using Dapper;
using Microsoft.Data.SqlClient;

namespace Cloud.Sync.Core.Repository
{
    /// <summary>
    /// Reads and writes tenant settings for the two supported database types, "BackOffice" and
    /// "TableTracking".
    /// </summary>
    public class TenantRepository
    {
        /// <summary>
        /// Get the tenant region and database version for the given database type
        /// </summary>
        public static async Task<(int tenantRegion, string tenantVersion)> GetRegionAndVersion(string connectionString, string dbType)
        {
            // Any other dbType returns region 0 and a null version.
            string? tenantVersion = null;
            int tenantRegion = 0;

            using var cnn = new SqlConnection(connectionString);

            if (dbType == TenantType.BackOffice)
            {
                //get the tenant region from the Global config table
                tenantRegion = await cnn.QueryFirstOrDefaultAsync<int>("SELECT TOP(1) OrderAwayLocation FROM GlobalConfigTable WHERE ConfigCounter = 1");

                //get the tenant Backoffice version from the Database version table
                tenantVersion = await cnn.QueryFirstOrDefaultAsync<string>("SELECT CAST([Version] AS NVARCHAR) AS [Version] FROM DBTableVersions WHERE ObjectName = 'Database'");
            }
            else if (dbType == TenantType.TableTracking)
            {
                // The SettingValue is converted to int by Dapper; a missing setting gives 0.
                tenantRegion = await cnn.QueryFirstOrDefaultAsync<int>("SELECT SettingValue FROM SettingsTable WHERE SettingName = 'CloudRegionId'");
                tenantVersion = await cnn.QueryFirstOrDefaultAsync<string>("SELECT SettingValue FROM SettingsTable WHERE SettingName = 'DatabaseVersion'");
            }

            // tenantVersion can still be null here when the row is missing, despite the
            // non-nullable tuple type.
            return (tenantRegion, tenantVersion);
        }

        /// <summary>
        /// Update the Cloud Sync version in the Tenant database
        /// 
        /// - creates a setting if it does not exist
        /// </summary>
        public static async Task UpdateAppVersion(string connectionString, string dbType)
        {
            //get the app version from the assembly
            var appVersion = App.Version;

            using var cnn = new SqlConnection(connectionString);

            if (dbType == TenantType.BackOffice)
            {
                // Update first and insert only when no row changed, so repeated calls keep a
                // single CloudSync_Version setting.
                await cnn.ExecuteAsync(@"
                        UPDATE SettingsTable SET SettingValue = @AppVersion WHERE SettingName = 'CloudSync_Version' 
                        IF @@ROWCOUNT = 0 INSERT INTO SettingsTable (SettingName, SettingValue) VALUES ('CloudSync_Version', @AppVersion)
                    ",
                new { AppVersion = appVersion });
            }
            else if (dbType == TenantType.TableTracking)
            {
                // This schema needs a LocationNumber on insert; -1 is used for the setting row.
                await cnn.ExecuteAsync(@"
                        UPDATE SettingsTable SET SettingValue = @AppVersion WHERE SettingName = 'CloudSync_Version'
                        IF @@ROWCOUNT = 0 INSERT INTO SettingsTable (SettingName, SettingValue, LocationNumber) VALUES ('CloudSync_Version', @AppVersion, -1)
                    ",
                new { AppVersion = appVersion });
            }
        }

        /// <summary>
        /// Get the SQL Shield database reference number
        /// </summary>
        public static async Task<string> GetDatabaseReferenceNumber(string connectionString)
        {
            var dbName = string.Empty;

            //the registration info row as a dictionary
            IDictionary<string, object> registrationInfo;

            using var connection = new SqlConnection(connectionString);

            // Takes the physical path of a data file (type 0) of the current database; a missing
            // row leaves dbName empty.
            var physicalFile = await connection.QueryFirstOrDefaultAsync<string>(@"
                    SELECT      physical_name AS PrimaryFileName 
                    FROM        sys.master_files f
                    INNER JOIN  sys.databases d ON f.database_id = f.database_id
                    WHERE       f.database_id = DB_ID() AND d.name = DB_NAME() AND f.type = 0
                ");

            dbName = physicalFile ?? string.Empty;

            // The connection must be open before switching to master, where the registration
            // procedure is called.
            await connection.OpenAsync();
            await connection.ChangeDatabaseAsync("master");
            // QuerySingleAsync throws unless the procedure returns exactly one row.
            registrationInfo = (IDictionary<string, object>)await connection.QuerySingleAsync("sqlshield_reg_info2", commandType: System.Data.CommandType.StoredProcedure);


            //get the server ID
            string serverID = (string)registrationInfo["CurrentServerID"];

            //create a unique string using the database file name and server ID
            string sumID = $"{dbName}{serverID}Alex Sample, Jordan Example, Robin Placeholder, Casey Demo";

            //sum all string characters as ascii values
            int sum = sumID.Sum(c => (int)c);

            //MidpointRounding.ToEven is banker's rounding
            var result = (long)Math.Round(sum / Math.PI * 100000000, 0, MidpointRounding.ToEven);
            // Example: a character sum of 3000 gives 3000 / π × 10^8 ≈ 95492965855, and the last
            // eight digits "92965855" are returned. D8 pads shorter results to eight digits.
            return result.ToString("D8").Substring(result.ToString("D8").Length - 8);
        }
    }
}
