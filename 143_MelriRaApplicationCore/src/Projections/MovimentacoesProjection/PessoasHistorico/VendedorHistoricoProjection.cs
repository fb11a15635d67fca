/*
 * Converts seller history records to VendedorDto and back with the same marker rules as the
 * technician mapping: VendedorDtoNull for a missing record toward the DTO, null for either null or
 * that marker toward the domain. Both directions also carry the SomenteComissaoSubsidiada flag,
 * which the technician mapping lacks.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico
{
    public static class VendedorHistoricoProjection
    {
        public static VendedorDto ProjectedAsColaboradorHistoricoDto(this VendedorHistorico vendedorHistorico)
        {
            if (vendedorHistorico.IsNull())
                return new VendedorDtoNull();

            // Besides the commission fields shared with technicians, SomenteComissaoSubsidiada is
            // copied so a round trip keeps the flag.
            return new VendedorDto
            {
                Comissao = vendedorHistorico.Comissao.ProjectedAsDto(),
                PercentualComissao = vendedorHistorico.PercentualComissao,
                RegiaoAtuacao = vendedorHistorico.RegiaoAtuacao.ToStringEmptyWhenNull(),
                BaseCalculoComissao = vendedorHistorico.BaseCalculoComissao,
                SomenteComissaoSubsidiada = vendedorHistorico.SomenteComissaoSubsidiada
            };
        }

        public static VendedorHistorico MorfarVendedorHistorico(this VendedorDto vendedor)
        {
            if (vendedor.IsNull() || vendedor.Is<VendedorDtoNull>())
                return null;

            // Uses the same ColaboradorHistoricoFactory as technicians, adding
            // SetarComissaoSubsidiada before Criar<VendedorHistorico> fixes the result type.
            return FluentFactory<ColaboradorHistoricoFactory>
            .Init()
            .SetarPercentualComissao(vendedor.PercentualComissao)
            .SetarRegiaoAtuacao(vendedor.RegiaoAtuacao)
            .SetarTipoComissao(vendedor.Comissao.Morfar())
            .SetarBaseCalculoComissao(vendedor.BaseCalculoComissao)
            .SetarComissaoSubsidiada(vendedor.SomenteComissaoSubsidiada)
            .Criar<VendedorHistorico>();

        }
    }
}
