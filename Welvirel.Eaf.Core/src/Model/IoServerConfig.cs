using System;
using Welvirel.Eaf.Core.Model.IoClient;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// The IO servers of the main config.
    /// </summary>
    [Serializable]
    public class IoServerConfig : ItemListConfigBase<IoServerItemConfig>
    {
        protected override string ElementName
        {
            get { return "IoServer"; }
        }
    }
}
