/*
 * Converts technician history records to TecnicoDto and back. Toward the DTO, a missing record
 * becomes a TecnicoDtoNull marker; back toward the domain, both null and that marker become null,
 * so the two directions use different signs of absence. The domain object comes from the shared
 * ColaboradorHistoricoFactory, whose generic Criar fixes TecnicoHistorico as the result type.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico
{
    public static class TecnicoHistoricoProjection
    {
        public static TecnicoDto ProjectedAsTecnicorHistoricoDto(this TecnicoHistorico tecnicoHistorico)
        {
            if (tecnicoHistorico.IsNull())
                return new TecnicoDtoNull();

            // The commission type is projected through ProjectedAsDto and a null RegiaoAtuacao
            // becomes an empty string; the percentage and calculation base are copied directly.
            return new TecnicoDto
            {
                Comissao = tecnicoHistorico.Comissao.ProjectedAsDto(),
                PercentualComissao = tecnicoHistorico.PercentualComissao,
                RegiaoAtuacao = tecnicoHistorico.RegiaoAtuacao.ToStringEmptyWhenNull(),
                BaseCalculoComissao = tecnicoHistorico.BaseCalculoComissao
            };
        }

        public static TecnicoHistorico MorfarTecnicoHistorico(this TecnicoDto tecnico)
        {
            if (tecnico.IsNull() || tecnico.Is<TecnicoDtoNull>())
                return null;

            // The commission DTO goes back through Morfar before it reaches the factory, mirroring
            // the ProjectedAsDto call used toward the DTO.
            return FluentFactory<ColaboradorHistoricoFactory>
            .Init()
            .SetarPercentualComissao(tecnico.PercentualComissao)
            .SetarRegiaoAtuacao(tecnico.RegiaoAtuacao)
            .SetarTipoComissao(tecnico.Comissao.Morfar())
            .SetarBaseCalculoComissao(tecnico.BaseCalculoComissao)
            .Criar<TecnicoHistorico>();

        }
    }
}
