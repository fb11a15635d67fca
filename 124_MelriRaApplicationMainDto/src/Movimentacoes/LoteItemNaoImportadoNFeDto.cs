/*
 * Holds a batch number with its manufacture and expiry dates. Both dates default to
 * DateTime.MinValue as a "not set" value.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;
    using System.Runtime.Serialization;

    [KnownType(typeof(LoteItemNaoImportadoNFeDtoNull))]
    public class LoteItemNaoImportadoNFeDto
    {
        private string numero = string.Empty;

        public virtual string Numero
        {
            get => this.numero;
            set => this.numero = value;
        }

        /// <summary>
        /// The initializer equals default(DateTime), so MinValue reads as "no date".
        /// </summary>
        public virtual DateTime DataFabricacao { get; set; } = DateTime.MinValue;

        public virtual DateTime DataValidade { get; set; } = DateTime.MinValue;
    }
}
