/*
 * These tests run SocketConnection against a TcpListener on a loopback port chosen by the system.
 * The main test connects, sends a command, answers from the accepted peer socket and disconnects.
 * It then reconnects and closes the peer, recording each StateChanged IsConnected value to check
 * the order of events. The second test checks that connecting to a port with no listener leaves
 * Connected false.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Welvirel.Eaf.Core.Communications;
using Xunit;

namespace Mimeto.Tests
{
    public class SocketConnectionTests
    {
        private static string ReceiveUntil(SocketConnection connection, string expected)
        {
            string received = string.Empty;
            // Receive may return the reply in pieces or return nothing yet, so chunks are appended
            // for up to 200 polls. The loop stops only on an exact match, and whatever was
            // gathered is returned so that a mismatch fails at the assert instead of looping
            // forever.
            for (int i = 0; i < 200 && received != expected; i++)
            {
                received += connection.Receive();
            }
            return received;
        }

        [Fact]
        public void ConnectSendReceiveDisconnect()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                using (SocketConnection connection = new SocketConnection())
                {
                    List<bool> states = new List<bool>();
                    connection.StateChanged += (sender, e) => states.Add(e.IsConnected);

                    connection.Connect("127.0.0.1", port);
                    Assert.True(connection.Connected);
                    // One Connect records false and then true, so a false event comes before the
                    // connected one.
                    Assert.Equal(new[] { false, true }, states);

                    // Connect already succeeded through the listener backlog, so the peer can be
                    // accepted afterwards.
                    using (Socket peer = listener.AcceptSocket())
                    {
                        connection.Send("SW;\r");
                        byte[] buffer = new byte[16];
                        // The 4-byte command is expected in one read of up to 16 bytes.
                        int count = peer.Receive(buffer);
                        Assert.Equal("SW;\r", Encoding.ASCII.GetString(buffer, 0, count));

                        peer.Send(Encoding.ASCII.GetBytes("OK;\r"));
                        Assert.Equal("OK;\r", ReceiveUntil(connection, "OK;\r"));
                    }

                    connection.Disconnect();
                    Assert.False(connection.Connected);
                    Assert.Equal(new[] { false, true, false }, states);
                    // After Disconnect, Receive returns an empty string instead of throwing.
                    Assert.Equal(string.Empty, connection.Receive());

                    // A peer that closes the link is seen by the next Receive.
                    connection.Connect("127.0.0.1", port);
                    // The peer socket is closed as soon as it is accepted, which ends the link
                    // from the far side.
                    listener.AcceptSocket().Close();
                    // "no reply" never arrives, so all 200 polls run. This gives Receive the
                    // chance to notice the closed link.
                    ReceiveUntil(connection, "no reply");
                    Assert.False(connection.Connected);
                    // The second Connect adds false and true again, and the detected close adds a
                    // final false.
                    Assert.Equal(new[] { false, true, false, false, true, false }, states);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void RefusedPortLeavesConnectedFalse()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener frees a port that now refuses connections. Connect must return
            // without throwing for the assert to run.
            listener.Stop();

            using (SocketConnection connection = new SocketConnection())
            {
                connection.Connect("127.0.0.1", port);
                Assert.False(connection.Connected);
            }
        }
    }
}
