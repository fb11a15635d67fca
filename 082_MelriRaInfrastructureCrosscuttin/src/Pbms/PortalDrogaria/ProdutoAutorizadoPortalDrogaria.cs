/*
 * Maps one Portal Drogaria item into the shared ProdutoAutorizado fields. The constructor copies
 * prices and derives the discount amount and the transfer value.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class ProdutoAutorizadoPortalDrogaria : ProdutoAutorizado
    {
        public ProdutoAutorizadoPortalDrogaria(string codigoProduto, string tipoEmbalagem, int quantidade,
            decimal precoBruto, decimal precoLiquido, decimal valorAReceberAVista, decimal percentualDesconto,
            int aceite)
        {
            CodigoBarras = codigoProduto;
            TipoEmbalagem = tipoEmbalagem;
            Quantidade = quantidade;
            PrecoFarmacia = precoBruto;
            PrecoUnitario = precoLiquido;
            PrecoClienteAVista = valorAReceberAVista;
            PercentualDescontoReposicao = percentualDesconto;
            // The percentage is applied to the gross price and truncated to two decimals. For
            // example, 33.33 at 7% is 2.3331, which becomes 2.33.
            Desconto = (precoBruto * (percentualDesconto / 100)).TruncarDuasCasasDecimais();
            // Net price minus the cash amount the customer pays, for example 8.50 - 6.00 = 2.50.
            // It is negative when the cash amount is higher.
            Repasse = precoLiquido - valorAReceberAVista;
            Aceite = aceite;
        }

        public string TipoEmbalagem { get; protected set; }

        public decimal PrecoClienteAVista { get; protected set; }

        public decimal PercentualDescontoReposicao { get; protected set; }

        public int Aceite { get; protected set; }
    }
}
