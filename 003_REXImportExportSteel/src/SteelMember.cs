using System;
using System.Runtime.Serialization;
using REX.Common;
using Autodesk.REX.Common;
using Autodesk.Revit.DB;
using REX.Common.Parameters;
using REX.ImportExport.Steel.Resources.Strings;
using REX.ContentGenerator;
using REX.ContentGenerator.Families;

namespace REX.ImportExport.Steel
{
    /// <summary>
    /// Serializowalny obiekt reprezentujący utworzony członek konstrukcji stalowej.
    /// </summary>
    [Serializable]
    public class SteelMember : SteelExtensionObjectSerializable
    {
        /// <summary>
        /// Returns an empty string for anything that is not a plain member access, which would then
        /// become an empty serialization key.
        /// </summary>
        protected static string nameOf<T>(System.Linq.Expressions.Expression<Func<T>> expr)
        {
            if (expr == null || !(expr.Body is System.Linq.Expressions.MemberExpression))
                return string.Empty;

            var me = (System.Linq.Expressions.MemberExpression)expr.Body;

            return me.Member.Name;
        }

        /// <summary>
        /// Konstruktor domyślny.
        /// </summary>
        /// <param name="extension">Instancja rozszerzenikowa</param>
        public SteelMember(SteelExtension extension)
            : base(extension)
        {
            // Virtual call from the constructor: overrides run before the derived constructor
            // bodies, so they must not rely on derived fields.
            InitializeSteelMember();
        }

        /// <summary>
        /// Konstruktor na potrzeby wywołania ze strony serializacji (typowo Revit).
        /// </summary>
        /// <param name="info">Instancja <see cref="SerializationInfo"/>.</param>
        /// <param name="context">Kontekst <see cref="StreamingContext"/>.</param>
        protected SteelMember(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Runs before the id is restored, so the product member exists to receive it. Without
            // a Revit product, the stored id is not read.
            InitializeSteelMember();

            if (SteelMemberProduct != null)
            {
                // The read key must stay the same as the ElementId key written in GetObjectData.
                SteelMemberProduct.ElementId = info.GetValue(nameof(ElementId), typeof(Object));
            }
        }

        protected virtual void InitializeSteelMember()
        {

        }

        #region serialization

        /// <summary>
        /// Standardowa implementacja interfejsu <see cref="ISerializable"/>.
        /// <para>Metoda formatuje obiekt do serializacji.</para>
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Boxed as object, and it is null when there is no product member.
            info.AddValue("ElementId", ElementId);
        }
        #endregion serialization

        #region creators
        public bool Create()
        {
            bool value = true;

            // The steps run in order and all of them run even after one fails; the result is true
            // only if every step succeeded.
            value &= CreateElement();
            value &= UpdateElement();
            value &= UpdateInfo();

            return value;
        }

        /// <summary>
        /// Metoda tworzy utworzony element.
        /// </summary>
        public virtual bool CreateElement()
        {
            bool value = true;

            if (SteelMemberProduct != null)
                value = SteelMemberProduct.CreateElement();

            return value;
        }
        #endregion

        #region updaters
        /// <summary>
        /// Metoda aktualizuje  utworzony element i informacje do nim związane.
        /// </summary>
        public bool Update()
        {
            bool value = true;

            value &= UpdateElement();
            value &= UpdateInfo();

            return value;
        }

        /// <summary>
        /// Metoda aktualizuje utworzony element.
        /// </summary>
        public virtual bool UpdateElement()
        {
            bool value = true;

            if (SteelMemberProduct != null)
                value = SteelMemberProduct.UpdateElement();

            return value;
        }

        /// <summary>
        /// Metoda aktualizuje informacje o utworzonym elemencie.
        /// </summary>
        public virtual bool UpdateInfo()
        {
            bool value = true;

            if (SteelMemberProduct != null)
                value = SteelMemberProduct.UpdateInfo();

            return value;
        }
        #endregion

        #region deleters

        /// <summary>
        /// Metoda usuwa utworzony element i powiązane z nim informacje.
        /// </summary>
        public bool Delete()
        {
            bool value = true;

            // Plug-in data is cleared first, because it is read through the Element property,
            // which stops resolving once the element is deleted.
            value &= DeleteInfo();
            value &= DeleteElement();

            return value;
        }

        /// <summary>
        /// Metoda usuwa utworzony element.
        /// </summary>
        public virtual bool DeleteElement()
        {
            bool value = true;

            if (SteelMemberProduct != null)
                value = SteelMemberProduct.DeleteElement();

            return value;
        }

        /// <summary>
        /// Metoda usuwa informacje o utworzonym elemencie.
        /// </summary>
        public virtual bool DeleteInfo()
        {
            bool value = true;

            if (SteelMemberProduct != null)
                value = SteelMemberProduct.DeleteInfo();

            return value;
        }
        #endregion

        #region properties

        /// <summary>
        /// Null without a product member, and also when the stored id no longer resolves.
        /// </summary>
        public virtual object Element
        {
            get
            {
                object value = null;
                if (SteelMemberProduct != null)
                    value = SteelMemberProduct.Element;

                return value;
            }
        }

        public virtual object ElementId
        {
            get
            {
                object value = null;
                if (SteelMemberProduct != null)
                    value = SteelMemberProduct.ElementId;

                return value;
            }
        }

        /// <summary>
        /// Właściwość zwraca instancję <see cref="ISteelMember"/>.
        /// </summary>
        public virtual ISteelMember SteelMemberProduct { get; protected set; }
        /// <summary>
        /// Właściwość zwraca typ rodziny.
        /// </summary>
        public REXFamilyType FamilyType { get; set; }
        #endregion
    }
}
