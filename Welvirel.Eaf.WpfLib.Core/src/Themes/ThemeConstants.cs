/*
 * Holds the shared palette as static Color fields, plus a SolidColorBrush built from each one,
 * which BrushHelper and the value converters hand out directly. All colors are fully opaque, with
 * alpha 255. Each brush is a single shared instance, so changing its Color property recolors every
 * element that uses it. Because Color is a struct, each brush holds its own copy, and reassigning
 * a COLOR_ field later does not change the matching BRUSH_ field.
 */
using System.Windows.Media;

namespace Welvirel.Eaf.WpfLib.Core.Themes
{
    public static class ThemeConstants
    {
        #region Colors
        /// <summary>
        /// Control and row backgrounds hold the same gray (239,239,239) but are separate fields, so
        /// either can change without the other.
        /// </summary>
        public static Color COLOR_BACKGROUND_CONTROL = Color.FromArgb(255, 239, 239, 239);
        public static Color COLOR_BACKGROUND_BUTTON = Color.FromArgb(255, 192, 192, 192);
        public static Color COLOR_BACKGROUND_BUTTON_PRESSED = Color.FromArgb(255, 143, 175, 255);
        public static Color COLOR_BACKGROUND_INACTIVE = Color.FromArgb(255, 160, 160, 160);
        /// <summary>
        /// Status backgrounds used by BrushHelper for Ok, Warning and Error. They stay colored on
        /// disabled buttons, and each pairs with a foreground of the same suffix.
        /// </summary>
        public static Color COLOR_BACKGROUND_OK = Color.FromArgb(255, 50, 205, 50);
        public static Color COLOR_BACKGROUND_WARNING = Color.FromArgb(255, 255, 255, 0);
        public static Color COLOR_BACKGROUND_ERROR = Color.FromArgb(255, 255, 0, 0);
        public static Color COLOR_BACKGROUND_ROW = Color.FromArgb(255, 239, 239, 239);
        /// <summary>
        /// In the plain row pair the ALT color is the darker one (223 against 239), while in the
        /// alarm pair the ALT color is the lighter one, (255,239,239) against (255,223,223).
        /// </summary>
        public static Color COLOR_BACKGROUND_ROW_ALT = Color.FromArgb(255, 223, 223, 223);
        public static Color COLOR_BACKGROUND_ROW_ALARM = Color.FromArgb(255, 255, 223, 223);
        public static Color COLOR_BACKGROUND_ROW_ALARM_ALT = Color.FromArgb(255, 255, 239, 239);
        public static Color COLOR_BACKGROUND_ACTUALVALUE = Color.FromArgb(255, 223, 239, 255);


        /// <summary>
        /// Foregrounds pair with the status backgrounds: black text on the yellow warning, and
        /// white (255,255,255) on the green Ok and red error backgrounds.
        /// </summary>
        public static Color COLOR_FOREGROUND_STANDARD = Color.FromArgb(255, 0, 0, 0);
        /// <summary>
        /// Inactive text and inactive lines share the same mid gray (128,128,128).
        /// </summary>
        public static Color COLOR_FOREGROUND_INACTIVE = Color.FromArgb(255, 128, 128, 128);
        public static Color COLOR_FOREGROUND_OK = Color.FromArgb(255, 255, 255, 255);
        public static Color COLOR_FOREGROUND_WARNING = Color.FromArgb(255, 0, 0, 0);
        public static Color COLOR_FOREGROUND_ERROR = Color.FromArgb(255, 255, 255, 255);

        /// <summary>
        /// Event foregrounds are black, pure blue, pure red, dark red (139,0,0) and dark green
        /// (0,100,0).
        /// </summary>
        public static Color COLOR_FOREGROUND_EVENT_NONE = Color.FromArgb(255, 0, 0, 0);
        public static Color COLOR_FOREGROUND_EVENT_EVENT = Color.FromArgb(255, 0, 0, 255);
        public static Color COLOR_FOREGROUND_EVENT_ALARM = Color.FromArgb(255, 255, 0, 0);
        public static Color COLOR_FOREGROUND_EVENT_ALARMACK = Color.FromArgb(255, 139, 0, 0);
        public static Color COLOR_FOREGROUND_EVENT_ALARMGONE = Color.FromArgb(255, 0, 100, 0);

