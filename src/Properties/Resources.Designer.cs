namespace PadServer.Properties
{
	[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCode]
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;

		private static System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new System.Resources.ResourceManager("PadServer.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static System.Drawing.Bitmap caption_bg
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("caption_bg", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ds_icon_transparent_dark
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ds_icon_transparent_dark", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ds_icon_transparent_light
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ds_icon_transparent_light", resourceCulture); }
		}

		internal static System.Drawing.Bitmap pads_96
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pads_96", resourceCulture); }
		}

		internal static byte[] padsend_wii
		{
			get { return (byte[])ResourceManager.GetObject("padsend_wii", resourceCulture); }
		}

		internal static System.Drawing.Bitmap tp_gc_64_dark
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tp_gc_64_dark", resourceCulture); }
		}

		internal static System.Drawing.Bitmap tp_gc_64_light
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tp_gc_64_light", resourceCulture); }
		}

		internal static byte[] wiiload
		{
			get { return (byte[])ResourceManager.GetObject("wiiload", resourceCulture); }
		}
	}
}
