/*
 * Converts a purchase-invoice MovimentacaoDto into a Movimentacao domain object for the given
 * user. The single extension method first builds the dependent pieces: a payment plan from the
 * DTO's payment entries, history snapshots of the counterpart and the company, the freight
 * modality, the issue purpose and the document model. It then feeds these, together with the DTO's
 * scalar fields, into one MovimentacaoFactory chain. The movement type is fixed to
 * Nota_Fiscal_de_Compra whatever the DTO holds. The issue purpose is built ahead of the chain
 * because the same object is both stored and used to choose how items are converted.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas
{
    public static class NotaFiscalCompraProjection
    {
        /// <summary>
        /// nomeUsuario goes both to the payment parcels and to the movement, so both record the
        /// same user.
        /// </summary>
        public static Movimentacao MorfarNotaFiscalCompra(this MovimentacaoDto movimentacaoDto, string nomeUsuario)
        {
            // A MovimentacaoDtoNull placeholder yields null rather than an empty movement, so
            // callers must handle a null result.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())return null;

            // Parcels are built from the DTO's payment entries, dated by the issue date and tied
            // to the counterpart and company DTOs. The result goes through ToListEmptyWhenNull
            // before it reaches the payment factory.
            var parcelasPagamentos = movimentacaoDto.PagamentosRecebimentos.MorfarParcelaPagamentoAguardandoCollection(
                movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario).ToListEmptyWhenNull();

            // Counterpart and company are both converted with MorfarPessoaHistorico, so the
            // movement holds history records rather than the registry DTOs.
            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();
            var empresa = movimentacaoDto.Empresa.MorfarPessoaHistorico();

            // The payment side is marked as a payment (SetarIsPagamento true), and the parcels
            // built above are attached to it.
            var pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                                                                                .SetarIsPagamento(true)
                                                                                .SetarParcelas(parcelasPagamentos)
                                                                                .Criar();

            // The freight value comes from TotalFrete, while the modality itself is selected by
            // the DTO's modality code.
            var modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init()
                                                                       .SetarValor(movimentacaoDto.TotalFrete)
                                                                       .Criar(movimentacaoDto.ModalidadeFrete.Codigo);

            // Kept in a variable because it is read twice in the chain below: it is set on the
            // movement and tested when items are added.
            var finalidadeEmissaoNFe = FluentFactory<FinalidadeEmissaoNFeFactory>.Init().Criar(movimentacaoDto.FinalidadeEmissaoNfe.Codigo);

            var modeloDocumentoFiscal = FluentFactory<ModeloDocumentoFiscalFactory>.Init().Criar(movimentacaoDto.Modelo.Codigo);

            // The item flag passed to ItemProjection.MorfarCollection is true only when the issue
            // purpose object is a NotaCredito or a NotaDebito. For example, a purpose code that
            // yields NotaCredito gives true, and any other purpose gives false. Referenced
            // documents, referenced movements and items are materialised with ToArray before they
            // are added.
            return FluentFactory<MovimentacaoFactory>.Init()
                        .SetarNumero(movimentacaoDto.Numero)
                        .SetarFinalidadeEmissaoNfe(finalidadeEmissaoNFe)
                        .SetarTipoNotaCredito(movimentacaoDto.TipoNotaCredito)
                        .SetarTipoNotaDebito(movimentacaoDto.TipoNotaDebito)
                        .SetarNaturezaOperacao(movimentacaoDto.NaturezaOperacao.Morfar())
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarTipo(TipoMovimentacao.Nota_Fiscal_de_Compra)
                        .SetarModelo(modeloDocumentoFiscal)
                        .SetarSerie(movimentacaoDto.Serie)
                        .SetarSubSerie(movimentacaoDto.SubSerie)
                        .SetarDadosAdicionais(movimentacaoDto.DadosAdicionais)
                        .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                        .SetarDataHoraEntradaSaida(movimentacaoDto.DataHoraEntradaSaida)
                        .SetarDataPrevisaoEntrega(movimentacaoDto.DataPrevisaoEntrega)
                        .SetarEmpresa(empresa)
                        .SetarPessoa(pessoaHistorico)
                        .AdicionarDocumentosFiscaisReferenciados(DocumentoFiscalReferenciadoProjection.MorfarCollection(movimentacaoDto.DocumentosFiscaisReferenciados).ToArray())
                        .AdicionarMovimentacoesReferenciadas(MovimentacaoReferenciadaProjection.MorfarCollection(movimentacaoDto.MovimentacoesReferenciadas).ToArray())
                        .SetarObservacao(movimentacaoDto.Observacao)
                        .SetarObservacaoDocumentoImportado(movimentacaoDto.ObservacaoDocumentoImportado)
                        .SetarPagamentoRecebimento(pagamentoRecebimento)
                        .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                        .SetarModalidadeFrete(modalidadeFrete)
                        .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                        .SetarTotalSeguro(movimentacaoDto.TotalSeguro)
                        .SetarAtivo(movimentacaoDto.Ativo)
                        .SetarId(movimentacaoDto.Id)
                        .SetarVersao(movimentacaoDto.Versao)
                        .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens, finalidadeEmissaoNFe.Is<NotaCredito>() || finalidadeEmissaoNFe.Is<NotaDebito>()).ToArray())
                        .AdicionarVolumes(VolumeProjection.MorfarCollection(movimentacaoDto.Volumes))
                        .SetarTransportadora(movimentacaoDto.Transportadora.MorfarPessoaHistorico())
                        .SetarChaveAcesso(movimentacaoDto.ChaveAcesso)
                        .SetarPeriodoApuracaoSpedFiscalNotaFiscalExtemporanea(movimentacaoDto.PeriodoApuracaoSpedFiscalNotaFiscalExtemporanea)
                        .SetarAutorizacoes(AutorizacaoProjection.MorfarCollection(movimentacaoDto.Autorizacoes))
                        .SetarTotalCustoAdicional(movimentacaoDto.TotalCustoAdicional)
                        .SetarGerarRegistroAjusteEInformacaoValores(movimentacaoDto.GerarRegistroAjusteEInformacaoValores)
                        .SetarImportandoXml(movimentacaoDto.ImportouXml)
                        .Criar();
        }
    }
}
