using System;
using System.Runtime.Serialization;

namespace REX.Common
{
    /// <summary>
    /// Klasa bazowa obiektów rozszerzających klasę <see cref="REXExtension"/>, rozszerzająca możliwości serializacji.
    /// </summary>
    [Serializable]
    public class REXExtensionObjectSerializable : REXExtensionObject, ISerializable
    {
        /// <summary>
        /// Stała definiująca nazwę właściwości <see cref="ThisExtension"/>.
        /// </summary>
        public const string ThisExtensionPropertyName = nameof(ThisExtension);

        /// <summary>
        /// Metoda próbuje odnaleźć instancję <see cref="REXExtension"/> w przekazanym kontekście.
        /// </summary>
        /// <param name="context">Instancja <see cref="StreamingContext"/>, w której można poszukać instancji <see cref="REXExtension"/>.</param>
        /// <returns>Znaleziona instancja <see cref="REXExtension"/> lub wartość <c>null</c>.</returns>
        public static REXExtension TryGetExtension(StreamingContext context)
        {
            // Accepts either the extension itself or any object that carries one through
            // IREXThisExtension.
            Func<object, REXExtension> getExtension = (value) => { return (value as REXExtension) ?? (value as IREXThisExtension)?.ThisExtension; };

            REXExtension extension = getExtension(context.Context);

            if(extension == null)
            {
                if (context.Context is System.Collections.IDictionary dictionary)
                {
                    // An entry under the property-name key takes precedence; any other value in
                    // the dictionary is only scanned when that key is missing. A non-extension
                    // value under the key throws an invalid cast exception.
                    if (dictionary.Contains(ThisExtensionPropertyName))
                        extension = (REXExtension)dictionary[ThisExtensionPropertyName];
                    else
                    {
                        foreach(object valueObject in dictionary.Values)
                        {
                            extension = getExtension(valueObject);

                            if (extension != null)
                                break;
                        }
                    }
                }
            }

            if(extension == null)
            {
                // Dictionaries are also IEnumerable, so a dictionary with no usable value gets
                // scanned a second time here, as DictionaryEntry items, which never match.
                if (context.Context is System.Collections.IEnumerable enumerable)
                {
                    foreach(object valueObject in enumerable)
                    {
                        extension = getExtension(valueObject);

                        if (extension != null)
                            break;
                    }
                }
            }

            return extension;
        }

        /// <summary>
        /// Metoda próbuje dodać referencję do <see cref="REXExtension"/> do kontekstu <see cref="StreamingContext"/>.
        /// </summary>
        /// <param name="context">Kontekst, do którego próbujemy dodać referencję do <see cref="REXExtension"/>.</param>
        /// <param name="value">Referencja <see cref="REXExtension"/> do dodania do kontekstu.</param>
        /// <returns>Zwraca wartość <c>true</c> w przypadku powodzenia operacji lub <c>false</c> w przeciwnym wypadku.</returns>
        public static bool AddExtension(ref StreamingContext context, REXExtension value)
        {
            bool result = false;

            if(context.Context == null)
            {
                // StreamingContext is a struct, so a new one has to be built and written back
                // through the ref parameter.
                context = new StreamingContext(context.State, value);
                result = true;
            }
            else if(context.Context is System.Collections.IDictionary dictionary)
            {
                // An existing entry is never overwritten; the method returns false instead.
                if(!dictionary.Contains(ThisExtensionPropertyName))
                {
                    dictionary.Add(ThisExtensionPropertyName, value);
                    result = true;
                }
            }
            else if(context.Context is System.Collections.IList list)
            {
                // Fixed-size and read-only lists would throw on Add, so they are skipped and the
                // method reports false.
                if(!list.Contains(value) && !list.IsFixedSize && !list.IsReadOnly)
                {
                    list.Add(value);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Konstruktor domyślny.
        /// </summary>
        /// <param name="extension">Instancja <see cref="REXExtension"/></param>
        public REXExtensionObjectSerializable(REXExtension extension) : base(extension) { }

        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        /// <param name="info">Instancja <see cref="SerializationInfo"/>.</param>
        /// <param name="context">Kontekst <see cref="StreamingContext"/>.</param>
        protected REXExtensionObjectSerializable(SerializationInfo info, StreamingContext context)
            : base(TryGetExtension(context))
        {
        }

        /// <summary>
        /// Metoda opakowująca funkcję <see cref="ISerializable.GetObjectData(SerializationInfo, StreamingContext)"/>.
        /// <para>Metoda formatuje obiekt do serializacji.</para>
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data. </param>
        /// <param name="context">The destination for this serialization. </param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
