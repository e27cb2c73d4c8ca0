using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.REX.Common;
using REX.Common.Parameters;
using REX.ImportExport.Steel.Resources.Strings;

namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Abstrakcyjna klasa bazowa dla elementów Steel tworzonych w programie a nie importowanych.
    /// </summary>
    public abstract class SteelMemberRevit : SteelExtensionObject, ISteelMember
    {
        /// <summary>
        /// Metoda tworzy obiekt familyinstance na podstawie członka konstrukcji stalowej
        /// </summary>
        /// <param name="sMemberFrame">Member na podstawie którego obiekt ma być tworzony.</param>
        /// <returns>Element typu family instance</returns>
        protected abstract Element CreateNewElement(SteelMember sMemberFrame);

        /// <summary>
        /// Konstruktor wewnętrzny z konkretnym członkiem konstrukcji stalowej.
        /// </summary>
        /// <param name="steelMemberOwner">Nadrzędny segment konstrukcji stalowej.</param>
        public SteelMemberRevit(SteelMember steelMemberOwner)
            : base(steelMemberOwner.SteelExtension)
        {
            // The owner has to be set here, before CreateElement runs, because CreateElement
            // passes it to CreateNewElement.
            this.SteelMemberOwner = steelMemberOwner;
        }

        /// <summary>
        /// Metoda towrzy obiekty w dokumencie Revit.
        /// </summary>
        public bool CreateElement()
        {
            bool value2 = false;
            try
            {
                // Any exception from the subclass is swallowed and reported as false, so callers
                // only see the boolean result.
                Element eGenericAnnotation = this.CreateNewElement(this.SteelMemberOwner);
                if (eGenericAnnotation != null)
                {
                    // The integer id is what gets serialized with the member, and the Element
                    // property later looks the instance up again by it.
                    ElementId = eGenericAnnotation.Id.IntegerValue;
                    value2 = true;
                }

            }
            catch
            {
                value2 = false;
            }

            return value2;
        }

        /// <summary>
        /// Metoda aktualizuje utworzony element.
        /// </summary>
        public bool UpdateElement()
        {
            bool value2 = true;

            // The element is only read here; the method always returns true.
            Element eGenericAnnotation = this.Element;
            return value2;
        }

        /// <summary>
        /// Metoda aktualizuje family instance.
        /// </summary>
        protected virtual bool UpdateFamilyInstance()
        {
            return true;
        }

        /// <summary>
        /// Metoda aktualizuje informacje o utworzonym elemencie na punkcie projektu.
        /// </summary>
        public bool UpdateInfo()
        {
            bool value2 = true;
            Element eGenericAnnotation = this.Element;
            if (eGenericAnnotation != null)
            {
                // Records this element's id on the project information element, so the link
                // survives saving the document.
                value2 = this.SteelExtension.Revit.Parameters.SetHostId(this.SteelExtension.Revit.ActiveDocument.ProjectInformation, eGenericAnnotation);
            }

            return value2;
        }

        /// <summary>
        /// Metoda usuwa element z dokumentu Revit
        /// </summary>
        public bool DeleteElement()
        {
            bool value2 = true;

            Element eGenericAnnotation = this.Element;
            if (eGenericAnnotation != null)
            {
                try
                {
                    // Deleting an element can also remove dependent elements, whose ids come back
                    // with its own.
                    ICollection<ElementId> value = this.Document.Delete(eGenericAnnotation);
                    value2 = value.Count > 0;
                }
                catch
                {
                    value2 = false;
                }
            }

            return value2;
        }

        /// <summary>
        /// Metoda usuwa informacje o utworzonym elemencie.
        /// </summary>
        public bool DeleteInfo()
        {
            bool value2 = true;

            Element eGenericAnnotation = this.Element;
            if (eGenericAnnotation != null)
            {
                // Only plug-in data on the element is cleared; the element itself stays in the
                // model.
                value2 = this.SteelExtension.ClearHost(eGenericAnnotation);
            }

            return value2;
        }


        /// <summary>
        /// Właściwość zwraca dokument Revit, w którym jest utworzony element.
        /// </summary>
        public Document Document
        {
            get
            {
                return base.ThisExtension.Revit.ActiveDocument;
            }
        }

        /// <summary>
        /// Właściwość zwracająca utworzony element.
        /// </summary>
        public FamilyInstance Element
        {
            get
            {
                // Returns null when the id no longer resolves, or when the element is not a
                // FamilyInstance, so callers must check for null.
                FamilyInstance value = this.Document.get_Element(new Autodesk.Revit.DB.ElementId(ElementId)) as FamilyInstance;
                return value;
            }
        }

        public int ElementId
        {
            get;
            protected set;
        }

        public virtual SteelMember SteelMemberOwner { get; protected set; }
        public SteelExtensionRevit SteelExtensionRevit { get { return SteelExtension.SteelExtensionRevit; } }

        object ISteelMember.Element
        {
            get
            {
                return Element;
            }
        }

        object ISteelMember.ElementId
        {
            get
            {
                return ElementId;
            }
            set
            {
                // Non-Int32 values are silently ignored, so a deserialized id of a different type
                // leaves ElementId unchanged.
                if (value is Int32) ElementId = (Int32)value;
            }
        }
    }
}
