using System.Drawing;
using System.Windows.Forms;

namespace CoreClient.ViewLayer
{
    /// <summary>
    /// A collection of colors and derived colors for the thin client UI.
    /// </summary>
    internal static class ThinClientColors
    {
        // Extension brand colors.
        private static Color extCyan = Color.FromArgb(44, 116, 216);
        /// <summary>
        /// These fields are never reassigned, so every property below returns the same color on
        /// each call.
        /// </summary>
        private static Color extGray = Color.FromArgb(225, 230, 234);
        private static Color extNavy = Color.FromArgb(2, 70, 167);

        // General UI colors.
        public static Color Text { get { return SystemColors.WindowText; } }

        // Workgroup grid colors.
        public static Color SelectedWorkgroupBackColor { get { return extGray; } }

        // Workgroup selection button colors.
        public static Color ButtonNotAvailableBackColor { get { return extGray; } }
        /// <summary>
        /// White text is meant to sit on the cyan and navy backgrounds that available and hovered
        /// buttons switch between.
        /// </summary>
        public static Color ButtonForeColor { get { return Color.White; } }
        public static Color ButtonAvailableBackColor { get { return extCyan; } }
        public static Color ButtonMouseOverBackColor { get { return extNavy; } }

        // Workgroup tile colors.
        public static Color SelectedWorkgroupForeColor { get { return extCyan; } }
        /// <summary>
        /// Unselected tiles share SlateGray with flat text box borders, so changing one does not
        /// change the other.
        /// </summary>
        public static Color UnselectedWorkgroupForeColor { get { return Color.SlateGray; } }

        // Sync progress bar colors.
        public static Color SyncProgressBarForeColor { get { return extNavy; } }
        /// <summary>
        /// The navy fill is drawn over a cyan track, keeping progress visible against the lighter
        /// background.
        /// </summary>
        public static Color SyncProgressBarBackColor { get { return extCyan; } }

        // Flat design text box border colors.
        public static Color FlatTextBoxBorderColor { get { return Color.SlateGray; } }

        // Tools controls colors.
        public static Color ToolsButtonFillColor { get { return extCyan; } }
        /// <summary>
        /// Hover darkens cyan to navy, the same pairing the workgroup selection buttons use.
        /// </summary>
        public static Color ToolsButtonHoverColor { get { return extNavy; } }
    }
}
