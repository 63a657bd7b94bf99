/*
 * Finds boards on serial ports and runs firmware, bootloader and parameter exchanges with them.
 * MctDevice probes each COM port with a software-version query and keeps one MctPort per
 * recognised board under the role name "Controlboard" or "Displayboard". Each MctPort owns one
 * serial connection and command queue. Every operation enqueues a command with a timeout and
 * blocks the caller, polling until the queue reports it processed. Exceptions inside operations
 * become null or false results, and queue progress and completion events are re-raised with the
 * MctPort as sender.
 */
using Custom.Core.Communications;
using Custom.Model.Filter;
using Welvirel.Eaf.Core.Communications;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.IO;
using System.Threading;

namespace Custom.Model.Io
{
  /// <summary>
  /// Holds the role-to-port map built by InitPorts. Callers look ports up by the CONTROLBOARD and
  /// DISPLAYBOARD keys, not by COM port name.
  /// </summary>
  public class MctDevice
  {
    public const string CONTROLBOARD = "Controlboard";
    public const string DISPLAYBOARD = "Displayboard";
    /// <summary>
    /// Stays false while a scan is in progress or if a scan ended with an exception. It becomes
    /// true once InitPorts has looped over every port.
    /// </summary>
    private bool m_initDone = false;

    Dictionary<string, MctPort> m_Ports = new Dictionary<string, MctPort>();

    public MctDevice()
    {
    }

    /// <summary>
    /// Deactivates each port's command queue but leaves the entries in the map.
    /// </summary>
    public void Shutdown()
    {
      foreach (var port in Ports)
        port.Value.Deactivate();
    }

    /// <summary>
    /// Rebuilds the map from scratch, probing ports one after another on the calling thread.
    /// </summary>
    public void InitPorts()
    {
      m_Ports.Clear();
      m_initDone = false;

      List<string> comPorts = GetCOMPorts();

      foreach (var port in comPorts)
      {
        // Opens a separate connection just for this query. A null result, meaning no answer, falls
        // to the default branch and adds nothing.
        string version = GetFirmwareVersion(port);

        // "SWC" and bootloader strings containing 256C, 128C or 256S map to the control board.
        // "SWD" and 256D or 128D map to the display board. A second port reporting the same role
        // makes Dictionary.Add throw; InitPorts does not catch this, so m_initDone stays false.
        switch (version)
        {
          case "SWC":
            m_Ports.Add(CONTROLBOARD, new MctPort(port));
            break;
          case "SWD":
            m_Ports.Add(DISPLAYBOARD, new MctPort(port));
            break;
          default:
            if (version != null && (version.Contains("BOOTLOADER256C") || version.Contains("BOOTLOADER128C")))
              m_Ports.Add(CONTROLBOARD, new MctPort(port));
            if (version != null && version.Contains("BOOTLOADER256S"))
              m_Ports.Add(CONTROLBOARD, new MctPort(port));
            if (version != null && (version.Contains("BOOTLOADER256D") || version.Contains("BOOTLOADER128D")))
              m_Ports.Add(DISPLAYBOARD, new MctPort(port));
            break;
        }

        // Adds half a second per port, so scanning four COM ports takes at least two seconds on
        // top of the query times.
        Thread.Sleep(500);
      }

      m_initDone = true;
    }

    /// <summary>
    /// Lets other code poll whether the last InitPorts run completed.
    /// </summary>
    public bool InitPortsDone
    {
      get { return m_initDone; }
    }

    /// <summary>
    /// Expects a role name such as CONTROLBOARD. A COM port name never matches, because the keys
    /// are roles.
    /// </summary>
    public bool IsMctPortEnable(string mctPort)
    {
      return m_Ports.Keys.Contains(mctPort);
    }

    /// <summary>
    /// Returns the live map itself, so changes made through it affect this device.
    /// </summary>
    public Dictionary<string, MctPort> Ports
    {
      get { return m_Ports; }
    }

