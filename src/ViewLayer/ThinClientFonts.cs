using System;
using System.Runtime.InteropServices;

using System.Drawing;
using System.Drawing.Text;

namespace CoreClient.ViewLayer
{
	/// <summary>
	/// Font repository.
	/// </summary>
	internal static class ThinClientFonts
	{
		/// <summary>
		/// The static constructor runs once, before the first use of any member, so the font data
		/// is in the collection before any property below asks for a family.
		/// </summary>
		static ThinClientFonts()
		{
            // Load the font file.
            robotoRegular = CoreClient.Properties.Resources.Roboto_Regular;

            // Allocate memory and copy the font file to the allocated memory.
            IntPtr robotoRegularPointer = Marshal.AllocCoTaskMem(robotoRegular.Length);

            // Any failure here is swallowed and the buffer is freed; RobotoRegular then
            // falls back to the system font, so the class never throws to its callers.
            try
            {
                // AddMemoryFont reads from unmanaged memory only, so the resource bytes must be
                // copied out of the managed array first.
                Marshal.Copy(robotoRegular,
                             0,
                             robotoRegularPointer,
                             robotoRegular.Length);

                // Pass the font data from the unmanaged memory buffer to the collection.
                fonts.AddMemoryFont(robotoRegularPointer, robotoRegular.Length);

                // Create the instances of the font, because the collection 
                // is unmanaged and will be destroyed silently, and without 
                // the instances with font the system can do something incidental.
                robotoRegular9 = RobotoRegular(9);
            }
            catch (Exception)
            {
                // Release the font data from the unmanaged memory.
                // Only on failure: once added, the collection reads it whenever a font is made.
                Marshal.FreeCoTaskMem(robotoRegularPointer);
            }
		}

        /// <summary>
        /// Get the specified font from the font collection
        /// </summary>
        /// <returns>The font from the font collection that was requested</returns>
        private static Font RobotoRegular(float emSize)
        {
            // If the collection is empty, Families[0] throws and the default system font family is
            // used at the same size.
            try
            {
                return new Font(fonts.Families[0], emSize);
            }
            catch (Exception)
            {
                // Fallback to a default system font
                return new Font(SystemFonts.DefaultFont.FontFamily, emSize);
            }
        }

        /// <summary>
        /// The font is created lazily and cached, so every caller gets the same instance, which
        /// must not be disposed.
        /// </summary>
        public static Font RobotoRegular8
        {
            get
            {
                if (robotoRegular8 == null)
                {
                    robotoRegular8 = RobotoRegular(8);
                    return robotoRegular8;
                }
                else
                {
                    return robotoRegular8;
                }
            }
        }

        /// <summary>
        /// The constructor normally fills this one already, so this branch only runs if that step
        /// failed before the assignment.
        /// </summary>
        public static Font RobotoRegular9
        {
            get
            {
                if (robotoRegular9 == null)
                {
                    robotoRegular9 = RobotoRegular(9);
                    return robotoRegular9;
                }
                else
                {
                    return robotoRegular9;
                }
            }
        }

        public static Font RobotoRegular10
        {
            get
            {
                if (robotoRegular10 == null)
                {
                    robotoRegular10 = RobotoRegular(10);
                    return robotoRegular10;
                }
                else
                {
                    return robotoRegular10;
                }
            }
        }

        public static Font RobotoRegular12
        {
            get
            {
                if (robotoRegular12 == null)
                {
                    robotoRegular12 = RobotoRegular(12);
                    return robotoRegular12;
                }
                else
                {
                    return robotoRegular12;
                }
            }
        }

		private static byte[] robotoRegular;

		/// <summary>
		/// The 8pt Roboto Regular font.
		/// </summary>
		private static Font robotoRegular8;

		/// <summary>
		/// The 9pt Roboto Regular font.
		/// </summary>
		private static Font robotoRegular9;

		/// <summary>
		/// The 10pt Roboto Regular font.
		/// </summary>
		private static Font robotoRegular10;

		/// <summary>
		/// The 12pt Roboto Regular font.
		/// </summary>
		private static Font robotoRegular12;

		/// <summary>
		/// A private font collection, providing access to the local application font cache.
		/// </summary>
		private static PrivateFontCollection fonts = new PrivateFontCollection();
	}
}
