/*
 * Projects a customer history snapshot into a ClienteDto holding only LimiteCredito, the post-sale
 * contact days and PercentualRetencaoIr, and returns a ClienteDtoNull placeholder instead of null
 * when the snapshot is missing.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico
{
    public static class ClienteHistoricoProjection
    {
        #region objeto de Dominio
        public static ClienteDto ProjectedAsCliente(this ClienteHistorico cliente)
        {
            if (HelperObject.IsNull(cliente))
            {
                return new ClienteDtoNull();
            }

            // DiasContatoPosVenda feeds DiasPrimeiroContatoPosVendaCliente under a different name,
            // and no other ClienteDto member is set here.
            return new ClienteDto
            {
                LimiteCredito = cliente.LimiteCredito,
                DiasPrimeiroContatoPosVendaCliente = cliente.DiasContatoPosVenda,
                PercentualRetencaoIr = cliente.PercentualRetencaoIr,
            };
        }
        #endregion
    }
}
