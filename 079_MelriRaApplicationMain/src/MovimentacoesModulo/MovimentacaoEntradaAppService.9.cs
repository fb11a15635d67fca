namespace MelriRa.Application.Main.MovimentacoesModulo
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Core.Contracts.CadastrosModulo;
    using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
    using MelriRa.Application.Core.Projections.AuxiliaresProjection;
    using MelriRa.Application.Core.Projections.MovimentacoesProjection;
    using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public partial class MovimentacaoEntradaAppService : IMovimentacaoEntradaAppService, IMovimentacaoAppService, IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
    {
        private void ProjectedMovimentacaoTransportadora(Movimentacao movimentacao, MovimentacaoDto dto)
        {
            movimentacao.ToDo<IMovimentacaoTranportadora>(movimentacaoTransportadora =>
            {
                // Projects only when the movement has a carrier and the DTO still holds the
                // PessoaDtoNull placeholder, so a carrier already set on the DTO is left
                // untouched.
                if (!movimentacaoTransportadora.Transportadora.IsNull() && dto.Transportadora.Is<PessoaDtoNull>())
                {
                    dto.Transportadora = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(movimentacaoTransportadora.Transportadora);
                    // Volumes are filled only inside this branch, so a DTO whose carrier was
                    // already set keeps its volumes unchanged.
                    movimentacao.ToDo<IMovimentacaoVolume>(movimentacaoVolume =>
                        dto.Volumes = VolumeProjection.ProjectedAsCollectionDto(movimentacaoVolume.Volumes));
                }
            });
        }

        private void ProjectedSequenciaMovimentacao(IReferenciaSequenciaMovimentacao movimentacaoEntrada, IEnumerable<SequenciaMovimentacao> sequenciasNfe, MovimentacaoDto movimentacaoDto)
        {
            // Keeps only SequenciaMovimentacaoNFe entries of the configured default, and
            // DefaultEmpty supplies a SequenciaMovimentacaoNFeNull when none remain, so
            // ReferenciaObjectId below is read from an object.
            var sequenciaNFePadrao = _empresaSignatarioManagerRepository.FindMainPlus(empresaSignatario =>
                                empresaSignatario.ConfiguracoesNFe.SequenciaMovimentacaoPadrao)
                                .With<SequenciaMovimentacaoNFe>(
                                        configuracoes => configuracoes.Where(m => m is SequenciaMovimentacaoNFe)
                                         .Select(m => m as SequenciaMovimentacaoNFe)
                                         .DefaultEmpty(new SequenciaMovimentacaoNFeNull()).FirstOrDefault());

            // When no sequence in sequenciasNfe has the default id, FirstOrDefault hands null to
            // the projection.
            movimentacaoDto.SequenciaMovimentacao =
                                SequenciaMovimentacaoProjection.ProjectedAsDto(sequenciasNfe.FirstOrDefault(x => x.Id.Equals(sequenciaNFePadrao.ReferenciaObjectId)));

            // Runs after the default assignment so that the document's own sequence reference
            // takes precedence over the signatory default.
            movimentacaoEntrada.ToDo<DocumentoFiscalEletronico>(x => movimentacaoDto.SequenciaMovimentacao =
                                SequenciaMovimentacaoProjection.ProjectedAsDto(
                                  sequenciasNfe.FirstOrDefault(s => s.Id.Equals(x.SequenciaMovimentacaoReferencia))));
        }
    }
}
