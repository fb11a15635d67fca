/*
 * Sets the technician on a service output item, sending code 0 and a null name when no technician
 * is given.
 */
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemTecnicoProjection
    {
        public static void ProjetarTecnico(this ItemDocumentoSaidaServico itemDocumentoSaidaServico, PessoaHistorico tecnico)
        {
            itemDocumentoSaidaServico.SetarTecnico(tecnico?.CodigoPessoa ?? 0,
                                                   tecnico?.Nome);
        }
    }
}
