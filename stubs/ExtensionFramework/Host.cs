// Stand-in for the extension framework's link to the CAD host (REX.Common, REX.Common.Parameters):
// the active documents, the command data, and the store that keeps an extension's data on a host
// element, serialized through the extension's REXData with a binary formatter.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using REX.Common.Parameters;

namespace REX.Common
{
    public class REXRevit
    {
        private readonly ExternalCommandData commandData;

        internal REXRevit(REXExtension extension, ExternalCommandData commandData)
        {
            this.commandData = commandData;
            Parameters = new REXRevitParameters(extension);
        }

        public REXRevitParameters Parameters { get; }
        public UIDocument ActiveUIDocument { get { return commandData.Application.ActiveUIDocument; } }
        public Document ActiveDocument { get { return ActiveUIDocument.Document; } }
        public ExternalCommandData CommandData() { return commandData; }
    }
}

namespace REX.Common.Parameters
{
    public class REXRevitParameters
    {
        private readonly REXExtension extension;

        internal REXRevitParameters(REXExtension extension) { this.extension = extension; }

        private string DataKey { get { return extension.GetType().FullName; } }
        private string HostKey { get { return DataKey + ":Host"; } }

        /// <summary>Serializes the extension's data and keeps the bytes on the element.</summary>
        public bool SaveToHost(Element element)
        {
            byte[] bytes = extension.GetData().Save();
            if (bytes == null)
                return false;
            element.ExtensibleData[DataKey] = bytes;
            return true;
        }

        /// <summary>Loads the bytes kept on the element into the extension's data.</summary>
        public bool LoadFromHost(Element element)
        {
            byte[] bytes;
            if (!element.ExtensibleData.TryGetValue(DataKey, out bytes) || bytes.Length == 0)
                return false;
            return extension.GetData().Load(bytes);
        }

        /// <summary>Removes what this extension kept on the element.</summary>
        public bool ClearHost(Element element)
        {
            element.ExtensibleData.Remove(DataKey);
            element.ExtensibleData.Remove(HostKey);
            return true;
        }

        /// <summary>Records on the element the id of the host element that holds the extension's data.</summary>
        public bool SetHostId(Element host, Element element)
        {
            element.ExtensibleData[HostKey] = BitConverter.GetBytes(host.Id.IntegerValue);
            return true;
        }
    }
}
