using System;
using System.Linq;
using Daldevel.RemoteDesktopManager.Business.Connections;
using Daldevel.RemoteDesktopManager.Business.DataSources;
using Daldevel.RemoteDesktopManager.Business.Entities;
using Daldevel.RemoteDesktopManager.Business.Options;
using Daldevel.RemoteDesktopManager.Kernel;
using Xunit;

namespace RemoteDesktopManager.Tests
{
    public class RDMSWebApiClientTests
    {
        [Fact]
        public void SendsEachUpdateToTheServerAndLogsTheCallsAtVerbose()
        {
            // The level is static, so each test sets its own instead of depending on which test
            // ran before.
            ProfileService.Level = ProfilerLevel.Verbose;
            var client = new RDMSWebApiClient(StandIns.Address + "/rdms");
            var logEntry = new ConnectionLogEntity { ID = Guid.NewGuid(), ConnectionID = Guid.NewGuid(), Start = DateTime.UtcNow };
            var document = Guid.NewGuid();

            var (_, log) = StandIns.Capture(() =>
            {
                var summary = new ConnectionHandbookPageSummary { ID = Guid.NewGuid(), ConnectionID = logEntry.ConnectionID, Name = "Runbook" };
                Assert.True(client.UpdateConnectionHandbookPageSummaries(new[] { summary }).IsSuccess);
                Assert.Equal(logEntry.ID, client.UpdateLogEntry(logEntry).ID);
                Assert.Equal(logEntry.ID, client.UpdateLogEntryEnd(new LogConnectionClosedInfo { ID = logEntry.ID, End = DateTime.UtcNow }).ID);
                // No ID is sent for the configuration, so the test only checks that the returned
                // ID is not empty.
                var configuration = client.UpdatePasswordConfiguration(new PasswordConfiguration { MinimumLength = 12, RequireDigit = true });
                Assert.True(configuration.IsSuccess);
                Assert.NotEqual(Guid.Empty, configuration.ID);
                Assert.True(client.UpdateUserName(new UserEntity { ID = Guid.NewGuid(), Name = "Ada" }).IsSuccess);
                Assert.Equal(document, client.UploadAttachmentDocument(document, new byte[] { 1, 2, 3 }).ID);
            });

            Assert.Equal("Runbook", (string)DataSourceStandIn.Received["connection-handbook-page-summaries"][0]["Name"]);
            Assert.NotNull(DataSourceStandIn.Received["connection-log/end"]["End"]);
            Assert.Equal(12, (int)DataSourceStandIn.Received["password-configuration"]["MinimumLength"]);
            Assert.Equal("Ada", (string)DataSourceStandIn.Received["user-name"]["Name"]);
            // The bytes 1, 2, 3 arrive as the Base64 JSON string "AQID".
            Assert.Equal("AQID", (string)DataSourceStandIn.Received[$"attachments/{document}"]);
            // The hidden prefix shows as its number in this build.
            Assert.Equal(6, log.Split('\n').Count(line => line.Contains("229893POST ")));
        }

        [Fact]
        public void RefusesTheEndOfAnUnknownLogEntryAndLogsNothingBelowVerbose()
        {
            // At None, no debug lines are written, even though a request is made.
            ProfileService.Level = ProfilerLevel.None;
            var client = new RDMSWebApiClient(StandIns.Address + "/rdms");

            var (_, log) = StandIns.Capture(() =>
            {
                var result = client.UpdateLogEntryEnd(new LogConnectionClosedInfo { ID = Guid.NewGuid(), End = DateTime.UtcNow });
                Assert.False(result.IsSuccess);
                // A refused end comes back as a result with IsSuccess false and a message, not as
                // an exception.
                Assert.Contains("was started", result.ErrorMessage);
            });

            Assert.Equal("", log);
        }
    }
}
