/*
 * Runs AlleTec under mono against a registered agent service and checks that it exits with 0 and
 * leaves that service running, whether it was stopped or running before. A service whose name
 * differs only in case is left stopped.
 */
using Xunit;

namespace Tests
{
    public class AlleTecTests : Machine
    {
        [Theory]
        [InlineData("Stopped")]
        [InlineData("Running")]
        public void LeavesTheAgentServiceRunning(string status)
        {
            RegisterService("GaldelioUpdateAgent", status);
            Assert.Equal(0, Run("mono", AlleTec).Item1);
            Assert.Equal("Running", ServiceStatus("GaldelioUpdateAgent"));
        }

        [Fact]
        public void LeavesAloneANameThatIsNotTheAgent()
        {
            RegisterService("galdelioupdateagent", "Stopped");
            Assert.Equal(0, Run("mono", AlleTec).Item1);
            Assert.Equal("Stopped", ServiceStatus("galdelioupdateagent"));
        }
    }
}
