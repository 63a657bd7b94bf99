namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// Base of the model classes: main model, environment, IO client and event models.
    /// </summary>
    public abstract class ModelBase
    {
    }
}
