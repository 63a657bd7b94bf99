namespace Welvirel.Eaf.Core.Communications
{
    public interface CommandResponseIfc
    {
        /// <summary>
        /// Parses the reply received so far; true once the reply is complete.
        /// </summary>
        bool Parse(string responeString);

        string ResponseString { get; }
    }
}
