/*
 * Represents a fuel tank with an identifier, number, description, quantity and quantity after the
 * conversion factor. Id and Descricao start empty and reject null. ToText builds the display text
 * from Numero and Descricao. Because both are virtual, TanqueCombustivelDtoNull changes that text
 * without overriding ToText.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(TanqueCombustivelDtoNull))]
    public class TanqueCombustivelDto : BaseDto
    {
        [AllowNull]
        public virtual string Id
        {
            get { return _id; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _id = value;
            }
        }

        public virtual int Numero { get; set; }
        [AllowNull]
        public virtual string Descricao
        {
            get { return _descricao; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _descricao = value;
            }
        }
        public virtual decimal Quantidade { get; set; }
        public virtual decimal QuantidadeAplicadoFatorConversao { get; set; }

        /// <summary>
        /// Numero is zero-padded to at least two digits. For example, Numero 3 with Descricao
        /// "Diesel" gives "03 - Diesel", and 123 gives "123 - …". On the null variant, the text is
        /// "00 - ".
        /// </summary>
        public override string ToText { get { return string.Format("{0:00} - {1}", Numero, Descricao); } }
        private string _id = string.Empty;
        private string _descricao = string.Empty;
    }
}
