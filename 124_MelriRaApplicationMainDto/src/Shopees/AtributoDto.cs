/*
 * Base type for listing attributes: Id and Titulo are freely settable, while ValueName, ValueId
 * and Unidade are virtual read-only values that subclasses compute from their own fields.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Shopees
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept these three subclasses wherever an AtributoDto
    /// is declared.
    /// </summary>
    [KnownType(typeof(AtributoListaDto))]
    [KnownType(typeof(AtributoTextoDto))]
    [KnownType(typeof(AtributoListaSelecionavelDto))]
    public class AtributoDto
    {
        private string _id = string.Empty;
        private string _titulo = string.Empty;
        /// <summary>
        /// These readonly fields are never assigned again, so on the base type ValueName, ValueId
        /// and Unidade always return string.Empty.
        /// </summary>
        private readonly string _valueName = string.Empty;
        private readonly string _valueId = string.Empty;
        private readonly string _unidade = string.Empty;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Titulo
        {
            get { return _titulo; }
            set { _titulo = value; }
        }

        public virtual string ValueName
        {
            get { return _valueName; }
        }

        public virtual string ValueId
        {
            get { return _valueId; }
        }

        public virtual string Unidade
        {
            get { return _unidade; }
        }
    }
}
