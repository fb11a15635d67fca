/*
 * Converts the configuration group objects from Models.Configuracoes.Objects into the domain
 * groups Geral, Financeiro, Entrada, Saida and Auxiliar, each as an extension method named Morfar.
 * Every Morfar starts a GrupoConfiguracaoFactory chain, sets each field to a typed value built by
 * TipoFactory, and ends with Criar of the target group type. Each field value comes from one of
 * three sources: the incoming model object, the matching "padrao" domain group passed in by the
 * caller, or a fixed literal. The private helpers at the bottom turn raw model values into typed
 * values and handle null strings and zero integers. No state is shared between calls, and the
 * methods do not depend on one another.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Infrastructure.Crosscutting;
using Referencia = TalriBex.Framework.Models.Configuracoes.Objects.Referencia;
using ReferenciaNull = TalriBex.Framework.Models.Configuracoes.Objects.ReferenciaNull;

namespace TalriBex.Framework.Projections.Configuracoes
{
    /// <summary>
    /// Static holder for the Morfar extension methods, so each model configuration group can be
    /// converted with a call such as geral.Morfar(geralPadrao). The only other members are the
    /// private CriarTipo helpers, which the Morfar methods use to wrap raw model values.
    /// </summary>
    public static class GrupoConfiguracaoProjection
    {
        /// <summary>
        /// Builds a domain Geral in which only the two decimal-places settings are read from the
        /// model. Both go through CriarTipoInteiro with the default group's value as the fallback,
        /// so a model value of 0 means "use the default". For example, CasasDecimaisQuantidade = 0
        /// with a default Inteiro holding 3 gives 3, while a model value of 4 gives 4. Both
        /// geralPadrao decimal-places fields must really be Inteiro instances, or the explicit
        /// casts throw InvalidCastException. The scheduling type, the turn-open rule and the branch
        /// price update are taken as they are from geralPadrao. The remaining fields are fixed
        /// literals.
        /// </summary>
        public static Geral Morfar(this Models.Configuracoes.Objects.Geral geral, Geral geralPadrao)
        {
            // The geralPadrao fields are passed to the factory as they are, not rebuilt through a
            // helper. Changing one of those lines to read from the model requires wrapping the
            // model value with the matching CriarTipo helper.
            return FluentFactory<GrupoConfiguracaoFactory>
                .Init()
                    .SetarCasasDecimaisValorUnitario(CriarTipoInteiro(geral.CasasDecimaisValorUnitario, ((Inteiro)geralPadrao.CasasDecimaisValorUnitario).Valor))
                    .SetarCasasDecimaisQuantidade(CriarTipoInteiro(geral.CasasDecimaisQuantidade, ((Inteiro)geralPadrao.CasasDecimaisQuantidade).Valor))
                    .SetarTipoAgendamento(geralPadrao.TipoAgendamento)
                    .SetarPermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto(geralPadrao.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto)
                    .SetarAtualizarPrecoVendaFiliais(geralPadrao.AtualizarPrecoVendaFiliais)
                    .SetarTipoLivroMovimentacaoCombustivel(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>())
                    .SetarRegistrosPorPaginaProdutoServico(FluentFactory<TipoFactory>.Init().SetarValor(20).Criar<Inteiro>())
                    .SetarRegistrosPorPaginaPessoa(FluentFactory<TipoFactory>.Init().SetarValor(20).Criar<Inteiro>())
                    .SetarLicencaParametrizaSoft(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarTokenParametrizaSoft(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .Criar<Geral>();
        }

        /// <summary>
        /// Builds a domain Financeiro mostly from the model. Interest, fine, interest calculation
        /// type, grace days, e-mail templates and the 40-column receipt flag are wrapped directly.
        /// A grace-days value of 0 stays 0 because no fallback is given. TipoCalculoJuro is cast to
        /// int, so the ComboBox stores the numeric value of that member. Only
        /// ImprimirCarne40Colunas comes from financeiroPadrao. The last two fields are fixed
        /// literals.
        /// </summary>
        public static Financeiro Morfar(this Models.Configuracoes.Objects.Financeiro financeiro, Financeiro financeiroPadrao)
        {
            // Each account-plan and cost-center field falls back to a model-side default when the
            // specific reference is a ReferenciaNull. For example, if PlanoContaEntrada is
            // ReferenciaNull, PlanoContaEntradaPadrao is used; otherwise PlanoContaEntrada is
            // used. Both cost-center fields fall back to the same CentroDeCustoPadrao. The four
            // transfer origin and destination fields repeat the entry and exit expressions
            // exactly, so origin always equals the entry default and destination always equals the
            // exit default. Every reference passed to CriarTipoReferencia must be non-null.
            return FluentFactory<GrupoConfiguracaoFactory>
                .Init()
                    .SetarPercentualJuro(CriarTipoDecimal(financeiro.PercentualJuro))
                    .SetarPercentualMulta(CriarTipoDecimal(financeiro.PercentualMulta))
                    .SetarTipoCalculoJuro(CriarTipoComboBox((int)financeiro.TipoCalculoJuro))
                    .SetarDiasCarenciaJuroMulta(CriarTipoInteiro(financeiro.DiasCarenciaJuroMulta))
                    .SetarModeloEmailBoleto(CriarTipoReferencia(financeiro.ModeloEmailBoleto))
                    .SetarPlanoContaEntradaPadrao(financeiro.PlanoContaEntrada.Is<ReferenciaNull>() ? CriarTipoReferencia(financeiro.PlanoContaEntradaPadrao) : CriarTipoReferencia(financeiro.PlanoContaEntrada))
                    .SetarPlanoContaSaidaPadrao(financeiro.PlanoContaSaida.Is<ReferenciaNull>() ? CriarTipoReferencia(financeiro.PlanoContaSaidaPadrao) : CriarTipoReferencia(financeiro.PlanoContaSaida))
                    .SetarCentroCustoEntradaPadrao(financeiro.CentroDeCustoEntrada.Is<ReferenciaNull>() ? CriarTipoReferencia(financeiro.CentroDeCustoPadrao) : CriarTipoReferencia(financeiro.CentroDeCustoEntrada))
                    .SetarCentroCustoSaidaPadrao(financeiro.CentroDeCustoSaida.Is<ReferenciaNull>() ? CriarTipoReferencia(financeiro.CentroDeCustoPadrao) : CriarTipoReferencia(financeiro.CentroDeCustoSaida))
                    .SetarModeloEmailCobrancaInadimplente(CriarTipoReferencia(financeiro.ModeloEmailCobrancaInadimplente))
                    .SetarModeloEmailCobrancaAdimplente(CriarTipoReferencia(financeiro.ModeloEmailCobrancaAdimplente))
                    .SetarImprimirRecibo40Colunas(CriarTipoBoleano(financeiro.ImprimirRecibo40Colunas))
                    .SetarPlanoContaOrigemTransferencia(financeiro.PlanoContaEntrada.Is<ReferenciaNull>() ? CriarTipoReferencia(financeiro.PlanoContaEntradaPadrao) : CriarTipoReferencia(financeiro.PlanoContaEntrada))
                    .SetarPlanoContaDestinoTransferencia(financeiro.PlanoContaSaida.Is<ReferenciaNull>() ? CriarTipoReferencia(financeiro.PlanoContaSaidaPadrao) : CriarTipoReferencia(financeiro.PlanoContaSaida))
                    .SetarCentroCustoOrigemTransferencia(financeiro.CentroDeCustoEntrada.Is<ReferenciaNull>() ? CriarTipoReferencia(financeiro.CentroDeCustoPadrao) : CriarTipoReferencia(financeiro.CentroDeCustoEntrada))
                    .SetarCentroCustoDestinoTransferencia(financeiro.CentroDeCustoSaida.Is<ReferenciaNull>() ? CriarTipoReferencia(financeiro.CentroDeCustoPadrao) : CriarTipoReferencia(financeiro.CentroDeCustoSaida))
                    .SetarImprimirCarne40Colunas(financeiroPadrao.ImprimirCarne40Colunas)
                    .SetarImprimirSaldoDevedorRecibo(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarAnexarBoletoEmailAdimplenteInadimplente(FluentFactory<TipoFactory>.Init().SetarValor(true).Criar<Boleano>())
                    .Criar<Financeiro>();
        }

        /// <summary>
        /// Builds a domain Entrada with only four fields from the model: the NF-e sequence, the
        /// purchase-order e-mail template, the purchase-order sequence, and the DANFE orientation,
        /// whose enum is cast to its int value. CFOPs, operation natures, freight modality and the
        /// XML-import flags for CEST/NCM and item notes come from entradaPadrao.
        /// </summary>
        public static Entrada Morfar(this Models.Configuracoes.Objects.Entrada entrada, Entrada entradaPadrao)
        {
            // The remaining XML-import flags are literal false. The two default taxation
            // selections are built with empty code and description, so they start with no
            // reference chosen rather than carrying over anything from the model or the default
            // group.
            return FluentFactory<GrupoConfiguracaoFactory>
                .Init()
                    .SetarSequenciaMovimentacaoNFeEntrada(CriarTipoReferencia(entrada.SequenciaMovimentacaoNfe))
                    .SetarModeloEmailPedidoCompra(CriarTipoReferencia(entrada.ModeloEmailPedidoCompra))
                    .SetarSequenciaMovimentacaoPedidoCompra(CriarTipoReferencia(entrada.SequenciaMovimentacaoPedidoCompra))
                    .SetarOrientacaoDanfeEntrada(CriarTipoComboBox((int)entrada.OrientacaoDanfe))
                    .SetarCfopPadraoEntradaAjusteMercadoria(entradaPadrao.CfopPadraoEntradaAjusteMercadoria)
                    .SetarCfopPadraoEntrada(entradaPadrao.CfopPadraoEntrada)
                    .SetarAtualizarCestNcmImportarXml(entradaPadrao.AtualizarNcmCestImportarXml)
                    .SetarAdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada(entradaPadrao.AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada)
                    .SetarNaturezaOperacaoPadraoEntrada(entradaPadrao.NaturezaOperacaoPadraoEntrada)
                    .SetarNaturezaOperacaoPadraoCompra(entradaPadrao.NaturezaOperacaoPadraoCompra)
                    .SetarModalidadeFretePadraoEntrada(entradaPadrao.ModalidadeFretePadrao)
                    .SetarAdicionarTotaisPisCofinsObservacaoNFe(entradaPadrao.AdicionarTotaisPisCofinsObservacaoNFe)
                    .SetarValidarDestinarioImportarXml(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarAtualizarCodigoBarrasImportarXml(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarUsarCodigoFornecedorImportarXml(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarTributacaoFederalPadrao(FluentFactory<TipoFactory>.Init().SetarReferenciaDescricao(string.Empty).SetarReferencia(string.Empty).Criar<Selecao>())
                    .SetarTributacaoEstadualPadrao(FluentFactory<TipoFactory>.Init().SetarReferenciaDescricao(string.Empty).SetarReferencia(string.Empty).Criar<Selecao>())
                    .SetarUsarPrecoCustoComoPrecoVendaImportacaoXml(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .Criar<Entrada>();
        }

        /// <summary>
        /// Builds a domain Saida from three sources. The model supplies the restaurant, DAV, NF-e
        /// and NFC-e sequences, most e-mail templates, stock, reservation and printing options, and
        /// text messages. saidaPadrao supplies CT-e, MDF-e and NFS-e settings, CFOPs, operation
        /// natures and several defaults. The long tail of fields is set to literals. Integer fields
        /// such as the reservation times, NumeroMaximoSenha and NumeroMesas use CriarTipoInteiro
        /// without a fallback, so 0 stays 0. Text fields such as ImagemPontoDeVenda and the
        /// promotional lines turn null into an empty string.
        /// </summary>
        public static Saida Morfar(this Models.Configuracoes.Objects.Saida saida, Saida saidaPadrao)
        {
            // SequenciaControleEntrega uses the reverse test of the Financeiro fallbacks. When the
            // model reference is not a ReferenciaNull it is wrapped with CriarTipoReferencia.
            // Otherwise saidaPadrao.SequenciaControleEntrega is passed through unchanged instead
            // of being rebuilt. EnviarEmailPdv goes through CriarTipoBoleano with a constant
            // false, so it never reflects any model value. Among the literals, the Selecao fields
            // get an empty code; SequenciaRpsNFSe also gets a fixed description text, while the
            // others get an empty one. The numeric literals for vias, quantity and change
            // thresholds are set here directly and are not read from either source.
            return FluentFactory<GrupoConfiguracaoFactory>
                .Init()
                    .SetarSolicitarGarcomAoAbrirMesaConta(CriarTipoBoleano(saida.SolicitarGarcomAoAbrirMesaConta))
                    .SetarSequenciaMovimentacaoDav(CriarTipoReferencia(saida.SequenciaMovimentacaoDav))
                    .SetarSequenciaControleEntrega(!saida.SequenciaControleEntrega.Is<ReferenciaNull>() ? CriarTipoReferencia(saida.SequenciaControleEntrega) : saidaPadrao.SequenciaControleEntrega)
                    .SetarSequenciaMovimentacaoCTe(saidaPadrao.SequenciaMovimentacaoCTe)
                    .SetarSequenciaMovimentacaoMDFe(saidaPadrao.SequenciaMovimentacaoMDFe)
                    .SetarSequenciaMovimentacaoNFeSaida(CriarTipoReferencia(saida.SequenciaMovimentacaoNfe))
                    .SetarSequenciaMovimentacaoNFCe(CriarTipoReferencia(saida.SequenciaMovimentacaoNfce))
                    .SetarSequenciaMovimentacaoNFSe(saidaPadrao.SequenciaMovimentacaoNfSe)
                    .SetarImprimirDetalheDaVendaNfce(CriarTipoBoleano(saida.ImprimirDetalheDaVendaNfce))
                    .SetarUsarImpresso40ColunasDelivery(CriarTipoBoleano(saida.UsarImpresso40ColunasDelivery))
                    .SetarModeloEmailDav(CriarTipoReferencia(saida.ModeloEmailDav))
                    .SetarModeloEmailDavOs(CriarTipoReferencia(saida.ModeloEmailDavOs))
                    .SetarModeloEmailOrcamento(CriarTipoReferencia(saida.ModeloEmailOrcamento))
                    .SetarModeloEmailNotaFiscalEletronica(CriarTipoReferencia(saida.ModeloEmailNotaFiscalEletronica))
                    .SetarModeloEmailCupomFiscalEletronico(CriarTipoReferencia(saida.ModeloEmailCupomFiscalEletronico))
                    .SetarModeloEmailCartaCorrecao(CriarTipoReferencia(saida.ModeloEmailCartaCorrecao))
                    .SetarModeloEmailNotaFiscalEletronicaCancelada(CriarTipoReferencia(saida.ModeloEmailNotaFiscalEletronicaCancelada))
                    .SetarModeloEmailNotaFiscalServicoEletronica(saidaPadrao.ModeloEmailNotaFiscalServicoEletronica)
                    .SetarModeloEmailNotaFiscalServicoEletronicaCancelada(saidaPadrao.ModeloEmailNotaFiscalServicoEletronicaCancelada)
                    .SetarEnviarBoletoNFeNFCe(saidaPadrao.EnviarBoletoNFeNFCe)
                    .SetarEnviarBoletoNFSe(saidaPadrao.EnviarBoletoNFSe)
                    .SetarModeloEmailCupomFiscalEletronicoCancelado(CriarTipoReferencia(saida.ModeloEmailCupomFiscalEletronicoCancelado))
                    .SetarPermitirEstoqueNegativo(CriarTipoBoleano(saida.PermitirEstoqueNegativo))
                    .SetarTempoCancelamentoReserva(CriarTipoInteiro(saida.TempoCancelamentoReserva))
                    .SetarTempoIntervaloReserva(CriarTipoInteiro(saida.TempoIntervaloReserva))
                    .SetarTempoNaoConsumo(CriarTipoInteiro(saida.TempoNaoConsumo))
                    .SetarOrientacaoDanfeSaida(CriarTipoComboBox((int)saida.OrientacaoDanfe))
                    .SetarImprimirDanfeNfceResumido(saidaPadrao.ImprimirDanfeNfceResumido)
                    .SetarImprimirItemResumidoDanfeNfce(saidaPadrao.ImprimirItemResumidoDanfeNfce)
                    .SetarSolicitarVendedorAoLancarPreVenda(CriarTipoBoleano(saida.SolicitarVendedorAoLancarPreVenda))
                    .SetarInformacaoCodigoBarras(CriarTipoComboBox((int)saida.InformacaoCodigoBarras))
                    .SetarGoogleMapsApiKey(saidaPadrao.GoogleMapsApiKey)
                    .SetarSolicitarClienteAberturaDocumentoFiscal(CriarTipoBoleano(saida.SolicitarClienteAberturaDocumentoFiscal))
                    .SetarSolicitarVendedorAberturaDocumentoFiscal(CriarTipoBoleano(saida.SolicitarVendedorAberturaDocumentoFiscal))
                    .SetarImagemPontoDeVenda(CriarTipoTexto(saida.ImagemPontoDeVenda))
                    .SetarImprimirDuplicataUnica(CriarTipoBoleano(saida.ImprimirDuplicataUnica))
                    .SetarTabelaPrecoPadrao(CriarTipoReferencia(saida.TabelaPrecoPadrao))
                    .SetarMensagemPromocionalTextoLivreLinha1(CriarTipoTexto(saida.MensagemPromocionalTextoLivreLinha1))
                    .SetarMensagemPromocionalTextoLivreLinha2(CriarTipoTexto(saida.MensagemPromocionalTextoLivreLinha2))
                    .SetarNumeroMaximoSenha(CriarTipoInteiro(saida.NumeroMaximoSenha))
                    .SetarNumeroMesas(CriarTipoInteiro(saida.NumeroMesas))
                    .SetarEnviarEmailPdv(CriarTipoBoleano(false))
                    .SetarVerificarInternetNFCe(saidaPadrao.VerificarInternetNFCe)
                    .SetarImprimirCarneVendaPrazo(saidaPadrao.ImprimirCarneVendaPrazo)
                    .SetarCfopPadraoSaidaAjusteMercadoria(saidaPadrao.CfopPadraoSaidaAjusteMercadoria)
                    .SetarAdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida(saidaPadrao.AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida)
                    .SetarUsarImpresso40ColunasComprovanteEntrega(saidaPadrao.UsarImpresso40ColunasComprovanteEntrega)
                    .SetarOrdemServicoCampoDestaque(saidaPadrao.OrdemServicoCampoDestaque)
                    .SetarEmiteDocumentoFiscalConjugado(saidaPadrao.EmitirDocumentoFiscalConjugado)
                    .SetarTransmitirNotaFiscalServico(saidaPadrao.TransmitirNotaFiscalServico)
                    .SetarSequenciaMovimentacaoLoteNFSe(saidaPadrao.SequenciaMovimentacaoLoteNFSe)
                    .SetarSolicitarVendedorOuTecnicoAoLancarItem(saidaPadrao.SolicitarVendedorOuTecnicoAoLancarItem)
                    .SetarMontarComposicaoAutomaticamente(saidaPadrao.MontarComposicaoAutomaticamente)
                    .SetarNaturezaOperacaoPadraoCteOperacaoInterestadual(saidaPadrao.NaturezaOperacaoPadraoCteOperacaoInterestadual)
                    .SetarNaturezaOperacaoPadraoCteOperacaoInterna(saidaPadrao.NaturezaOperacaoPadraoCteOperacaoInterna)
                    .SetarNaturezaOperacaoPadrao(saidaPadrao.NaturezaOperacaoPadrao)
                    .SetarModalidadeFretePadraoSaida(saidaPadrao.ModalidadeFretePadrao)
                    .SetarImprimirViaUnicaDanfeNfceContingencia(saidaPadrao.ImprimirViaUnicaDanfeNfceContingencia)
                    .SetarCfopPadraoCteOperacaoInterestadual(saidaPadrao.CfopPadraoCteOperacaoInterestadual)
                    .SetarCfopPadraoCteOperacaoInterna(saidaPadrao.CfopPadraoCteOperacaoInterna)
                    .SetarAdicionarTotaisPisCofinsObservacaoNFe(saidaPadrao.AdicionarTotaisPisCofinsObservacaoNFe)
                    .SetarSequenciaMovimentacaoNFCeContingencia(saidaPadrao.SequenciaMovimentacaoNFCeContingencia)
                    .SetarImprimirPedidoNoAmbienteDeProducao(saidaPadrao.ImprimirPedidoNoAmbienteDeProducao)
                    .SetarAlertarQuantidadeMinimaMaximaAtingida(saidaPadrao.AlertarQuantidadeMinimaMaximaAtingida)
                    .SetarImprimirCanhotoDestacavelDav(saidaPadrao.ImprimirCanhotoDestacavelDav)
                    .SetarImprimirCanhotoDestacavelDavOs(saidaPadrao.ImprimirCanhotoDestacavelDavOs)
                    .SetarContaPadrao(saidaPadrao.ContaPadrao)
                    .SetarEspeciePagamentoPadrao(saidaPadrao.EspeciePagamentoPadrao)
                    .SetarAgruparItensConferenciaMesaContaCliente(saidaPadrao.AgruparItensConferenciaMesaContaCliente)
                    .SetarTransportadoraPadrao(saidaPadrao.TransportadoraPadrao)
                    .SetarIniciarDavComClienteConsumidor(saidaPadrao.IniciarDavComClienteConsumidor)
                    .SetarIniciarOrcamentoComClienteConsumidor(saidaPadrao.IniciarOrcamentoComClienteConsumidor)
                    .SetarSolicitarImpressao(saidaPadrao.SolicitarImpressao)
                    .SetarModeloEmailConhecimentoTransporteEletronico(FluentFactory<TipoFactory>.Init().SetarReferenciaDescricao(string.Empty).SetarReferencia(string.Empty).Criar<Selecao>())
                    .SetarModeloEmailConhecimentoTransporteEletronicoCancelado(FluentFactory<TipoFactory>.Init().SetarReferenciaDescricao(string.Empty).SetarReferencia(string.Empty).Criar<Selecao>())
                    .SetarImprimirItemResumidoDanfeNfe(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarImprimirDadosDoEncerranteItemDanfeNfce(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarAlertarClienteInadimplente(FluentFactory<TipoFactory>.Init().SetarValor(true).Criar<Boleano>())
                    .SetarEmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarSolicitarReplicacaoUltimoDelivey(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarSolicitarClienteAcimaValorEstipuladoDocumentoFiscal(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarValorEstipuladoSolicitarClienteDocumentoFiscal(FluentFactory<TipoFactory>.Init().SetarValor(0.00m).Criar<Decimal>())
                    .SetarAlertarUsuarioAcimaQuantidadeEstipulada(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarQuantidadeEstipuladaAlertar(FluentFactory<TipoFactory>.Init().SetarValor(1000).Criar<Inteiro>())
                    .SetarSolicitarNumeroMesaAoAbrirConta(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarSolicitarPessoaAoAbrirMesaConta(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarObservacaoPadrao(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarNumeroViasRecibo(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<Inteiro>())
                    .SetarSequenciaRpsNFSe(FluentFactory<TipoFactory>.Init().SetarReferenciaDescricao("Número atual: 0").SetarReferencia(string.Empty).Criar<Selecao>())
                    .SetarMensagemRodapeDav(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarMensagemRodapeDavOs(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarMensagemCanhotoDavOs(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarMensagemCanhotoDav(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarMensagemRodapeOrcamento(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarNumeroViasPreVenda(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<Inteiro>())
                    .SetarNumeroViasRegistroVenda(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<Inteiro>())
                    .SetarIniciarDavOsComClienteConsumidor(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarImprimirNotaPromissoria40Colunas(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarImprimirItemResumidoEm40Colunas(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarSequenciaDeliveryRestaurante(FluentFactory<TipoFactory>.Init().SetarReferenciaDescricao(string.Empty).SetarReferencia(string.Empty).Criar<Selecao>())
                    .SetarMensagemRodapeTicketTroca(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarExibirImagemProduto(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarDescontarValorIcmsDesonerado(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarAlertarUsuarioTrocoAcimaEstipulado(FluentFactory<TipoFactory>.Init().SetarValor(true).Criar<Boleano>())
                    .SetarTrocoEstipuladoAlertar(FluentFactory<TipoFactory>.Init().SetarValor(10000.00m).Criar<Decimal>())
                    .SetarUtilizarPainelPedidos(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarUsuarioIfood(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarSenhaIfood(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Senha>())
                    .SetarCodigoRestauranteIfood(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarConfirmarPedidosAutomaticamente(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarAbrirPreVendaAutomaticamenteAoInformarCodigoBarras(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .SetarAbrirNotaManualAutomaticamenteAoInformarCodigoBarras(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                    .Criar<Saida>();
        }

        /// <summary>
        /// Builds a domain Auxiliar and, unlike the other Morfar overloads, takes no default group.
        /// The e-mail settings (user, password, port, SMTP server, SSL and copy-to-sender) come
        /// from the model. A null user, password or server becomes an empty string. A port of 0
        /// stays 0, since no fallback is given.
        /// </summary>
        public static Auxiliar Morfar(this Models.Configuracoes.Objects.Auxiliar auxiliar)
        {
            // The credit-inquiry service settings are all literals: a fixed ComboBox value and
            // empty login, password and client identifier. Whatever the model holds for that
            // service does not affect the result.
            return FluentFactory<GrupoConfiguracaoFactory>
                .Init()
                    .SetarUsuarioEmail(CriarTipoTexto(auxiliar.UsuarioEmail))
                    .SetarSenhaEmail(CriarTipoSenha(auxiliar.SenhaEmail))
                    .SetarPortaEmail(CriarTipoInteiro(auxiliar.PortaEmail))
                    .SetarServidorSmtp(CriarTipoTexto(auxiliar.ServidorSmtp))
                    .SetarUsaSsl(CriarTipoBoleano(auxiliar.UsaSsl))
                    .SetarEnviarCopiaRemetente(CriarTipoBoleano(auxiliar.EnviarCopiaRemetente))
                    .SetarTipoAmbienteConsultaServicoCredito(FluentFactory<TipoFactory>.Init().SetarValor(2).Criar<ComboBox>())
                    .SetarLoginConsultaServicoCredito(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .SetarSenhaConsultaServicoCredito(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Senha>())
                    .SetarIdentificadorClienteConsultaServicoCredito(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                    .Criar<Auxiliar>();
        }

        /// <summary>
        /// Wraps an int in an Inteiro. A value of 0 is treated as "not set" and replaced by
        /// valorPadrao, which itself defaults to 0. So CriarTipoInteiro(0, 2) gives 2,
        /// CriarTipoInteiro(5, 2) gives 5, and CriarTipoInteiro(0) gives 0. A caller cannot store
        /// an explicit 0 when a nonzero fallback is passed. The as cast yields null instead of
        /// throwing if Criar returns something that is not an Inteiro.
        /// </summary>
        private static Inteiro CriarTipoInteiro(int valor, int valorPadrao = 0) => FluentFactory<TipoFactory>.Init().SetarValor(valor != 0 ? valor : valorPadrao).Criar<Inteiro>() as Inteiro;
        /// <summary>
        /// Wraps an int in a ComboBox. Callers pass enum members cast to int, so the stored value
        /// is that member's underlying number with no check against a valid range. The as cast
        /// yields null if the created object is not a ComboBox.
        /// </summary>
        private static ComboBox CriarTipoComboBox(int valor) => FluentFactory<TipoFactory>.Init().SetarValor(valor).Criar<ComboBox>() as ComboBox;
        /// <summary>
        /// Wraps a bool in a Boleano with no transformation. It is used both for model flags and,
        /// in Saida, for a constant false.
        /// </summary>
        private static Boleano CriarTipoBoleano(bool valor) => FluentFactory<TipoFactory>.Init().SetarValor(valor).Criar<Boleano>() as Boleano;
        /// <summary>
        /// Wraps a decimal in the framework's Decimal type, which hides System.Decimal inside this
        /// class. Here Decimal therefore means the domain type, and the value is stored unchanged.
        /// </summary>
        private static Decimal CriarTipoDecimal(decimal valor) => FluentFactory<TipoFactory>.Init().SetarValor(valor).Criar<Decimal>() as Decimal;
        /// <summary>
        /// Wraps a password string in a Senha, replacing null with an empty string so the factory
        /// never receives null.
        /// </summary>
        private static Senha CriarTipoSenha(string valor) => FluentFactory<TipoFactory>.Init().SetarValor(valor ?? string.Empty).Criar<Senha>() as Senha;
        /// <summary>
        /// Wraps a string in a Texto, replacing null with an empty string the same way
        /// CriarTipoSenha does.
        /// </summary>
        private static Texto CriarTipoTexto(string valor) => FluentFactory<TipoFactory>.Init().SetarValor(valor ?? string.Empty).Criar<Texto>() as Texto;
        /// <summary>
        /// Builds a Selecao from a Referencia by copying CodigoReferencia into the reference and
        /// DescricaoReferencia into the description, each turned from null into an empty string.
        /// The Referencia argument itself must not be null, because its properties are read
        /// directly. A ReferenciaNull instance passed here yields whatever code and description it
        /// exposes.
        /// </summary>
        private static Selecao CriarTipoReferencia(Referencia referencia) => FluentFactory<TipoFactory>.Init().SetarReferencia(referencia.CodigoReferencia ?? string.Empty).SetarReferenciaDescricao(referencia.DescricaoReferencia ?? string.Empty).Criar<Selecao>() as Selecao;
    }
}
