/*
 * Static assertion helpers. AssertDebug and AssertWarning log a failed condition with its message
 * and the current call stack, while AssertException throws AssertionException. The argument checks
 * build on AssertException, so a failed check always throws. Every failed assertion first reads
 * IsDebuggerAttached, whose value is taken once and cached in s_isDebuggerAttached.
 */
using System;
using System.Globalization;
using System.Diagnostics;

namespace Welvirel.Eaf.Core.Diagnostics
{
    /// <summary>
    /// This class is used to make assertions about obligatory conditions, notifying them everywhere.
    /// </summary>
    public static class Check
    {
        #region Fields

        /// <summary>
        /// Null until IsDebuggerAttached is first read, then holds that first answer for the life
        /// of the process.
        /// </summary>
        private static bool? s_isDebuggerAttached;

        #endregion

        #region Assert methods

       

        /// <summary>
        /// Writes a debug log entry if the given assertion is false.
        /// </summary>
        /// <param name="assertion">mandatory</param>
        public static void AssertDebug(bool assertion)
        {
            AssertDebug(assertion, null);
        }

        /// <param name="assertion">mandatory</param>
        /// <param name="message">message for the log entry</param>
        public static void AssertDebug(bool assertion, string message)
        {
            if (!assertion)
            {
                // A null message becomes empty, so the log reads Message: '' instead of failing on
                // the ToString call below.
                if (message == null)
                {
                    message = string.Empty;
                }

                TryToShowDebugAssert(message);
                // The stack trace is taken here, so it includes the Check frames above the
                // caller's own.
                Logger.WriteDebug(string.Format(CultureInfo.CurrentCulture, "Debug Assertion failed. Message: '{0}', CallStack: '{1}'.", message.ToString(CultureInfo.CurrentCulture), Environment.StackTrace.ToString(CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Writes a warning log entry if the given assertion is false.
        /// </summary>
        /// <param name="assertion">mandatory</param>
        public static void AssertWarning(bool assertion)
        {
            AssertWarning(assertion, null);
        }

        /// <param name="assertion">mandatory</param>
        /// <param name="message">message for the log entry</param>
        public static void AssertWarning(bool assertion, string message)
        {
            if (!assertion)
            {
                if (message == null)
                {
                    message = string.Empty;
                }

                TryToShowDebugAssert(message);
                // Logs but does not throw, so the caller carries on after a failed warning
                // assertion.
                Logger.WriteWarning(string.Format(CultureInfo.CurrentCulture, "Assertion failed. Message: '{0}'. CallStack: '{1}'.", message, Environment.StackTrace.ToString(CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Throws an AssertionException if the given assertion is false, otherwise no exception is thrown.
        /// </summary>
        /// <param name="assertion">mandatory</param>
        /// <exception cref="AssertionException" />
        public static void AssertException(bool assertion)
        {
            AssertException(assertion, null);
        }

        /// <param name="assertion">mandatory</param>
        /// <param name="message">message for the AssertionException</param>
        /// <exception cref="AssertionException" />
        public static void AssertException(bool assertion, string message)
        {
            if (!assertion)
            {
                if (message == null)
                {
                    message = string.Empty;
                }

                // A failed check throws right after the debugger lookup, so Check itself logs
                // nothing on this path.
                TryToShowDebugAssert(message);
                throw new AssertionException(message);
            }
        }


        public static void ArgumentNotNullOrEmptyString(string argumentValue, string argumentName)
        {
            // Null is handled first and throws there, so Length is only read on a non-null string;
            // an empty string then throws with the argument name in the message.
            ArgumentNotNull(argumentValue, argumentName);
            if (argumentValue.Length == 0)
            {
                AssertException(false, string.Format(CultureInfo.CurrentCulture, "ArgumentNotNullOrEmptyString, Argument string may not be null or empty: {0}", argumentName));
            }
        }

        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
            {
                AssertException(false, string.Format(CultureInfo.CurrentCulture, "ArgumentNotNull, Argument may not be null: {0}", argumentName));
            }
        }

     

        #endregion

        private static void TryToShowDebugAssert(string message)
        {
            // Only reads IsDebuggerAttached, which fills the cache on the first failed assertion
            // if nothing has read it earlier.
            bool isDebuggerAttached = IsDebuggerAttached;
        }

        public static bool IsDebuggerAttached
        {
            get
            {
                if (s_isDebuggerAttached == null)
                {
                    // Attaching or detaching a debugger later is not reflected, because only the
                    // first read queries Debugger.IsAttached.
                    s_isDebuggerAttached = Debugger.IsAttached;
                }

                return (bool)s_isDebuggerAttached;
            }
        }
    }
}
