namespace Welvirel.Eaf.Core.Helpers.NDesk
{
    /// <summary>
    /// The command line option parser of the programs: NDesk.Options' OptionSet.
    /// </summary>
    public class OptionSet : global::NDesk.Options.OptionSet
    {
    }
}
