/*
 * Copies the receivable and payable totals of a segmentation type into its DTO. The nested
 * TipoSegmentacao goes through its own ProjectedAsDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TiposSegmentacao
{
    public static class TipoSegmentacaoOutrasInformacoesProjection
    {
        public static TipoSegmentacaoOutrasInformacoesDto ProjectedAsDto(this TipoSegmentacaoOutrasInformacoes tipoSegmentacaoOutrasInformacoes)
        {
            // There is no null check, so the argument must be non-null. The seven amounts are
            // copied unchanged.
            return new TipoSegmentacaoOutrasInformacoesDto
            {
                ValorReceber = tipoSegmentacaoOutrasInformacoes.ValorReceber,
                ValorRecebido = tipoSegmentacaoOutrasInformacoes.ValorRecebido,
                ValorAtrasado = tipoSegmentacaoOutrasInformacoes.ValorAtrasado,
                ValorReceberCorrigido = tipoSegmentacaoOutrasInformacoes.ValorReceberCorrigido,
                ValorPagar = tipoSegmentacaoOutrasInformacoes.ValorPagar,
                ValorPagarAtrasado = tipoSegmentacaoOutrasInformacoes.ValorPagarAtrasado,
                ValorPago = tipoSegmentacaoOutrasInformacoes.ValorPago,
                TipoSegmentacao = tipoSegmentacaoOutrasInformacoes.TipoSegmentacao.ProjectedAsDto()
            };
        }
    }
}
