/*
 * Fuel sale item that adds no state of its own and only replaces how TotalBruto is derived.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class ItemDocumentoFiscalSaidaCombustivelNfce : ItemDocumentoFiscalSaidaCombustivel
    {
        /// <summary>
        /// Recomputed on each read from PrecoUnitario times Quantidade via
        /// HelperDecimal.TruncarDuasCasasDecimais, so it tracks later changes to either value.
        /// </summary>
        public override decimal TotalBruto => HelperDecimal.TruncarDuasCasasDecimais(PrecoUnitario * Quantidade);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDocumentoFiscalSaidaCombustivelNfce()
        {

        }
    }
}
