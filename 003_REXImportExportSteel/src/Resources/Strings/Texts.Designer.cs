namespace REX.ImportExport.Steel.Resources.Strings
{
    /// <summary>
    /// Klasa zasobów tekstowych wtyczki.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Texts
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Texts()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("REX.ImportExport.Steel.Resources.Strings.Texts", typeof(Texts).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string DoYouWantToDeleteObjects
        {
            get
            {
                return ResourceManager.GetString("DoYouWantToDeleteObjects", resourceCulture);
            }
        }

        internal static string Error
        {
            get
            {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        internal static string isNotCreated
        {
            get
            {
                return ResourceManager.GetString("isNotCreated", resourceCulture);
            }
        }

        internal static string NotAllElementsMapped
        {
            get
            {
                return ResourceManager.GetString("NotAllElementsMapped", resourceCulture);
            }
        }

        internal static string ObjectsWillBeDeleted
        {
            get
            {
                return ResourceManager.GetString("ObjectsWillBeDeleted", resourceCulture);
            }
        }

        internal static string Profile
        {
            get
            {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }

        internal static string unableFindDatabaseFile
        {
            get
            {
                return ResourceManager.GetString("unableFindDatabaseFile", resourceCulture);
            }
        }

        internal static string Warning
        {
            get
            {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
