/*
 * Carries a description and an image held as raw bytes for a FormatoAro record. A subtype stands
 * in as a null object whose getters return only empty values, and KnownType lets data-contract
 * serialization accept that subtype wherever FormatoAroDto is declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.FormatosAro
{
    [KnownType(typeof (FormatoAroDtoNull))]
    public class FormatoAroDto : EntityDto
    {
        private string _descricao = string.Empty;
        /// <summary>
        /// Starts as an empty array, not null, so readers can check Length without testing for null
        /// first.
        /// </summary>
        private byte[] _imagem = new byte[0];

        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        public virtual byte[] Imagem
        {
            get { return _imagem; }
            set { _imagem = value; }
        }
    }

    public class FormatoAroDtoNull : FormatoAroDto
    {
        public override string Descricao
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Only the getter is overridden, so the inherited setter still writes the base field, but
        /// reads through this type return a new empty array each time.
        /// </summary>
        public override byte[] Imagem
        {
            get { return new byte[0]; }
        }
    }
}
