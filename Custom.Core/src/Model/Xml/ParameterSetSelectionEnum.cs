/*
 * Four serializable choices for selecting parameter sets, starting at None.
 */
using System;
using System.Xml.Serialization;

namespace Custom.Core.Model.Xml
{
    [Serializable]
    public enum ParameterSetSelectionEnum
    {
        None,
        All,
        Custom,
        Both
    }
}