    private List<string> GetCOMPorts()
    {
      List<string> ports = new List<string>();
      foreach (var info in COMPortInfo.GetCOMPortsInfo())
        ports.Add(info.Name);
      return ports;
    }

    /// <summary>
    /// Uses a one-second command timeout and deactivates its own queue before returning the answer
    /// string.
    /// </summary>
    private string GetFirmwareVersion(string comPort)
    {
      SerialConnection serialConnection = new SerialConnection(comPort);
      CommandQueue cmdQueue = new CommandQueue(serialConnection);

      { // Get Interface software Type
        CommandResponseSoftwareType response = new CommandResponseSoftwareType();
        CommandIfc command = new CommandSoftwareVersion(response, new TimeSpan(0, 0, 1));
        cmdQueue.Enqueue(command);

        // Also stops waiting once the serial port is no longer open, so a closed port ends the
        // loop even if the command never completes.
        while (serialConnection.SerialPort.IsOpen && !cmdQueue.CommandProcessed)
          Thread.Sleep(10);

        cmdQueue.Deactivate();
        return response.ResponseString;
      }
    }
  }

  /// <summary>
  /// Wraps one board's connection. The queue and event subscriptions are set up once in the
  /// constructor and used by every operation.
  /// </summary>
  public class MctPort
  {
    /// <summary>
    /// These nested delegates are distinct from the library's types of the same name. That is why
    /// the constructor names the library types in full when subscribing.
    /// </summary>
    public delegate void CommandProgressEventHandler(object sender, int e);
    public delegate void CommandCompletedEventHandler(object sender, CommandCompletedEventArgs e);

    SerialConnection m_serialConnection;
    CommandQueue m_cmdQueue;
    bool m_isAvailable;
    /// <summary>
    /// Set only by GetSoftwareVersion and cleared at the start of each call, so a failed call
    /// leaves it null.
    /// </summary>
    string m_cacheSoftwareVersion;

    public MctPort(string comPort)
    {
      m_serialConnection = new SerialConnection(comPort);
      m_cmdQueue = new CommandQueue(m_serialConnection);
      m_cmdQueue.CommandProgress += new Welvirel.Eaf.Core.Communications.CommandProgressEventHandler(m_cmdQueue_CommandProgress);
      m_cmdQueue.CommandCompleted += new Welvirel.Eaf.Core.Communications.CommandCompletedEventHandler(m_cmdQueue_CommandCompleted);
    }

    /// <summary>
    /// Sends the software-version command but reads the answer through the software-type response.
    /// This is the only method that updates IsAvailable.
    /// </summary>
    public string GetSoftwareType()
    {
      try
      {
        CommandResponseSoftwareType response = new CommandResponseSoftwareType();
        CommandIfc command = new CommandSoftwareVersion(response, new TimeSpan(0, 0, 1));
        m_cmdQueue.Enqueue(command);

        // Unlike the probe in MctDevice, this loop does not check whether the port is open. It
        // ends only when the queue sets CommandProcessed.
        while (!m_cmdQueue.CommandProcessed)
          Thread.Sleep(10);

        // Becomes true whenever any answer string came back, regardless of its content.
        m_isAvailable = (response.ResponseString != null);
        return response.ResponseString;
      }
      catch
      {
        return null;
      }
    }

    public string GetSoftwareVersion(out Dictionary<string, string> responseStrings)
    {
      m_cacheSoftwareVersion = null;

      try
      {
        CommandResponseSoftwareVersion response = new CommandResponseSoftwareVersion();
        CommandIfc command = new CommandSoftwareVersion(response, new TimeSpan(0, 0, 1));
        m_cmdQueue.Enqueue(command);

        while (!m_cmdQueue.CommandProcessed)
          Thread.Sleep(100);

        // The out dictionary comes straight from the response object. On exception it is null.
        responseStrings = response.ResponseStrings;
        m_cacheSoftwareVersion = response.ResponseString;
        return response.ResponseString;
      }
      catch
      {
        responseStrings = null;
        m_cacheSoftwareVersion = null;
        return null;
      }
    }

