// Stand-in for the extension framework's context types (Autodesk.REX.Common): which product hosts
// the extension, the engine with its preferences, and the tokens its calls pass on.
using System;

namespace Autodesk.REX.Common
{
    public enum REXInterfaceType { Revit, RevitAddin, Standalone }

    public enum REXUnitsSystemType { Metric, Imperial }

    public enum REXCanCloseType { Close, Cancel }

    public struct REXCommand { }

    public struct REXEvent { }

    public class REXErrorsEventArgs : EventArgs { }

    public class REXLayoutItem { }

    public class REXExtensionNameContext { }

    public class REXProduct
    {
        public REXInterfaceType Type { get; set; }
    }

    public class REXEngine
    {
        /// <summary>The engine's preferences; an <c>IREXPreferences2</c> with the regional catalogues.</summary>
        public object Preferences { get; set; }
    }

    public class REXContext
    {
        public REXProduct Product { get; } = new REXProduct();
        public REXEngine Engine { get; } = new REXEngine();
    }
}
