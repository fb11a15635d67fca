/*
 * Maps insurer history records to SeguradoraDto and back, using SeguradoraDtoNull as the marker
 * for a missing insurer in the DTO direction and null in the domain direction.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico
{
    public static class SeguradoraHistoricoProjection
    {
        /// <summary>
        /// A non-null history yields a new SeguradoraDto with no properties assigned and a null one
        /// yields a SeguradoraDtoNull instance, so this method never returns null.
        /// </summary>
        public static SeguradoraDto ProjectedAsSeguradoraHistoricoDto(this SeguradoraHistorico seguradora)
        {
            if (!seguradora.IsNull())
                return new SeguradoraDto()
                {
                };
            else
                return new SeguradoraDtoNull();
        }

        /// <summary>
        /// Only the SeguradoraDtoNull marker maps to null; any other DTO produces a
        /// SeguradoraHistorico from the factory without any field set.
        /// </summary>
        public static SeguradoraHistorico MorfarSeguradoraHistorico(this SeguradoraDto seguradora)
        {
            if (!seguradora.Is<SeguradoraDtoNull>())
                return FluentFactory<SeguradoraHistoricoFactory>.Init()
                .Criar();
            else
                return null;
        }
    }
}
