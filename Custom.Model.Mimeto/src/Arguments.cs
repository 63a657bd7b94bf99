/*
 * Wraps the process command-line arguments in the framework's argument base type.
 */
namespace Custom.Model.Mimeto
{
  public class Arguments : Welvirel.Eaf.Model.ArgumentsBase
  {
    public Arguments (string[] args) :
      base (args)
    {
    }
  }
}
