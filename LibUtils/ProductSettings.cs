using System;
using System.Drawing;
using System.IO;

namespace Raldator.LibUtils
{
    /// <summary>
    ///   Product-wide names, folders and theme colours.
    /// </summary>
    public static class ProductSettings
    {
        public enum Feature
        {
            OfficeIntegration,
            Harvester,
            Print,
            FtpSvr,
            WebSvr,
            Pdf,
            Word,
            Excel,
        }

        public const string ProductName = "Fenvevia";

        /// <summary>
        ///   Per-user data folder; a program or test may point it elsewhere.
        /// </summary>
        public static string UserDataFolder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductName);

        /// <summary>
        ///   Data folder shared by every user of the machine; a program or test may point it elsewhere.
        /// </summary>
        public static string CommonDataFolder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProductName);

        public static string GetProductFeatureName(Feature _feature)
        {
            return ProductName + _feature.ToString();
        }

        public static readonly Color ThemeColour = Color.FromArgb(0, 94, 140);
        public static readonly Color ThemeWashColour = Color.FromArgb(222, 236, 244);
        public static readonly Color ControlTextColour = Color.White;
        public static readonly Color ControlFocusColour = Color.FromArgb(0, 128, 184);
    }
}
