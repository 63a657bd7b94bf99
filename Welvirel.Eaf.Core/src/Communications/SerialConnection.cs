/*
 * Drives a serial port one command at a time. Each Send reopens the port and starts a background
 * reader that appends incoming ASCII text to m_receivedData every 50 ms. Send then writes the
 * payload and polls that buffer through the command's response parser until the parser accepts the
 * text or the timeout runs out. The reader and the sending thread share m_receivedData, under its
 * lock, and the m_communicationActive flag. Completion is raised, the port is closed and the
 * response is returned on the caller's thread; any failure closes the port, shows a message box,
 * raises completion as failed and returns null.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.IO;

namespace Welvirel.Eaf.Core.Communications
{
    public class SerialConnection : ConnectionIfc
    {

        #region Enums

        public enum BaudRate
        {
            Baudrate1200 = 1200,
            Baudrate2400 = 2400,
            Baudrate4800 = 4800,
            Baudrate9600 = 9600,
            Baudrate19200 = 19200,
            Baudrate38400 = 38400,
            Baudrate57600 = 57600,
            Baudrate115200 = 115200,
        }

        #endregion

        /// <summary>
        /// m_asyncReadWaitTime => Achieved minimum waittime during thread cycle 50ms
        /// </summary>
        private const int ASYNC_READ_WAITTIME_MS = 50;

      
        public event CommandCompletedEventHandler CommandCompleted;
        public event CommandProgressEventHandler CommandProgress;
        #region Properties
            public CommandIfc ActiveCommand
            {
                get { return m_activeCommand; }
            }

            public SerialPort SerialPort
            {
                get { return m_serialPort; }
            }
        #endregion

        private SerialPort m_serialPort;
        private CommandIfc m_activeCommand;
        private Thread m_readThread;
        private volatile bool m_keepReading;
        private volatile bool m_communicationActive;
        /// <summary>
        /// Holds every decoded byte since the last Clear in Send, so the parser always sees the
        /// whole reply so far, not just the newest chunk.
        /// </summary>
        private volatile StringBuilder m_receivedData = new StringBuilder();


        /// <summary>
        /// The settings are fixed at 9600 baud, 8 data bits, no parity, one stop bit and no flow
        /// control; the port is not opened here but on each Send.
        /// </summary>
        public SerialConnection(string comPort)
        {
            m_serialPort = new SerialPort();

            m_serialPort.PortName = comPort;
            m_serialPort.BaudRate = (int)BaudRate.Baudrate9600;
            m_serialPort.Parity = Parity.None;
            m_serialPort.DataBits = 8;
            m_serialPort.StopBits = StopBits.One;
            m_serialPort.Handshake = Handshake.None;

        }

        protected void OnCommandCompleted(object sender, CommandCompletedEventArgs e)
        {
            if (CommandCompleted != null)
            {
                CommandCompleted(this, e);
            }
        }

        protected void OnCommandProgress(object sender, int e )
        {
            if (CommandProgress != null)
            {
                CommandProgress(this, e);
            }
        }

        /// <summary>
        /// Closing first means every call starts from a shut port with no reader thread, so
        /// repeated Sends never stack reader threads. Open failures are swallowed here; the next
        /// Write then throws and Send's catch reports it.
        /// </summary>
        private void Open()
        {
            Close();

            try
            {
                m_serialPort.ReadTimeout = ASYNC_READ_WAITTIME_MS;
                m_serialPort.WriteTimeout = ASYNC_READ_WAITTIME_MS;

                m_serialPort.Open();
                StartReading();
            }
            catch 
            {
            }
        }

        public void Close()
        {
            StopReading();
            m_serialPort.Close();
        }

        private void StartReading()
        {
            if (!m_keepReading)
            {
                m_keepReading = true;
                m_readThread = new Thread(ReadPort);
                m_readThread.Start();
            }
        }

        /// <summary>
        /// Join waits until ReadPort sees the cleared flag, which can take up to one 50 ms sleep,
        /// so Close blocks its caller for that long.
        /// </summary>
        private void StopReading()
        {
            if (m_keepReading)
            {
                m_keepReading = false;
                m_readThread.Join(); //block until exits
                m_readThread = null;
            }
        }

        private void ReadPort()
        {
            while (m_keepReading)
            {

                if (m_serialPort.IsOpen)
                {
                    byte[] readBuffer = new byte[m_serialPort.ReadBufferSize + 1];
                    try
                    {
                        
                        if (m_serialPort.BytesToRead > 0)
                        {
                            int count = m_serialPort.Read(readBuffer, 0, m_serialPort.ReadBufferSize);
                            // Encoding.ASCII turns any byte above 127 into a question mark.
                            string buffer = Encoding.ASCII.GetString(readBuffer, 0, count);
                            lock (m_receivedData)
                            {
                                m_receivedData.Append(buffer);
                            }
                            m_communicationActive = true;

                        }
                        else
                        {
                            // No bytes were waiting in this cycle, which lets Send's wait loop run
                            // the parser.
                            m_communicationActive = false;    
                        }
                    }
                    catch (TimeoutException)
                    {
                    }
                }
                Thread.Sleep(ASYNC_READ_WAITTIME_MS);
            }
        }

        public CommandResponseIfc Send(CommandIfc command)
        {
            try
            {
                m_activeCommand = command;
                Open();

                // Drops text left over from earlier traffic so the parser sees only this command's
                // reply.
                lock (m_receivedData)
                {
                    m_receivedData.Clear();
                }
                if (command.Filename != null)
                {
                    int nLength;
                    // The file is read once here only to count lines for the percentage, then
                    // again line by line below. An empty file never enters the loop, so a zero
                    // count is never divided by.
                    nLength = File.ReadAllLines(command.Filename).Length;
                
                    int i = 0;
                    String line = String.Empty;
                   
                    using (StreamReader sr = new StreamReader(command.Filename))
                    {
                        while (sr.Peek() >= 0)
                        {
                            line = sr.ReadLine();
                            m_serialPort.Write(line + "\r");

                            i++;
                           
                            // Integer percentage of lines written: for 3 lines the events carry
                            // 33, 66 and 100, and the last line always gives 100.
                            int currentPosition = (100 * i) / nLength;
                            OnCommandProgress(this, currentPosition);
                            // Adds 10 ms per line, so 1000 lines take at least 10 s before the
                            // reply wait begins.
                            Thread.Sleep(10);
                            
                            
                        }
                    }
                }

                else if (command.Stream != null)
                {
                    List<string> lines = new List<string>();

                    // Reading starts at the stream's current position, and disposing the reader
                    // also closes the MemoryStream.
                    using (StreamReader sr = new StreamReader(command.Stream))
                    {
                        while (sr.EndOfStream == false)
                        {
                            lines.Add(sr.ReadLine());
                        }
                    }

                    int nLength;
                    nLength = lines.Count;
                    int i = 0;
                 
                    foreach (string s in lines)
                    {
                        m_serialPort.Write(s + "\r");
                        i++;

                        int currentPosition = (100 * i) / nLength;
                        OnCommandProgress(this, currentPosition);
                        Thread.Sleep(10);
                        }
                    }

                else
                {
                    // The string is written exactly as given, with no carriage return added, so it
                    // must carry any terminator the device needs.
                    m_serialPort.Write(m_activeCommand.CommandString); 
                } 
             
                CommandResponseIfc resp = m_activeCommand.CommandResponse;
                TimeSpan timeout = m_activeCommand.TimeOut;
                int waitedTime = 0;

                bool finished = false;
                // Polls every 50 ms, but only cycles in which the reader found no new data run the
                // parser and count toward the timeout, so a reply that keeps streaming extends the
                // wait. Example: a 2 s timeout allows 40 quiet polls, and if Parse never returns
                // true the loop ends after those 40.
                while (!finished && (waitedTime < (int)timeout.TotalMilliseconds))
                {
                    Thread.Sleep(ASYNC_READ_WAITTIME_MS);
                    if (!m_communicationActive)
                    {
                        string receivedData;
                        lock (m_receivedData)
                        {
                            receivedData = m_receivedData.ToString();
                        }
                        finished = resp.Parse(receivedData);
                        waitedTime += ASYNC_READ_WAITTIME_MS;
                    }
                }
                

                // Reports success whether the parser accepted the reply or the wait timed out.
                CommandCompletedEventArgs args = new CommandCompletedEventArgs(true, resp);
                OnCommandCompleted(this, args);
                Close();

                return resp;
            }
            catch (Exception e)
            {
                Close();

                string errorMsg = e.Message;
                string caption = "ERROR Handling";

                // Matches the message of the exception thrown when writing to a port that is not
                // open, and adds the port name to the dialog text.
                if (errorMsg.Contains("The port is closed."))
                {
                    caption = "COM ERROR";
                    errorMsg = e.Message +" Please check if '" + m_serialPort.PortName + "' is already in use!";
                
                }
                MessageBox.Show(errorMsg, caption, MessageBoxButton.OK, MessageBoxImage.Error);
                OnCommandCompleted(this, new CommandCompletedEventArgs(false, command.CommandResponse));
                return null;
            }
        }
    }
}