    public string GetSoftwareVersionFromCache()
    {
      return m_cacheSoftwareVersion;
    }
      
    /// <summary>
    /// Parameter reads allow up to 60 seconds. The raw response text is written unfiltered and
    /// replaces any existing file.
    /// </summary>
    public bool GetParametersAndWriteToFile(string fileName)
    {
      bool result = true;
      try
      {
        CommandResponseReadParameter response = new CommandResponseReadParameter();
        CommandIfc command = new CommandReadParameter(response, new TimeSpan(0, 0, 60));
        m_cmdQueue.Enqueue(command);

        while (!m_cmdQueue.CommandProcessed)
          Thread.Sleep(100);

        File.WriteAllText(fileName, response.Data);
      }
      catch
      {
        result = false;
      }
      return result;
    }

    public bool GetFilterdParametersAndWriteToFile(string fileName, FilterBase filter)
    {
      bool result = true;
      string data = String.Empty;
      try
      {
        CommandResponseReadParameter response = new CommandResponseReadParameter();
        CommandIfc command = new CommandReadParameter(response, new TimeSpan(0, 0, 60));
        m_cmdQueue.Enqueue(command);

        while (!m_cmdQueue.CommandProcessed)
          Thread.Sleep(100);

        // A filter exception, such as one for a duplicate name, is caught; the file is not written
        // and false is returned.
        data = filter.DoFilter(response.DataFields);
        File.WriteAllText(fileName, data);
      }
      catch
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Performs the same read as GetParametersAndWriteToFile but returns the text. On failure, data
    /// stays empty rather than null.
    /// </summary>
    public bool GetParameters(out string data)
    {
      bool result = true;
      data = String.Empty;
      try
      {
        CommandResponseReadParameter response = new CommandResponseReadParameter();
        CommandIfc command = new CommandReadParameter(response, new TimeSpan(0, 0, 60));
        m_cmdQueue.Enqueue(command);

        while (!m_cmdQueue.CommandProcessed)
          Thread.Sleep(100);

        data = response.Data;
      }
      catch
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// data remains empty if the read or the filter throws.
    /// </summary>
    public bool GetFilterdParameters(FilterBase filter, out string data)
    {
      bool result = true;
      data = String.Empty;
      try
      {
        CommandResponseReadParameter response = new CommandResponseReadParameter();
        CommandIfc command = new CommandReadParameter(response, new TimeSpan(0, 0, 60));
        m_cmdQueue.Enqueue(command);

        while (!m_cmdQueue.CommandProcessed)
          Thread.Sleep(100);

        data = filter.DoFilter(response.DataFields);

      }
      catch
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Runs in two steps: a write-parameter command whose answer is not inspected, then a file
    /// transfer with a ten-second timeout. Only an exact "OK" from the transfer gives true.
    /// </summary>
    public bool SetParameter(string fileName)
    {
      try
      {
        bool result = true;
        if (result)
        {
          CommandResponseWriteParameter response = new CommandResponseWriteParameter();
          CommandIfc command = new CommandWriteParameter(response, new TimeSpan(0, 0, 3));
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);
        }
        if (result)
        {
          CommandResponseWriteSoftwareFile response = new CommandResponseWriteSoftwareFile();
          CommandWriteSoftwareFile command = new CommandWriteSoftwareFile(response, new TimeSpan(0, 0, 10));
          command.Filename = fileName;
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          // A null answer makes Equals throw NullReferenceException, which the catch turns into
          // false.
          if (response.ResponseString.Equals("OK"))
            result = true;
          else
            result = false;
        }

        return result;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Runs the same sequence as SetParameter(string), with the payload taken from the stream.
    /// </summary>
    public bool SetParameter(MemoryStream stream)
    {
      try
      {
        bool result = true;
        if (result)
        {
          CommandResponseWriteParameter response = new CommandResponseWriteParameter();
          CommandIfc command = new CommandWriteParameter(response, new TimeSpan(0, 0, 3));
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);
        }
        if (result)
        {
          CommandResponseWriteSoftwareFile response = new CommandResponseWriteSoftwareFile();
          CommandWriteSoftwareFile command = new CommandWriteSoftwareFile(response, new TimeSpan(0, 0, 10));
          command.Stream = stream;
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString.Equals("OK"))
            result = true;
          else
            result = false;
        }

        return result;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Queries the bootloader, raises the link speed, then sends a fixed image chosen from the
    /// version string, returning to 9600 baud afterwards. The version is returned through the out
    /// parameter even when later steps fail.
    /// </summary>
    public bool GetBootLoaderVersion(out string bootLoaderVersion)
    {
      bootLoaderVersion = string.Empty;
      bool result = true;

      try
      {
        if (result)
        {
          CommandResponseBootloaderVersion response = new CommandResponseBootloaderVersion();
          CommandIfc command = new CommandBootloaderVersion(response, new TimeSpan(0, 0, 5));
          m_cmdQueue.Enqueue(command);
          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString != null)
          {
            result = true;
            bootLoaderVersion = response.ResponseString;
          }
          else
            result = false;
        }
        

        // Runs only if the bootloader answered. On "OK" the local port is switched to 57600 to
        // match; otherwise it is set back to 9600 and the transfer below is skipped.
        if(result)
        {
          CommandResponseChangeBaudrate response = new CommandResponseChangeBaudrate();
          CommandIfc command = new CommandChangeBaudrate(response, new TimeSpan(0, 0, 3));
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString.Equals("OK"))
          {
            result = true;
            m_serialConnection.SerialPort.BaudRate = (int)SerialConnection.BaudRate.Baudrate57600;
          }
          else
          {
            result = false;
            m_serialConnection.SerialPort.BaudRate = (int)SerialConnection.BaudRate.Baudrate9600;
          }
        }

        string fileName = string.Empty;

        // "256" is checked before "128", so a version such as "BOOTLOADER256C" picks the first
        // file. An empty version, as left by an unanswered query, reaches the throw below, and the
        // catch returns false.
        if (bootLoaderVersion.Contains("256"))
        {
          fileName = @"C:\ProgramData\Ralrenia\MIMETO\Firmware\Dummy2561.a90";
        }
        else if (bootLoaderVersion.Contains("128"))
        {
          fileName = @"C:\ProgramData\Ralrenia\MIMETO\Firmware\Dummy128.a90";
        }
        else
        {
          throw new NotImplementedException();
        }

        if (result)
        {
          CommandResponseWriteSoftwareFile response = new CommandResponseWriteSoftwareFile();
          CommandWriteSoftwareFile command = new CommandWriteSoftwareFile(response, new TimeSpan(0, 0, 5));
          command.Filename = fileName;
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString.Equals("OK"))
            result = true;
          else
            result = false;

          // Reset to 9600 after every transfer attempt, whatever its answer.
          m_serialConnection.SerialPort.BaudRate = (int)SerialConnection.BaudRate.Baudrate9600;
        }

        return result;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Runs the same bootloader check, speed change and transfer as GetBootLoaderVersion, but with
    /// a caller-supplied image and without reporting the version. If the speed change fails, the
    /// port stays at 9600 and no transfer is attempted.
    /// </summary>
    public bool FirmwareUpload(string fileName)
    {
      bool result = true;

      try
      {
        if (result)
        {
          CommandResponseBootloaderVersion response = new CommandResponseBootloaderVersion();
          CommandIfc command = new CommandBootloaderVersion(response, new TimeSpan(0, 0, 5));
          m_cmdQueue.Enqueue(command);
          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString != null)
          {
            result = true;
          }
          else
            result = false;
        }

        if (result)
        {
          CommandResponseChangeBaudrate response = new CommandResponseChangeBaudrate();
          CommandIfc command = new CommandChangeBaudrate(response, new TimeSpan(0, 0, 3));
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString.Equals("OK"))
          {
            result = true;
            m_serialConnection.SerialPort.BaudRate = (int)SerialConnection.BaudRate.Baudrate57600;
          }
          else
          {
            result = false;
            m_serialConnection.SerialPort.BaudRate = (int)SerialConnection.BaudRate.Baudrate9600;
          }
        }

        if (result)
        {
          CommandResponseWriteSoftwareFile response = new CommandResponseWriteSoftwareFile();
          CommandWriteSoftwareFile command = new CommandWriteSoftwareFile(response, new TimeSpan(0, 0, 5));
          command.Filename = fileName;
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString.Equals("OK"))
            result = true;
          else
            result = false;

          m_serialConnection.SerialPort.BaudRate = (int)SerialConnection.BaudRate.Baudrate9600;
        }

        return result;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Stream variant of FirmwareUpload with identical steps and timeouts.
    /// </summary>
    public bool FirmwareUpload(MemoryStream stream)
    {
      bool result = true;

      try
      {
        if (result)
        {
          CommandResponseBootloaderVersion response = new CommandResponseBootloaderVersion();
          CommandIfc command = new CommandBootloaderVersion(response, new TimeSpan(0, 0, 5));
          m_cmdQueue.Enqueue(command);
          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString != null)
          {
            result = true;
          }
          else
            result = false;
        }

        if (result)
        {
          CommandResponseChangeBaudrate response = new CommandResponseChangeBaudrate();
          CommandIfc command = new CommandChangeBaudrate(response, new TimeSpan(0, 0, 3));
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString.Equals("OK"))
          {
            result = true;
            m_serialConnection.SerialPort.BaudRate = (int)SerialConnection.BaudRate.Baudrate57600;
          }
          else
          {
            result = false;
            m_serialConnection.SerialPort.BaudRate = (int)SerialConnection.BaudRate.Baudrate9600;
          }
        }

        if (result)
        {
          CommandResponseWriteSoftwareFile response = new CommandResponseWriteSoftwareFile();
          CommandWriteSoftwareFile command = new CommandWriteSoftwareFile(response, new TimeSpan(0, 0, 5));
          command.Stream = stream;
          m_cmdQueue.Enqueue(command);

          while (!m_cmdQueue.CommandProcessed)
            Thread.Sleep(100);

          if (response.ResponseString.Equals("OK"))
            result = true;
          else
            result = false;

          m_serialConnection.SerialPort.BaudRate = (int)SerialConnection.BaudRate.Baudrate9600;
        }

        return result;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Passes through the queue's own result.
    /// </summary>
    public bool Deactivate()
    {
      return m_cmdQueue.Deactivate();
    }

    /// <summary>
    /// Reflects only the last GetSoftwareType call and is false before any call.
    /// </summary>
    public bool IsAvailable()
    {
      return m_isAvailable;
    }

    public event CommandProgressEventHandler CommandProgress;

    public event CommandCompletedEventHandler CommandCompleted;

    /// <summary>
    /// The sender argument is ignored. Subscribers always see this MctPort as sender, not the
    /// queue.
    /// </summary>
    protected void OnCommandProgress(object sender, int e)
    {
      if (CommandProgress != null)
      {
        CommandProgress(this, e);
      }
    }
    protected void OnCommandCompleted(object sender, CommandCompletedEventArgs e)
    {
      if (CommandCompleted != null)
      {
        CommandCompleted(this, e);
      }
    }

    /// <summary>
    /// Attached in the constructor; forwards queue events through the protected On methods.
    /// </summary>
    private void m_cmdQueue_CommandProgress(object sender, int e)
    {
      this.OnCommandProgress(sender, e);
    }

    private void m_cmdQueue_CommandCompleted(object sender, CommandCompletedEventArgs e)
    {
      this.OnCommandCompleted(sender, e);
    }
  }
}
