namespace MelteMex.Properties
{
    /// <summary>
    /// 界面图片资源 (Properties/Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("MelteMex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap logo
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("logo"); }
        }

        internal static global::System.Drawing.Bitmap on
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("on"); }
        }

        internal static global::System.Drawing.Bitmap off
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("off"); }
        }

        internal static global::System.Drawing.Bitmap min_small
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("min_small"); }
        }

        internal static global::System.Drawing.Bitmap max_small
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("max_small"); }
        }

        internal static global::System.Drawing.Bitmap close_small
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("close_small"); }
        }
    }
}