        /// <summary>
        /// BoolToBrushConverter falls back to LINE_STANDARD for true and LINE_INACTIVE for false.
        /// </summary>
        public static Color COLOR_LINE_STANDARD = Color.FromArgb(255, 0, 0, 0);
        public static Color COLOR_LINE_INACTIVE = Color.FromArgb(255, 128, 128, 128);
        public static Color COLOR_LINE_GREEN = Color.FromArgb(255, 36, 153, 36);
        public static Color COLOR_LINE_YELLOW = Color.FromArgb(255, 239, 207, 0);
        public static Color COLOR_LINE_RED = Color.FromArgb(255, 207, 0, 0);
        public static Color COLOR_LINE_BLUE = Color.FromArgb(255, 0, 0, 255);
        public static Color COLOR_LINE_CYAN = Color.FromArgb(255, 0, 255, 255);



        #endregion Colors
        #region Brushes
        /// <summary>
        /// Static initializers run in textual order, so each brush reads a color that is already
        /// set. A brush declared above its color would read the default Color, which is fully
        /// transparent.
        /// </summary>
        public static SolidColorBrush BRUSH_BACKGROUND_CONTROL = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_CONTROL);
        public static SolidColorBrush BRUSH_BACKGROUND_BUTTON = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_BUTTON);
        public static SolidColorBrush BRUSH_BACKGROUND_BUTTON_PRESSED = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_BUTTON_PRESSED);
        public static SolidColorBrush BRUSH_BACKGROUND_INACTIVE = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_INACTIVE);
        public static SolidColorBrush BRUSH_BACKGROUND_OK = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_OK);
        public static SolidColorBrush BRUSH_BACKGROUND_WARNING = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_WARNING);
        public static SolidColorBrush BRUSH_BACKGROUND_ERROR = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_ERROR);
        public static SolidColorBrush BRUSH_BACKGROUND_ROW = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_ROW);
        public static SolidColorBrush BRUSH_BACKGROUND_ROW_ALT = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_ROW_ALT);
        public static SolidColorBrush BRUSH_BACKGROUND_ROW_ALARM = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_ROW_ALARM);
        public static SolidColorBrush BRUSH_BACKGROUND_ROW_ALARM_ALT = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_ROW_ALARM_ALT);
        public static SolidColorBrush BRUSH_BACKGROUND_ACTUALVALUE = new SolidColorBrush(ThemeConstants.COLOR_BACKGROUND_ACTUALVALUE);

        /// <summary>
        /// Text brushes: BrushHelper selects among STANDARD, INACTIVE, OK, WARNING and ERROR.
        /// </summary>
        public static SolidColorBrush BRUSH_FOREGROUND_STANDARD = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_STANDARD);
        public static SolidColorBrush BRUSH_FOREGROUND_INACTIVE = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_INACTIVE);
        public static SolidColorBrush BRUSH_FOREGROUND_OK = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_OK);
        public static SolidColorBrush BRUSH_FOREGROUND_WARNING = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_WARNING);
        public static SolidColorBrush BRUSH_FOREGROUND_ERROR = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_ERROR);

        public static SolidColorBrush BRUSH_FOREGROUND_EVENT_NONE = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_EVENT_NONE);
        public static SolidColorBrush BRUSH_FOREGROUND_EVENT_EVENT = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_EVENT_EVENT);
        public static SolidColorBrush BRUSH_FOREGROUND_EVENT_ALARM = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_EVENT_ALARM);
        public static SolidColorBrush BRUSH_FOREGROUND_EVENT_ALARMACK = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_EVENT_ALARMACK);
        public static SolidColorBrush BRUSH_FOREGROUND_EVENT_ALARMGONE = new SolidColorBrush(ThemeConstants.COLOR_FOREGROUND_EVENT_ALARMGONE);

        /// <summary>
        /// Line brushes follow the COLOR_LINE_ values one to one.
        /// </summary>
        public static SolidColorBrush BRUSH_LINE_STANDARD = new SolidColorBrush(ThemeConstants.COLOR_LINE_STANDARD);
        public static SolidColorBrush BRUSH_LINE_INACTIVE = new SolidColorBrush(ThemeConstants.COLOR_LINE_INACTIVE);
        public static SolidColorBrush BRUSH_LINE_GREEN = new SolidColorBrush(ThemeConstants.COLOR_LINE_GREEN);
        public static SolidColorBrush BRUSH_LINE_YELLOW = new SolidColorBrush(ThemeConstants.COLOR_LINE_YELLOW);
        public static SolidColorBrush BRUSH_LINE_RED = new SolidColorBrush(ThemeConstants.COLOR_LINE_RED);
        public static SolidColorBrush BRUSH_LINE_BLUE = new SolidColorBrush(ThemeConstants.COLOR_LINE_BLUE);
        public static SolidColorBrush BRUSH_LINE_CYAN = new SolidColorBrush(ThemeConstants.COLOR_LINE_CYAN);
        #endregion
    }
}
