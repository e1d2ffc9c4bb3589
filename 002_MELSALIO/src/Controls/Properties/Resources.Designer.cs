namespace MELSALIO.Controls.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources 
    {   
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Resources()
		{
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager 
        {
            get 
            {
                if (object.ReferenceEquals(resourceMan, null)) 
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("SE.Controls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture 
        {
            get 
            {
                return resourceCulture;
            }
            set 
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap AudioFile32 
        {
            get 
            {
                object obj = ResourceManager.GetObject("AudioFile32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ClosePanel 
        {
            get 
            {
                object obj = ResourceManager.GetObject("ClosePanel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Open 
        {
            get 
            {
                object obj = ResourceManager.GetObject("Open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PlayerNext 
        {
            get 
            {
                object obj = ResourceManager.GetObject("PlayerNext", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PlayerPause 
        {
            get 
            {
                object obj = ResourceManager.GetObject("PlayerPause", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PlayerPlay 
        {
            get 
            {
                object obj = ResourceManager.GetObject("PlayerPlay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PlayerPrev 
        {
            get 
            {
                object obj = ResourceManager.GetObject("PlayerPrev", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PlayerStop 
        {
            get 
            {
                object obj = ResourceManager.GetObject("PlayerStop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Properties 
        {
            get 
            {
                object obj = ResourceManager.GetObject("Properties", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Save 
        {
            get 
            {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Search 
        {
            get 
            {
                object obj = ResourceManager.GetObject("Search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ViewFullscreen 
        {
            get 
            {
                object obj = ResourceManager.GetObject("ViewFullscreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ViewType 
        {
            get 
            {
                object obj = ResourceManager.GetObject("ViewType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
