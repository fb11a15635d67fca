/*
 * Null object for ItemRomaneioCargaDto: the nine overridden getters return empty text or zero,
 * while the inherited setters still store values that reads ignore. Total and Quantidades are not
 * overridden.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ItemRomaneioCargaDtoNull : ItemRomaneioCargaDto
    {
        public override string MovimentacaoReferencia => string.Empty;

        public override string ProdutoEmpresaReferencia => string.Empty;

        public override decimal Quantidade => decimal.Zero;

        public override string ProdutoDescricao => string.Empty;

        public override string CodigoInterno => string.Empty;

        public override string UnidadeMedida => string.Empty;

        public override string Localizacao => string.Empty;

        public override decimal TotalPesoBruto => decimal.Zero;

        public override string InformacaoAdicional => string.Empty;
    }
}
