/*
 * Holds one attribute-value pairing of a variation as four strings: the attribute's id and name,
 * and the chosen value's id and name. All four default to empty.
 */
namespace MelriRa.Application.Main.Dto.MercadosLivres
{
    public class CombinacaoAtributoDto
    {
        public virtual string AtributoId
        {
            get { return _atributoId; }
            set { _atributoId = value; }
        }

        public virtual string AtributoNome
        {
            get { return _atributoNome; }
            set { _atributoNome = value; }
        }

        public virtual string ValueId
        {
            get { return _valueId; }
            set { _valueId = value; }
        }

        public virtual string ValueName
        {
            get { return _valueName; }
            set { _valueName = value; }
        }

        /// <summary>
        /// The empty defaults mean an unset pairing reads as blank text rather than null.
        /// </summary>
        private string _atributoId = string.Empty;
        private string _atributoNome = string.Empty;
        private string _valueId = string.Empty;
        private string _valueName = string.Empty;
    }
}
