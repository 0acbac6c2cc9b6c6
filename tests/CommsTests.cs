/*
 * Checks that a client proxy reaches a host listening on the address held in the print feature's
 * commshost setting. A free loopback port is written into that setting. A host started with the
 * Monitor subclass must answer the client's calls with Monitor's arrays. A host started with no
 * type is expected to answer each call with the called method's name. The setting is cleared in
 * finally, and the default host is then expected to be a local named-pipe address.
 */
using System.Net;
using System.Net.Sockets;
using Raldator.LibUtils;
using Xunit;

namespace Raldator.ClientLibUtils.Tests
{
    public class CommsTests
    {
        public CommsTests()
        {
            TestFiles.Init();
        }

        /// <summary>
        /// Overrides only the two calls the test makes, so answers equal to these arrays show that
        /// the host dispatched to this subclass.
        /// </summary>
        public class Monitor : FenveviaServerComms
        {
            public override string[] GetMonitorStatuses()
            {
                return new[] { "printer ok" };
            }

            public override string[] GetMessages()
            {
                return new[] { "m1", "m2" };
            }
        }

        [Fact]
        public void ClientCallsTheHostAtTheConfiguredAddress()
        {
            // Binding to port 0 lets the system choose a free port. The listener is stopped at
            // once so that the host can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var cfg = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.Print);
            cfg["commshost"] = "http://127.0.0.1:" + port + "/comms";
            try
            {
                var host = new FenveviaServerComms();
                host.Initialise(typeof(Monitor));
                var client = new FenveviaClientComms();
                Assert.NotNull(client.httpProxy);
                Assert.Equal(new[] { "printer ok" }, client.GetMonitorStatuses());
                Assert.Equal(new[] { "m1", "m2" }, client.GetMessages());
                host.Shutdown();

                var placeholder = new FenveviaServerComms();
                placeholder.Initialise();
                Assert.Equal(new[] { "GetMonitorStatuses" }, new FenveviaClientComms().GetMonitorStatuses());
                Assert.Equal(new[] { "GetMessages" }, new FenveviaClientComms().GetMessages());
                placeholder.Shutdown();
            }
            finally
            {
                cfg["commshost"] = null;
            }
            Assert.Equal("net.pipe://localhost", FenveviaServerComms.GetHost());
        }
    }
}
