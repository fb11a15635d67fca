/*
 * Null object returning empty code, zero price and a Null batch, ignoring assignments.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class MedicamentoItemNaoImportadoNFeDtoNull : MedicamentoItemNaoImportadoNFeDto
    {
        public override string CodigoProdutoAnvisa => string.Empty;

        public override decimal PrecoMaximoConsumidor => decimal.Zero;

        /// <summary>
        /// Builds a new instance on every read, so two reads are never reference-equal.
        /// </summary>
        public override LoteItemNaoImportadoNFeDto Lote => new LoteItemNaoImportadoNFeDtoNull();
    }
}
