/*
 * Supplies and clears passwords, selected by an optional number that defaults to null.
 */
namespace Welvirel.Eaf.Core.Model
{
    public interface PasswordProviderIfc
    {
        string GetPassword(int? passwordNumber = null);
        void ClearPassword(int? passwordNumber = null);
    }
}
