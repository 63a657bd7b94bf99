/*
 * Base for reply parsers. Parse returns false unless overridden, so such a response never finishes
 * and the sender waits out the full timeout. SEPARATOR lets subclasses split fields on a semicolon
 * or a carriage return.
 */
namespace Welvirel.Eaf.Core.Communications
{
    public abstract class CommandResponseBase : CommandResponseIfc 
    {
        protected const string DATA_SEPARATOR = ";";
        protected const string DATA_CR_SEPARATOR = "\r";

        protected readonly string[] SEPARATOR = {DATA_SEPARATOR, DATA_CR_SEPARATOR };

        protected string m_responseString; 

        #region CommandResponseBase Members

        public virtual bool Parse(string responeString)
        { return false; }

        public virtual string ResponseString
        { get { return m_responseString; } }

       #endregion
    }
}
