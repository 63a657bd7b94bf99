/*
 * Lists which boards a selection covers: none, control, display or both.
 */
using System;
using System.Xml.Serialization;

namespace Custom.Core.Model.Xml
{
    [Serializable]
    public enum BoardSelectionEnum
    {
        None,
        ControlBoard,
        DisplayBoard,
        Both
    }
}
