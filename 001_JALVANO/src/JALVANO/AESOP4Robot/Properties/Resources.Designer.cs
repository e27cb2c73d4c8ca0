namespace JALVANO.AESOP4Robot.Properties
{
    /// <summary>
    /// The add-in's images.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("JALVANO.AESOP4Robot.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>The image of the buttons that pick a range on the sheet.</summary>
        internal static global::System.Drawing.Bitmap Range
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Range"); }
        }
    }
}
