/*
 * Builds display text for keyboard shortcuts. The key and the modifier set are each turned into a
 * string, and GetShortCutString joins them with "+" or returns whichever part is not empty.
 */
using System;
using System.Windows.Input;

namespace Welvirel.Eaf.WpfLib.Core.Helpers
{
    public static class KeyboardHelper
    {
        // *******************************************

        public static String GetKeyString(Key key)
        {
            switch (key)
            {
                case Key.None:
                    return String.Empty;
                default: 
                    // Key.ToString gives the enum member name, e.g. Key.F1 gives "F1" and Key.D1
                    // gives "D1".
                    return key.ToString();
            }
        }

        // *******************************************

        public static String GetModifiersString(ModifierKeys modifiers)
        {
            // Only a single modifier gets a short label. A combined set such as Control|Shift
            // matches no case and falls to ToString, which gives the flag names, e.g. "Control,
            // Shift", so the shortcut reads "Control, Shift+F1".
            switch (modifiers)
            {
                case ModifierKeys.None: 
                    return String.Empty;
                case ModifierKeys.Alt: 
                    return "Alt";
                case ModifierKeys.Control: 
                    return "Ctrl";
                case ModifierKeys.Shift: 
                    // Shift is shown as an arrow symbol rather than a word.
                    return "⇧";
                case ModifierKeys.Windows:
                    return "Win";
                default:
                    return modifiers.ToString();
            }
        }

        // *******************************************

        public static String GetShortCutString(Key key, ModifierKeys modifiers)
        {
            String keyStr = GetKeyString(key);
            String modifierStr = GetModifiersString(modifiers);

            // Empty parts are found by comparing with String.Empty; if key and modifiers are both
            // None, keyStr is returned and the result is an empty string.
            if (modifierStr == String.Empty)
                return keyStr; // Format = "F1"
            else if (keyStr == String.Empty)
                return modifierStr; // Format = "Ctrl"
            else
                return modifierStr + "+" + keyStr; // Format = "Ctrl+F1"
        }
    }
}
