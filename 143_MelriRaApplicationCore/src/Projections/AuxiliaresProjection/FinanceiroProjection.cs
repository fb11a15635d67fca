/*
 * Converts the finance settings group between its domain form, Financeiro, and its transfer form,
 * FinanceiroDto, in both directions. ProjectedAsDto reads each setting from the domain object and
 * hands it to that setting's own ProjectedAsDto extension. Morfar goes the other way: it turns
 * each DTO setting back with that setting's own Morfar, casts the result to Tipo, passes it to a
 * matching setter on a fluent factory chain, and finishes the chain with Criar<Financeiro>. Both
 * methods handle the same settings, in the same order and under the same names. A setting added to
 * one method must therefore be added to the other, or it is lost on a round trip.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    /// <summary>
    /// Holds only extension methods and no state, so callers can use both conversions as
    /// instance-style calls on Financeiro and on FinanceiroDto from any thread.
    /// </summary>
    public static class FinanceiroProjection
    {
        /// <summary>
        /// Builds the DTO with a single object initializer; this method does no validation,
        /// defaulting or filtering itself. A null financeiro throws NullReferenceException at the
        /// first property read, because the extension call does not guard its receiver. What
        /// happens when a single setting is null depends on that setting's own ProjectedAsDto.
        /// </summary>
        public static FinanceiroDto ProjectedAsDto(this Financeiro financeiro)
        {
            // Each DTO property gets the projection of the domain property with the same name, one
            // to one. No setting depends on another, so the order of the assignments has no effect
            // on the result.
            return new FinanceiroDto
            {
                PercentualMulta = financeiro.PercentualMulta.ProjectedAsDto(),
                PercentualJuro = financeiro.PercentualJuro.ProjectedAsDto(),
                DiasCarenciaJuroMulta = financeiro.DiasCarenciaJuroMulta.ProjectedAsDto(),
                TipoCalculoJuro = financeiro.TipoCalculoJuro.ProjectedAsDto(),
                ModeloEmailRecibo = financeiro.ModeloEmailRecibo.ProjectedAsDto(),
                ModeloEmailBoleto = financeiro.ModeloEmailBoleto.ProjectedAsDto(),
                PlanoContaEntradaPadrao = financeiro.PlanoContaEntradaPadrao.ProjectedAsDto(),
                CentroCustoEntradaPadrao = financeiro.CentroCustoEntradaPadrao.ProjectedAsDto(),
                PlanoContaSaidaPadrao = financeiro.PlanoContaSaidaPadrao.ProjectedAsDto(),
                CentroCustoSaidaPadrao = financeiro.CentroCustoSaidaPadrao.ProjectedAsDto(),
                ModeloEmailCobrancaInadimplente = financeiro.ModeloEmailCobrancaInadimplente.ProjectedAsDto(),
                ModeloEmailCobrancaAdimplente = financeiro.ModeloEmailCobrancaAdimplente.ProjectedAsDto(),
                ImprimirRecibo40Colunas = financeiro.ImprimirRecibo40Colunas.ProjectedAsDto(),
                ImprimirUmReciboPorDocumentoQuitado = financeiro.ImprimirUmReciboPorDocumentoQuitado.ProjectedAsDto(),
                ImprimirCarne40Colunas = financeiro.ImprimirCarne40Colunas.ProjectedAsDto(),
                ImprimirSaldoDevedorRecibo = financeiro.ImprimirSaldoDevedorRecibo.ProjectedAsDto(),
                AnexarBoletoEmailAdimplenteInadimplente = financeiro.AnexarBoletoEmailAdimplenteInadimplente.ProjectedAsDto(),
                PlanoContaOrigemTransferencia = financeiro.PlanoContaOrigemTransferencia.ProjectedAsDto(),
                CentroCustoOrigemTransferencia = financeiro.CentroCustoOrigemTransferencia.ProjectedAsDto(),
                PlanoContaDestinoTransferencia = financeiro.PlanoContaDestinoTransferencia.ProjectedAsDto(),
                CentroCustoDestinoTransferencia = financeiro.CentroCustoDestinoTransferencia.ProjectedAsDto(),
                EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento = financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.ProjectedAsDto(),
                OpcaoSituacaoPadrao = financeiro.OpcaoSituacaoPadrao.ProjectedAsDto(),
                UtilizarDataQuitacaoAoEstornar = financeiro.UtilizarDataQuitacaoAoEstornar.ProjectedAsDto(),
                SequenciaContrato = financeiro.SequenciaContrato.ProjectedAsDto(),
                AdicionarObservacaoContratoNfse = financeiro.AdicionarObservacaoContratoNfse.ProjectedAsDto(),
                ModeloMensagemRecibo = financeiro.ModeloMensagemRecibo.ProjectedAsDto(),
                ModeloMensagemBoleto = financeiro.ModeloMensagemBoleto.ProjectedAsDto(),
                ModeloMensagemCobrancaInadimplente = financeiro.ModeloMensagemCobrancaInadimplente.ProjectedAsDto(),
                ModeloMensagemCobrancaAdimplente = financeiro.ModeloMensagemCobrancaAdimplente.ProjectedAsDto(),
                ObservacaoContratoPadrao = financeiro.ObservacaoContratoPadrao.ProjectedAsDto(),
                QuitarParcelaAVistaAutomaticamente = financeiro.QuitarParcelaAVistaAutomaticamente.ProjectedAsDto(),
                GerarMovimentacaoFinanceiraCreditoLoja = financeiro.GerarMovimentacaoFinanceiraCreditoLoja.ProjectedAsDto(),
                EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado = financeiro.EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado.ProjectedAsDto(),
                SolicitarOndeFaturarContrato = financeiro.SolicitarOndeFaturarContrato.ProjectedAsDto(),
                EnviarEmailAutomaticoFaturamentoAutomaticoContrato = financeiro.EnviarEmailAutomaticoFaturamentoAutomaticoContrato.ProjectedAsDto()
            };
        }

        /// <summary>
        /// Rebuilds a Financeiro from its DTO by feeding every converted setting through the
        /// GrupoConfiguracaoFactory fluent chain, then asking the chain for the finished object. A
        /// null financeiroDto throws NullReferenceException at the first property read. Morfar on
        /// each DTO setting is the inverse of the ProjectedAsDto calls in the method above, so
        /// projecting and then calling Morfar should give back an equivalent object as long as the
        /// per-setting conversions match.
        /// </summary>
        public static Financeiro Morfar(this FinanceiroDto financeiroDto)
        {
            // Each per-setting Morfar result is explicitly cast to Tipo before it reaches its
            // setter, which is the only type these setters get here. The chain starts from Init
            // and ends with Criar<Financeiro>, which returns the built domain object instead of
            // the factory. Any new Setar call must therefore go before that final call. Each
            // setter is called exactly once, in the same order as the properties in
            // ProjectedAsDto.
            return FluentFactory<GrupoConfiguracaoFactory>.Init()
                .SetarPercentualMulta((Tipo)financeiroDto.PercentualMulta.Morfar())
                .SetarPercentualJuro((Tipo)financeiroDto.PercentualJuro.Morfar())
                .SetarDiasCarenciaJuroMulta((Tipo)financeiroDto.DiasCarenciaJuroMulta.Morfar())
                .SetarTipoCalculoJuro((Tipo)financeiroDto.TipoCalculoJuro.Morfar())
                .SetarModeloEmailRecibo((Tipo)financeiroDto.ModeloEmailRecibo.Morfar())
                .SetarModeloEmailBoleto((Tipo)financeiroDto.ModeloEmailBoleto.Morfar())
                .SetarPlanoContaEntradaPadrao((Tipo)financeiroDto.PlanoContaEntradaPadrao.Morfar())
                .SetarCentroCustoEntradaPadrao((Tipo)financeiroDto.CentroCustoEntradaPadrao.Morfar())
                .SetarPlanoContaSaidaPadrao((Tipo)financeiroDto.PlanoContaSaidaPadrao.Morfar())
                .SetarCentroCustoSaidaPadrao((Tipo)financeiroDto.CentroCustoSaidaPadrao.Morfar())
                .SetarModeloEmailCobrancaInadimplente((Tipo)financeiroDto.ModeloEmailCobrancaInadimplente.Morfar())
                .SetarModeloEmailCobrancaAdimplente((Tipo)financeiroDto.ModeloEmailCobrancaAdimplente.Morfar())
                .SetarImprimirRecibo40Colunas((Tipo)financeiroDto.ImprimirRecibo40Colunas.Morfar())
                .SetarImprimirUmReciboPorDocumentoQuitado((Tipo)financeiroDto.ImprimirUmReciboPorDocumentoQuitado.Morfar())
                .SetarImprimirCarne40Colunas((Tipo)financeiroDto.ImprimirCarne40Colunas.Morfar())
                .SetarImprimirSaldoDevedorRecibo((Tipo)financeiroDto.ImprimirSaldoDevedorRecibo.Morfar())
                .SetarAnexarBoletoEmailAdimplenteInadimplente((Tipo)financeiroDto.AnexarBoletoEmailAdimplenteInadimplente.Morfar())
                .SetarPlanoContaOrigemTransferencia((Tipo)financeiroDto.PlanoContaOrigemTransferencia.Morfar())
                .SetarCentroCustoOrigemTransferencia((Tipo)financeiroDto.CentroCustoOrigemTransferencia.Morfar())
                .SetarPlanoContaDestinoTransferencia((Tipo)financeiroDto.PlanoContaDestinoTransferencia.Morfar())
                .SetarCentroCustoDestinoTransferencia((Tipo)financeiroDto.CentroCustoDestinoTransferencia.Morfar())
                .SetarEvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento((Tipo)financeiroDto.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Morfar())
                .SetarOpcaoSituacaoPadrao((Tipo)financeiroDto.OpcaoSituacaoPadrao.Morfar())
                .SetarUtilizarDataQuitacaoAoEstornar((Tipo)financeiroDto.UtilizarDataQuitacaoAoEstornar.Morfar())
                .SetarSequenciaContrato((Tipo)financeiroDto.SequenciaContrato.Morfar())
                .SetarAdicionarObservacaoContratoNfse((Tipo)financeiroDto.AdicionarObservacaoContratoNfse.Morfar())
                .SetarModeloMensagemRecibo((Tipo)financeiroDto.ModeloMensagemRecibo.Morfar())
                .SetarModeloMensagemBoleto((Tipo)financeiroDto.ModeloMensagemBoleto.Morfar())
                .SetarModeloMensagemCobrancaInadimplente((Tipo)financeiroDto.ModeloMensagemCobrancaInadimplente.Morfar())
                .SetarModeloMensagemCobrancaAdimplente((Tipo)financeiroDto.ModeloMensagemCobrancaAdimplente.Morfar())
                .SetarObservacaoContratoPadrao((Tipo)financeiroDto.ObservacaoContratoPadrao.Morfar())
                .SetarQuitarParcelaAVistaAutomaticamente((Tipo)financeiroDto.QuitarParcelaAVistaAutomaticamente.Morfar())
                .SetarGerarMovimentacaoFinanceiraCreditoLoja((Tipo)financeiroDto.GerarMovimentacaoFinanceiraCreditoLoja.Morfar())
                .SetarEfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado((Tipo)financeiroDto.EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado.Morfar())
                .SetarSolicitarOndeFaturarContrato((Tipo)financeiroDto.SolicitarOndeFaturarContrato.Morfar())
                .SetarEnviarEmailAutomaticoFaturamentoAutomaticoContrato((Tipo)financeiroDto.EnviarEmailAutomaticoFaturamentoAutomaticoContrato.Morfar())
                .Criar<Financeiro>();
        }
    }
}
