using System;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// The databases of the main config.
    /// </summary>
    [Serializable]
    public class DatabaseConfig : ItemListConfigBase<DatabaseItemConfig>
    {
        protected override string ElementName
        {
            get { return "Database"; }
        }
    }
}
