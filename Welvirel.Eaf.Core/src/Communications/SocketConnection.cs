/*
 * Wraps one IPv4 TCP socket for plain ASCII text exchange with a device. Connect creates and
 * connects the socket with the stored timeouts. Send and Receive move text only while the
 * m_connected flag is set, and Disconnect or Dispose close the socket. Failures are logged through
 * Logger rather than thrown. Connect and Disconnect raise StateChanged with the current flag.
 * Receive uses a very short timeout, so callers can poll it repeatedly, and a hard socket error
 * or a close by the peer during a receive disconnects.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Globalization;
using Welvirel.Eaf.Core.Diagnostics;

namespace Welvirel.Eaf.Core.Communications
{
    public class SocketConnection : IDisposable
    {
        #region Constants

        /// <summary>
        /// Ten milliseconds keeps each Receive call short: with no data waiting, it times out
        /// quickly and returns an empty string.
        /// </summary>
        private const int DEFAULT_RECEIVETIMEOUT_MS = 10;
        private const int DEFAULT_SENDTIMEOUT_MS = 1000;
        /// <summary>
        /// Native Winsock code, checked against NativeErrorCode in Connect and against ErrorCode in
        /// Receive, so that a would-block is not treated as fatal.
        /// </summary>
        private const int NATIVEERRORCODE_WSAEWOULDBLOCK = 0x2733;

        #endregion

        #region Contructors/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SocketConnection()
        {
            // These are defaults only; the values reach the socket when Connect creates it.
            m_receiveTimeout = DEFAULT_RECEIVETIMEOUT_MS;
            m_sendTimeout = DEFAULT_SENDTIMEOUT_MS;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the current m_connected value: twice per Connect (first false, then the
        /// result) and once per Disconnect.
        /// </summary>
        public event EventHandler<ConnectionStateEventArgs> StateChanged;

        #endregion

        #region Methods

        /// <summary>
        /// This method creates the socket with the configured send and receive
        /// timeouts and connects it to the given address and port.
        /// If the connection fails, the connection is flagged as disconnected.
        /// The StateChanged event is raised before and after the attempt.
        /// </summary>
        public void Connect(string ipAddress, int port)
        {
            try
            {
                // The flag is cleared and announced before the attempt, so listeners see a
                // disconnected state even while reconnecting.
                m_connected = false;
                OnStateChanged();

                // declare the end point used to set-up the socket
                IPEndPoint ep = new IPEndPoint(IPAddress.Parse(ipAddress), port);

                // create a socket using the default settings; a socket left from an earlier
                // attempt is closed first
                if (m_socket != null)
                {
                    m_socket.Close();
                }
                m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // The timeouts are read from the properties here, so changing them later affects
                // only the next Connect.
                m_socket.SetSocketOption(
                    SocketOptionLevel.Socket,
                    SocketOptionName.ReceiveTimeout,
                    this.ReceiveTimeout);
                m_socket.SetSocketOption(
                    SocketOptionLevel.Socket,
                    SocketOptionName.SendTimeout,
                    this.SendTimeout);

                // Connect to the destination machine
                m_socket.Connect(ep);

                // Socket.Connect throws on failure, so this branch is the normal path after a
                // successful connect, and any exception goes to the outer catch.
                if (m_socket.Connected)
                {
                    bool blockingState = m_socket.Blocking;
                    try
                    {
                        // A zero-byte send on a non-blocking socket probes the new link without
                        // transmitting data; Blocking is switched off only for this probe.
                        byte[] tmp = new byte[1];
                        m_socket.Blocking = false;
                        m_socket.Send(tmp, 0, SocketFlags.None);
                        Logger.WriteActivity(String.Format(CultureInfo.InvariantCulture, "Socket connected to {0}", m_socket.RemoteEndPoint));
                    }
                    catch (SocketException e1)
                    {
                        // Would-block means the link is up but the send buffer is busy; any other
                        // code is only logged here.
                        if (e1.NativeErrorCode.Equals(NATIVEERRORCODE_WSAEWOULDBLOCK))
                        {
                            Logger.WriteError("Still connected, but the send would block.");
                        }
                        else
                        {
                            Logger.WriteError(String.Format(CultureInfo.InvariantCulture, "Disconnected: error code {0}!", e1.NativeErrorCode));
                        }
                    }
                    finally
                    {
                        // Restores the socket's previous blocking mode, whether the probe
                        // succeeded or threw.
                        m_socket.Blocking = blockingState;
                    }
                    // Set whenever Socket.Connected was true, whatever the probe reported.
                    m_connected = true;
                }
                // otherwise an exception is thrown
            }
            catch (Exception ex)
            {
                // Catches a malformed address string, a non-IPv4 address on this InterNetwork
                // socket, and refused or timed-out connects, so these failures are logged and never
                // escape Connect.
                Logger.WriteError(String.Format(CultureInfo.InvariantCulture, "Exception\nErrorMessage: {0}", ex.Message));
                m_connected = false;
            }
            // This call is outside the try, so an exception from a handler here reaches the
            // caller; one thrown during the first notification is caught and leaves the state
            // false.
            OnStateChanged();
        }

        /// <summary>
        /// This method deactivates the connection and closes the socket.
        /// </summary>
        public void Disconnect()
        {
            try
            { // Disable receiving and sending of data
                // If Connect never created a socket, m_socket is null and this throws; the catch
                // still clears the flag and the finally still notifies.
                m_socket.Shutdown(SocketShutdown.Both);
                // Close the socket connection
                m_socket.Close();
                m_socket = null;
                m_connected = false;
            }
            catch (Exception ex)
            {
                Logger.WriteError(String.Format(CultureInfo.InvariantCulture, "Exception\nErrorMessage: {0}", ex.Message));
                // A failed shutdown still releases the socket.
                if (m_socket != null)
                {
                    m_socket.Close();
                    m_socket = null;
                }
                m_connected = false;
            }
            finally
            {
                // Runs on every path, so StateChanged fires even when the shutdown failed.
                Logger.WriteActivity("Socket disconnected");
                OnStateChanged();
            }
        }

        /// <summary>
        /// This method transmits a text string to the connected device.
        /// 
        /// This method is non blocking. If the data cannot be sent,
        /// the error is logged and the data will not be re-sent.
        /// Therefore it is the responsibility of the caller method
        /// to verify the state of the flag Connected.
        /// </summary>
        /// <param name="text">text string to be sent</param>
        public void Send(string text)
        {
            // Null or empty text is ignored without logging.
            if (!String.IsNullOrEmpty(text))
            {
                if (m_connected)
                {
                    // Text is ASCII-encoded, so any character above 127 is sent as a question
                    // mark.
                    try
                    {
                        // Form a byte array from the text string
                        Byte[] message = Encoding.ASCII.GetBytes(text);
                        bool blockingFlag = m_socket.Blocking;
                        // The send runs non-blocking, so a full send buffer raises an exception
                        // that the catch logs, instead of waiting for the send timeout.
                        m_socket.Blocking = false;
                        m_socket.Send(message);
                        m_socket.Blocking = blockingFlag;
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteError(String.Format(CultureInfo.InvariantCulture, "Exception\nErrorMessage: {0}", ex.Message));
                    }
                }
                else
                {
                    // Line breaks are stripped from the logged text so the error stays on one log
                    // line.
                    Logger.WriteError(String.Format(CultureInfo.InvariantCulture, "'{0}' cannot be sent, because the connection is disconnected", text.Replace(Environment.NewLine, String.Empty)));
                }
            }
        }

        /// <summary>
        /// Receives data from a bound Socket
        /// Please make sure that the connection flag is active.
        /// The empty string is returned if no data could be received.
        /// On a socket error other than a timeout or a would-block, the connection is disconnected.
        /// </summary>
        /// <returns>Returns the received data</returns>
        public string Receive()
        {
            if (m_connected)
            {
                try
                {
                    // One call returns at most 32768 bytes; anything longer stays queued for later
                    // calls, so a message may arrive split across calls.
                    Byte[] buffer = new Byte[32768];   // Maximum: 32Kbyte
                    Int32 bytesReceived = m_socket.Receive(buffer);
                    // When the peer closes gracefully, Receive returns 0 bytes: the connection is
                    // disconnected and the empty string is returned.
                    if (bytesReceived == 0)
                    {
                        this.Disconnect();
                    }
                    return Encoding.ASCII.GetString(buffer, 0, bytesReceived);
                }
                catch (SocketException ex)
                {
                    // Timeouts, which the 10 ms default makes routine, and would-blocks count as
                    // "no data" and fall through to the empty return; any other socket error is
                    // fatal.
                    if (ex.ErrorCode != (int)SocketError.TimedOut && ex.ErrorCode != NATIVEERRORCODE_WSAEWOULDBLOCK)
                    {
                        Logger.WriteError(String.Format(CultureInfo.InvariantCulture, "SocketException\nErrorCode: {0}\nErrorMessage: {1}",
                            ex.ErrorCode, ex.Message));
                        Logger.WriteError("Disconnect");
                        // Disconnect clears the flag and raises StateChanged, so later Receive
                        // calls return empty at once and Send only logs until Connect succeeds
                        // again.
                        this.Disconnect();
                    }
                }
                catch (Exception ex)
                {
                    // Other failures, such as a null or closed socket, are logged without changing
                    // the connection state.
                    Logger.WriteError(String.Format(CultureInfo.InvariantCulture, "Exception\nErrorMessage: {0}", ex.Message));
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Value in milliseconds with no range check; it takes effect only at the next Connect, and
        /// 0 would make Receive wait indefinitely.
        /// </summary>
        public int ReceiveTimeout
        {
            get
            {
                return m_receiveTimeout;
            }
            set
            {
                m_receiveTimeout = value;
            }
        }

        /// <summary>
        /// Value in milliseconds, applied the same way as ReceiveTimeout; the non-blocking sends in
        /// Connect and Send do not wait on it.
        /// </summary>
        public int SendTimeout
        {
            get
            {
                return m_sendTimeout;
            }
            set
            {
                m_sendTimeout = value;
            }
        }

        /// <summary>
        /// Flag indicating that a socket connection has been established
        /// </summary>
        public bool Connected
        {
            get
            {
                return m_connected;
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~SocketConnection()
        {
            Dispose(false);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Handlers run synchronously on the caller's thread and receive the flag value at that
        /// moment.
        /// </summary>
        private void OnStateChanged()
        {
            if (StateChanged != null)
            {
                StateChanged(this, new ConnectionStateEventArgs(m_connected));
            }
        }

        /// <summary>
        /// isDisposing is not consulted, so Dispose and the finalizer both close the socket without
        /// Shutdown and without raising StateChanged; m_isDisposed makes repeat calls do nothing.
        /// </summary>
        private void Dispose(bool isDisposing)
        {
            if (m_isDisposed)
            {
                return;
            }
            if (m_socket != null)
            {
                m_socket.Close();
                m_socket = null;
            }
            m_isDisposed = true;
        }
        #endregion

        #region Fields
        /// <summary>
        /// The socket managed by this connection.
        /// The flag 'Connected' must be verified before the socket connection is used.
        /// </summary>
        private Socket m_socket;

        /// <summary>
        /// True if the communication socket was connected during the last connect attempt
        /// </summary>
        private bool m_connected;

        /// <summary>
        /// True if the communication socket was already disposed
        /// </summary>
        private bool m_isDisposed;
        /// <summary>
        /// Both timeouts are in milliseconds and are set from the constants in the constructor.
        /// </summary>
        private int m_receiveTimeout;
        private int m_sendTimeout;
        #endregion
    }
}
