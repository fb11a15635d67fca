/*
 * Holds one line item of an industrial quote: codes, description, technical sheet, cost and sale
 * prices, quantity, total and a product reference.
 */
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;

namespace MelriRa.Application.Main.Dto.Industrias.Orcamentos
{
    public class ItemOrcamentoIndustriaDto
    {
        public string CodigoInterno { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        /// <summary>
        /// Starts as a FichaTecnicaDtoNull instance rather than null, so callers can read its
        /// members without a null check.
        /// </summary>
        public FichaTecnicaDto FichaTecnica { get; set; } = new FichaTecnicaDtoNull();
        public decimal PrecoCusto { get; set; }
        public decimal PrecoVenda { get; set; }
        public decimal Total { get; set; }
        public decimal Quantidade { get; set; }
        public string ProdutoReferencia { get; set; } = string.Empty;

    }
}
