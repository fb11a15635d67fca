/*
 * Sets a service item's technician from a PessoaHistorico; a null technician sends id 0 and a null
 * name instead of throwing.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemTecnicoProjection
    {
        public static void ProjetarTecnico(this ItemDocumentoSaidaServico itemDocumentoSaidaServico, PessoaHistorico tecnico)
        {
            itemDocumentoSaidaServico.SetarTecnico(tecnico?.IdPessoa ?? 0, tecnico?.Nome);
        }
    }
}
