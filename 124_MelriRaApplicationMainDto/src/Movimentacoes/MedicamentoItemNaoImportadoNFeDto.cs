/*
 * Holds medicine data for an item: registry code, maximum consumer price and batch.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System.Runtime.Serialization;

    [KnownType(typeof(MedicamentoItemNaoImportadoNFeDtoNull))]
    public class MedicamentoItemNaoImportadoNFeDto
    {
        private string codigoProdutoAnvisa = string.Empty;

        /// <summary>
        /// Starts as a Null batch, so Lote reads are non-null until a caller assigns null.
        /// </summary>
        private LoteItemNaoImportadoNFeDto lote = new LoteItemNaoImportadoNFeDtoNull();

        public virtual string CodigoProdutoAnvisa
        {
            get => this.codigoProdutoAnvisa;
            set => this.codigoProdutoAnvisa = value;
        }

        public virtual decimal PrecoMaximoConsumidor { get; set; }

        public virtual LoteItemNaoImportadoNFeDto Lote
        {
            get => this.lote;
            set => this.lote = value;
        }
    }
}
