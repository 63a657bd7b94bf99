namespace Welvirel.Eaf.Core.Model.MasterData
{
    /// <summary>
    /// A group of users whose rights a user admin provider checks.
    /// </summary>
    public class UserGroup
    {
        public string Name { get; set; }
    }
}
