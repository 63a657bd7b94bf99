/*
 * Logs an exception's full ToString text, or a fixed note for null, as an error and returns true.
 * If the logging itself throws, it returns false instead.
 */
using System;
using Welvirel.Eaf.Core.Diagnostics;
using System.Windows;

namespace Welvirel.Eaf.Core.Diagnostics
{
	public class ExceptionHandler 
	{
		public static bool HandleException(Exception exceptionToHandle)
		{
            try
            {
                if (exceptionToHandle == null)
                {
                    Logger.WriteError("Exception without information");
                }
                else
                {
                    Logger.WriteError(exceptionToHandle.ToString());
                }
                return true; // exception is handled
            }
            catch
            {
                return false;
            }
		}
	}
}
