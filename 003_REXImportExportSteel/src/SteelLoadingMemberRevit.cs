/*
 * Revit-side helper for a SteelLoadingMember. It keeps the owner and an integer element id, and
 * looks the Revit element up in the active document by that id on each access. UpdateInfo,
 * DeleteElement and DeleteInfo each act only when such an element exists and report true when
 * there is none.
 */
namespace REX.ImportExport.Steel
{
	using Autodesk.Revit.ApplicationServices;
	using Autodesk.Revit.DB;
	using REX.Common;
    using REX.Geometry;
    using System;

	internal class SteelLoadingMemberRevit : SteelExtensionObject, ISteelMember
    {
        public SteelLoadingMemberRevit(SteelMember ownerMember)
            : base(ownerMember.SteelExtension)
        {
            // The as cast leaves the owner null when the member passed in is not a
            // SteelLoadingMember.
            SteelMemberOwner = ownerMember as SteelLoadingMember;
        }
        #region Create

        public Element CreateNewLoading(SteelLoadingMember mem)
        {

            Element rebarNew = null;

            return rebarNew;
        }
        #endregion
        public Document Document
        {
            // Read on each access, so it always reflects whichever document is active at that
            // moment.
            get => this.ThisExtension.Revit.ActiveDocument;
        }


        public virtual SteelLoadingMember SteelMemberOwner { get; protected set; }

        #region Element

        public bool CreateElement()
        {
            var success = false;

            return success;
        }

        public bool UpdateElement()
        {
            var success = true;
            var element = this.Element;

            return success;
        }

        public bool UpdateInfo()
        {
            var success = true;
            var element = this.Element;

            if (element != null)
            {
                // The result of writing the host id onto the project information becomes the
                // method's result.
                success = this.SteelExtension.Revit.Parameters.SetHostId(this.SteelExtension.Revit.ActiveDocument.ProjectInformation, element);
            }

            return success;
        }

        public bool DeleteElement()
        {
            var success = true;
            var element = this.Element;

            if (element != null)
            {
                try
                {
                    var elementIds = Document.Delete(element);
                    // Success requires Revit to report at least one deleted id; any exception from
                    // the delete yields false.
                    success = (elementIds.Count > 0);
                }
                catch (Exception exception)
                {
                    exception.GetType();
                    success = false;
                }
            }

            return success;
        }

        public bool DeleteInfo()
        {
            var success = true;
            var element = this.Element;

            if (element != null)
            {
                // Returns whatever ClearHost reports for the element.
                success = SteelExtension.ClearHost(element);
            }

            return success;
        }

        public Element Element
        {
            get
            {
                // The element is not cached; the lookup runs again on every access using the
                // current ElementId.
                var element = Document.get_Element(new ElementId(this.ElementId));

                return element;
            }
        }

        /// <summary>
        /// Stays 0 until it is set through the ISteelMember interface or by a subclass.
        /// </summary>
        public int ElementId { get; protected set; }

        #endregion

        #region ISteelMember

        object ISteelMember.Element
        {
            get => Element;
        }

        object ISteelMember.ElementId
        {
            get => ElementId;
            // Values that are not boxed ints are ignored, leaving the previous id unchanged.
            set { if (value is int) ElementId = (int)value; }
        }

        #endregion

    }




}
