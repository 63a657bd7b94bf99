/*
 * Quality of a read value, stored as uint; Good is 0, so it is the default.
 */
namespace Welvirel.Eaf.Core.Model.IoClient
{
    public enum ValueQuality: uint
    {
        Good = 0,
        Bad = 1,
        Uncertain = 2
    }
}
