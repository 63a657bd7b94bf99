/*
 * Wraps one connection and re-raises its progress and completion events with the queue as sender.
 * Enqueue hands each command straight to the connection on the caller's thread, which blocks until
 * the reply is parsed or timed out, so event handlers run on that thread too. Activate starts a
 * thread that drains m_sendQueue under its lock. Activate and Deactivate cast the connection to
 * SerialConnection, so they require that type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO.Ports;
using System.Windows;

namespace Welvirel.Eaf.Core.Communications
{
    /// <summary>
    /// Queue and MessageQueue;
    /// 
    /// </summary>
    public class CommandQueue
    {
        private const int SEND_QUEUE_SIZE_MAX = 500000;

        public event ActiveCommandChangedEventHandler ActiveCommandChanged;
        public event CommandCompletedEventHandler CommandCompleted;
        public event CommandProgressEventHandler CommandProgress;

        private const int ASYNC_READ_RETRY_COUNT = 30;
        private const int ASYNC_READ_WAITTIME_MS = 10;

        private ConnectionIfc m_connection;

        /// <summary>
        /// SEND_QUEUE_SIZE_MAX is only the initial capacity; Queue&lt;T&gt; still grows past it.
        /// </summary>
        private Queue<CommandIfc> m_sendQueue = new Queue<CommandIfc>(SEND_QUEUE_SIZE_MAX);

        private Thread m_handleConnectionThread;
        private bool m_handleConnectionCancel;

        /// <summary>
        /// Set false by Enqueue before each send and true by the completion handler, which the
        /// connection raises on success and on failure alike.
        /// </summary>
        private bool m_commandProcessed;

        #region Ctor

        public CommandQueue(ConnectionIfc connection)
        {
            m_connection = connection;

            m_connection.CommandCompleted += new CommandCompletedEventHandler(m_connection_CommandCompleted);
            m_connection.CommandProgress += new CommandProgressEventHandler(m_connection_CommandProgress);
        }

        private void m_connection_CommandProgress(object sender, int e)
        {
            OnCommandProgress(sender, e);
        }

        private void m_connection_CommandCompleted(object sender, CommandCompletedEventArgs e)
        {
            // Listeners are notified before the flag is set, so inside a CommandCompleted handler
            // CommandProcessed still reads false.
            OnCommandCompleted(sender, e);
            m_commandProcessed = true;
        }


        #endregion

        #region Implementation

        /// <summary>
        /// Each pass takes the queue's monitor, sends every queued command in order and releases
        /// the lock in finally. Any exception from Send is swallowed, and the remaining items wait
        /// for the next pass.
        /// </summary>
        private void HandleConnection()
        {
            while (!m_handleConnectionCancel)
            {
                CommandIfc command = null;

                Monitor.Enter(m_sendQueue);
                  
                try
                {
                    while (m_sendQueue.Count > 0)
                    {
                        command = m_sendQueue.Dequeue();
                        

                        m_connection.Send(command);
                      
                    }
                }
                catch 
                {
                
                }  finally
                {
                    Monitor.Exit(m_sendQueue);
                }
       
            }
        }

        #endregion

        #region CommandQueue Members

        /// <summary>
        /// Sends synchronously, so by the time this returns CommandProcessed is true, whether Send
        /// succeeded or failed.
        /// </summary>
        public void Enqueue(CommandIfc command)
        {
            m_commandProcessed = false;
           
            m_connection.Send(command);
        }

        public bool CommandProcessed
        {
            get { return m_commandProcessed; }
        }


        public Boolean Activate()
        {
            // Only the first call starts the thread and returns true; later calls return false,
            // even after Deactivate.
            if (m_handleConnectionThread == null)
            {
                m_handleConnectionThread = new Thread(HandleConnection);
                // The thread is named after the port, e.g. HandleConnection_COM3; the cast throws
                // InvalidCastException for any other connection type.
                m_handleConnectionThread.Name = "HandleConnection_" + ((SerialConnection)m_connection).SerialPort.PortName;
                m_handleConnectionThread.Start();
                return true;
            }
            return false;
        }

        public bool Deactivate()
        {
            m_handleConnectionCancel = true;
            ((SerialConnection)m_connection).Close();
            return true;
        }

        public CommandIfc CurrentCommand { get; set; }


        #endregion
        #region EventTriggering

        protected void OnActiveCommandChanged(object sender , ActiveCommandChangedEventArgs e)
        {
           if (ActiveCommandChanged != null)
            {
                ActiveCommandChanged(this, e);
            }
        }

        protected void OnCommandCompleted(object sender, CommandCompletedEventArgs e)
        {
            if (CommandCompleted != null)
            {
                CommandCompleted(this, e);
            }

        }

        protected void OnCommandProgress(object sender, int e)
        {
            if (CommandProgress != null)
            {
                CommandProgress(this, e);
            }

            
        }

        #endregion
    }
}
