/*
 * Supplies this application's environment: a fixed executable name, and an Arguments object built
 * from the process command line. The typed Arguments property reads that object back from the base
 * class with an as cast.
 */
using System;

namespace Custom.Model.Mimeto
{
  public class EnvironmentModel : CustomEnvironmentModelBase
  {
    #region Constants

    public const string EXECUTABLE_NAME = "MIMETO";

    #endregion


    #region Public Properties

    public override string ExecutableName
    {
      get { return EXECUTABLE_NAME; }
    }

    public Arguments Arguments
    {
      get { return base.Arguments as Arguments;  }
    }

 
    #endregion // Public Properties


    #region Overrides

    protected override Welvirel.Eaf.Model.ArgumentsBase CreateArguments ()
    {
      return new Arguments (System.Environment.GetCommandLineArgs ());
    }

    #endregion // Overrides
  }
}
