/*
 * Picks the background and foreground brushes for a button from an optional status value and its
 * enabled state, drawing every brush from ThemeConstants. A null status, Neutral and Transition
 * all give the plain button look, or the control background with inactive text when disabled. Ok,
 * Warning and Error keep their colored background even when the button is disabled and only switch
 * the foreground to the inactive gray, so a disabled button still shows its status.
 */
using System.Windows.Media;
using Welvirel.Eaf.Core.Model;
using Welvirel.Eaf.Core.Model.Notify;
using Welvirel.Eaf.WpfLib.Core.Themes;

namespace Welvirel.Eaf.WpfLib.Core.Helpers
{
    public static class BrushHelper
    {
        public static void GetButtonBrushesFromStatus(NotifyIfc<ButtonStatusEnum> buttonStatus, bool isEnabled, out Brush background, out Brush foreground)
        {
            // With no status object there is nothing to read, so this branch repeats the Neutral
            // mapping.
            if (buttonStatus == null)
            {
                background = isEnabled ? ThemeConstants.BRUSH_BACKGROUND_BUTTON : ThemeConstants.BRUSH_BACKGROUND_CONTROL;
                foreground = isEnabled ? ThemeConstants.BRUSH_FOREGROUND_STANDARD : ThemeConstants.BRUSH_FOREGROUND_INACTIVE;
            }
            else
            {
                switch (buttonStatus.Value)
                {
                    case ButtonStatusEnum.Neutral:
                        background = isEnabled ? ThemeConstants.BRUSH_BACKGROUND_BUTTON : ThemeConstants.BRUSH_BACKGROUND_CONTROL;
                        foreground = isEnabled ? ThemeConstants.BRUSH_FOREGROUND_STANDARD : ThemeConstants.BRUSH_FOREGROUND_INACTIVE;
                        break;
                    case ButtonStatusEnum.Transition:
                        background = isEnabled ? ThemeConstants.BRUSH_BACKGROUND_BUTTON : ThemeConstants.BRUSH_BACKGROUND_CONTROL;
                        foreground = isEnabled ? ThemeConstants.BRUSH_FOREGROUND_STANDARD : ThemeConstants.BRUSH_FOREGROUND_INACTIVE;
                        break;
                    case ButtonStatusEnum.Ok:
                        background = ThemeConstants.BRUSH_BACKGROUND_OK;
                        foreground = isEnabled ? ThemeConstants.BRUSH_FOREGROUND_OK : ThemeConstants.BRUSH_FOREGROUND_INACTIVE;
                        break;
                    case ButtonStatusEnum.Warning:
                        background = ThemeConstants.BRUSH_BACKGROUND_WARNING;
                        foreground = isEnabled ? ThemeConstants.BRUSH_FOREGROUND_WARNING : ThemeConstants.BRUSH_FOREGROUND_INACTIVE;
                        break;
                    // Any enum value not named in a case falls through to the Error look, so an
                    // unrecognized status shows red rather than neutral.
                    default:
                    case ButtonStatusEnum.Error:
                        background = ThemeConstants.BRUSH_BACKGROUND_ERROR;
                        foreground = isEnabled ? ThemeConstants.BRUSH_FOREGROUND_ERROR : ThemeConstants.BRUSH_FOREGROUND_INACTIVE;
                        break;
                }
            }
        }
    }
}
