/*
 * Converts a TipoSolucao into a Solucao by passing its integer value to SolucaoFactory, which
 * builds the solution from that number.
 */
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.Solucoes;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class SolucaoProjection
    {
        public  static Solucao Morfar(this TipoSolucao solucao)
        {
            return FluentFactory<SolucaoFactory>.Init().Criar((int)solucao);
        }
    }
}
