/*
 * Converts the Saida configuration aggregate into a SaidaDto and back again, one setting at a
 * time. ProjectedAsDto reads each property of a Saida and runs it through the matching
 * ProjectedAsDto overload inside a single object initializer. Morfar goes the other way: it turns
 * each SaidaDto property back with its Morfar overload and passes the result to a named Setar
 * method on a fluent chain built by FluentFactory<GrupoConfiguracaoFactory>.Init(), which
 * Criar<Saida>() finishes. Neither method keeps state of its own. The two methods list the
 * settings in different orders and sometimes under different names, so a new setting has to be
 * added to both by name, not by position.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    /// <summary>
    /// Holds only extension methods. C# requires such a class to be static, non-generic and not
    /// nested, and callers can use ProjectedAsDto and Morfar on Saida and SaidaDto only when this
    /// namespace is in scope.
    /// </summary>
    public static class SaidaProjection
    {
        /// <summary>
        /// Builds the DTO by reading each domain property and letting the ProjectedAsDto overload
        /// for that property's type convert it. Most DTO properties have the same name as their
        /// source, but a few do not. EmiteDocumentoFiscalConjugado comes from
        /// EmitirDocumentoFiscalConjugado, and SequenciaRpsNFSe comes from SequenciaRpsNfse.
        /// SequenciaMovimentacaoNFSe comes from SequenciaMovimentacaoNfSe, and ContaPadraoCte comes
        /// from ContaPadraoConhecimentoTransporte.
        /// AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar is read from
        /// RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar. A null saida throws
        /// NullReferenceException on the first property read. What happens when a single property
        /// is null depends on that property's ProjectedAsDto overload.
        /// </summary>
        public static SaidaDto ProjectedAsDto(this Saida saida)
        {
            // The constructor runs first, and then the assignments run from top to bottom. If any
            // nested projection throws, the whole expression fails and no partly filled DTO is
            // returned. Overload resolution picks each ProjectedAsDto call from the static type of
            // the domain property. Changing a property's type in Saida therefore silently switches
            // which conversion is used, or breaks the build if no overload fits the new type or
            // its result cannot be assigned to the DTO property.
            return new SaidaDto()
            {
                SequenciaMovimentacaoDav = saida.SequenciaMovimentacaoDav.ProjectedAsDto(),
                SequenciaMovimentacaoNotaManual = saida.SequenciaMovimentacaoNotaManual.ProjectedAsDto(),
                SequenciaMovimentacaoNFe = saida.SequenciaMovimentacaoNFe.ProjectedAsDto(),
                SequenciaMovimentacaoNFCe = saida.SequenciaMovimentacaoNFCe.ProjectedAsDto(),
                SequenciaMovimentacaoNFCeContingencia = saida.SequenciaMovimentacaoNFCeContingencia.ProjectedAsDto(),
                SequenciaMovimentacaoCTe = saida.SequenciaMovimentacaoCTe.ProjectedAsDto(),
                SequenciaMovimentacaoMDFe = saida.SequenciaMovimentacaoMDFe.ProjectedAsDto(),
                ImprimirDetalheDaVendaNfce = saida.ImprimirDetalheDaVendaNfce.ProjectedAsDto(),
                ImprimirDanfeNfceEmFolhaA4 = saida.ImprimirDanfeNfceEmFolhaA4.ProjectedAsDto(),
                ImprimirViaUnicaDanfeNfceContingencia = saida.ImprimirViaUnicaDanfeNfceContingencia.ProjectedAsDto(),
                SolicitarImpressao = saida.SolicitarImpressao.ProjectedAsDto(),
                SolicitarImpressaoTicketTroca = saida.SolicitarImpressaoTicketTroca.ProjectedAsDto(),
                ImprimirValorCreditoTicketTroca = saida.ImprimirValorCreditoTicketTroca.ProjectedAsDto(),
                ImprimirPedidoNoAmbienteDeProducao = saida.ImprimirPedidoNoAmbienteDeProducao.ProjectedAsDto(),
                ImprimirDanfeNfceResumido = saida.ImprimirDanfeNfceResumido.ProjectedAsDto(),
                ImprimirItemResumidoDanfeNfce = saida.ImprimirItemResumidoDanfeNfce.ProjectedAsDto(),
                ImprimirItemResumidoDanfeNfe = saida.ImprimirItemResumidoDanfeNfe.ProjectedAsDto(),
                ExibirAssinaturaDataRecebimentoTodasPaginas = saida.ExibirAssinaturaDataRecebimentoTodasPaginas.ProjectedAsDto(),
                ImprimirDadosDoEncerranteItemDanfeNfce = saida.ImprimirDadosDoEncerranteItemDanfeNfce.ProjectedAsDto(),
                UsarImpresso40ColunasDelivery = saida.UsarImpresso40ColunasDelivery.ProjectedAsDto(),
                SolicitarReplicacaoUltimoDelivey = saida.SolicitarReplicacaoUltimoDelivey.ProjectedAsDto(),
                UsarImpresso40ColunasComprovanteEntrega = saida.UsarImpresso40ColunasComprovanteEntrega.ProjectedAsDto(),
                ModeloEmailDav = saida.ModeloEmailDav.ProjectedAsDto(),
                ModeloEmailDavOs = saida.ModeloEmailDavOs.ProjectedAsDto(),
                ModeloEmailComprovanteEntrega = saida.ModeloEmailComprovanteEntrega.ProjectedAsDto(),
                ModeloEmailOrcamento = saida.ModeloEmailOrcamento.ProjectedAsDto(),
                ModeloEmailNotaFiscalEletronica = saida.ModeloEmailNotaFiscalEletronica.ProjectedAsDto(),
                ModeloEmailCartaCorrecao = saida.ModeloEmailCartaCorrecao.ProjectedAsDto(),
                ModeloEmailNotaFiscalEletronicaCancelada = saida.ModeloEmailNotaFiscalEletronicaCancelada
                    .ProjectedAsDto(),
                ModeloEmailCupomFiscalEletronico = saida.ModeloEmailCupomFiscalEletronico.ProjectedAsDto(),
                ModeloEmailCupomFiscalEletronicoCancelado = saida.ModeloEmailCupomFiscalEletronicoCancelado
                    .ProjectedAsDto(),
                ModeloEmailConhecimentoTransporteEletronico = saida.ModeloEmailConhecimentoTransporteEletronico
                    .ProjectedAsDto(),
                ModeloEmailConhecimentoTransporteEletronicoCancelado =
                saida.ModeloEmailConhecimentoTransporteEletronicoCancelado.ProjectedAsDto(),
                ModeloEmailManifestoEletronicoDocumentoFiscal =
                saida.ModeloEmailManifestoEletronicoDocumentoFiscal.ProjectedAsDto(),
                PermitirEstoqueNegativo = saida.PermitirEstoqueNegativo.ProjectedAsDto(),
                PermitirEstoqueNegativoDocumentoAuxiliarVenda =
                saida.PermitirEstoqueNegativoDocumentoAuxiliarVenda.ProjectedAsDto(),
                AlertarQuantidadeMinimaMaximaAtingida = saida.AlertarQuantidadeMinimaMaximaAtingida.ProjectedAsDto(),
                AlertarClienteInadimplente = saida.AlertarClienteInadimplente.ProjectedAsDto(),
                AlertarItemDuplicado = saida.AlertarItemDuplicado.ProjectedAsDto(),
                EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco =
                saida.EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco.ProjectedAsDto(),
                SolicitarVendedorAoLancarMovimentacaoSaida =
                saida.SolicitarVendedorAoLancarMovimentacaoSaida.ProjectedAsDto(),
                SolicitarClienteAcimaValorEstipuladoDocumentoFiscal = saida.SolicitarClienteAcimaValorEstipuladoDocumentoFiscal.ProjectedAsDto(),
                ValorEstipuladoSolicitarClienteDocumentoFiscal = saida.ValorEstipuladoSolicitarClienteDocumentoFiscal.ProjectedAsDto(),
                SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal = saida.SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal.ProjectedAsDto(),
                ValorEstipuladoSolicitarCashbackDocumentoFiscal = saida.ValorEstipuladoSolicitarCashbackDocumentoFiscal.ProjectedAsDto(),
                AlertarUsuarioAcimaQuantidadeEstipulada = saida.AlertarUsuarioAcimaQuantidadeEstipulada.ProjectedAsDto(),
                QuantidadeEstipuladaAlertar = saida.QuantidadeEstipuladaAlertar.ProjectedAsDto(),
                TempoCancelamentoReserva = saida.TempoCancelamentoReserva.ProjectedAsDto(),
                TempoIntervaloReserva = saida.TempoIntervaloReserva.ProjectedAsDto(),
                TempoNaoConsumo = saida.TempoNaoConsumo.ProjectedAsDto(),
                OrientacaoDanfe = saida.OrientacaoDanfe.ProjectedAsDto(),
                InformacaoCodigoBarras = saida.InformacaoCodigoBarras.ProjectedAsDto(),
                DigitosCodigoInformacaoCodigoBarras = saida.DigitosCodigoInformacaoCodigoBarras.ProjectedAsDto(),
                SolicitarClienteAberturaDocumentoFiscal = saida.SolicitarClienteAberturaDocumentoFiscal.ProjectedAsDto(),
                SolicitarVendedorAberturaDocumentoFiscal = saida.SolicitarVendedorAberturaDocumentoFiscal.ProjectedAsDto(),
                ImagemPontoDeVenda = saida.ImagemPontoDeVenda.ProjectedAsDto(),
                ImprimirDuplicataUnica = saida.ImprimirDuplicataUnica.ProjectedAsDto(),
                ImprimirDadosFatorConversaoSaida = saida.ImprimirDadosFatorConversaoSaida.ProjectedAsDto(),
                ImprimirCanhotoDestacavelDav = saida.ImprimirCanhotoDestacavelDav.ProjectedAsDto(),
                ImprimirCanhotoDestacavelDavOs = saida.ImprimirCanhotoDestacavelDavOs.ProjectedAsDto(),
                SequenciaControleEntrega = saida.SequenciaControleEntrega.ProjectedAsDto(),
                TabelaPrecoPadrao = saida.TabelaPrecoPadrao.ProjectedAsDto(),
                MensagemPromocionalTextoLivreLinha1 = saida.MensagemPromocionalTextoLivreLinha1.ProjectedAsDto(),
                MensagemPromocionalTextoLivreLinha2 = saida.MensagemPromocionalTextoLivreLinha2.ProjectedAsDto(),
                ObservacaoPadrao = saida.ObservacaoPadrao.ProjectedAsDto(),
                ObservacaoPadraoNFSe = saida.ObservacaoPadraoNFSe.ProjectedAsDto(),
                SolicitarGarcomAoAbrirMesaConta = saida.SolicitarGarcomAoAbrirMesaConta.ProjectedAsDto(),
                SolicitarPessoaAoAbrirMesaConta = saida.SolicitarPessoaAoAbrirMesaConta.ProjectedAsDto(),
                SolicitarNumeroMesaAoAbrirConta = saida.SolicitarNumeroMesaAoAbrirConta.ProjectedAsDto(),
                AgruparItensConferenciaMesaContaCliente = saida.AgruparItensConferenciaMesaContaCliente.ProjectedAsDto(),
                AgruparItensImportacaoPontoDeVendas = saida.AgruparItensImportacaoPontoDeVendas.ProjectedAsDto(),
                NumeroMaximoSenha = saida.NumeroMaximoSenha.ProjectedAsDto(),
                NumeroMesas = saida.NumeroMesas.ProjectedAsDto(),
                NumeroMaximoMesasContasCliente = saida.NumeroMaximoMesasContasCliente.ProjectedAsDto(),
                EnviarEmailPdv = saida.EnviarEmailPdv.ProjectedAsDto(),
                VerificarInternetNFCe = saida.VerificarInternetNFCe.ProjectedAsDto(),
                NumeroViasSuprimentoSangria = saida.NumeroViasSuprimentoSangria.ProjectedAsDto(),
                NumeroViasRecibo = saida.NumeroViasRecibo.ProjectedAsDto(),
                ImprimirCarneVendaPrazo = saida.ImprimirCarneVendaPrazo.ProjectedAsDto(),
                CfopPadraoSaidaAjusteMercadoria = saida.CfopPadraoSaidaAjusteMercadoria.ProjectedAsDto(),
                OrdemServicoCampoDestaque = saida.OrdemServicoCampoDestaque.ProjectedAsDto(),
                EmiteDocumentoFiscalConjugado = saida.EmitirDocumentoFiscalConjugado.ProjectedAsDto(),
                TransmitirNotaFiscalServico = saida.TransmitirNotaFiscalServico.ProjectedAsDto(),
                SequenciaMovimentacaoLoteNFSe = saida.SequenciaMovimentacaoLoteNFSe.ProjectedAsDto(),
                SequenciaRpsNFSe = saida.SequenciaRpsNfse.ProjectedAsDto(),
                AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida =
                saida.AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida.ProjectedAsDto(),
                SolicitarVendedorOuTecnicoAoLancarItem = saida.SolicitarVendedorOuTecnicoAoLancarItem.ProjectedAsDto(),
                SolicitarOndeFaturarServicosDavOs = saida.SolicitarOndeFaturarServicosDavOs.ProjectedAsDto(),
                ManterItemRemovidoDav = saida.ManterItemRemovidoDav.ProjectedAsDto(),
                SequenciaMovimentacaoNFSe = saida.SequenciaMovimentacaoNfSe.ProjectedAsDto(),
                ModeloEmailNotaFiscalServicoEletronica = saida.ModeloEmailNotaFiscalServicoEletronica.ProjectedAsDto(),
                ModeloEmailNotaFiscalServicoEletronicaCancelada = saida.ModeloEmailNotaFiscalServicoEletronicaCancelada.ProjectedAsDto(),
                EnviarBoletoNFSe = saida.EnviarBoletoNFSe.ProjectedAsDto(),
                EnviarBoletoNFeNFCe = saida.EnviarBoletoNFeNFCe.ProjectedAsDto(),
                MensagemRodapeDav = saida.MensagemRodapeDav.ProjectedAsDto(),
                MensagemRodapeDavOs = saida.MensagemRodapeDavOs.ProjectedAsDto(),
                MensagemCanhotoDavOs = saida.MensagemCanhotoDavOs.ProjectedAsDto(),
                MensagemCanhotoDav = saida.MensagemCanhotoDav.ProjectedAsDto(),
                MensagemRodapeOrcamento = saida.MensagemRodapeOrcamento.ProjectedAsDto(),
                MontarComposicaoAutomaticamente = saida.MontarComposicaoAutomaticamente.ProjectedAsDto(),
                CfopPadraoCteOperacaoInterna = saida.CfopPadraoCteOperacaoInterna.ProjectedAsDto(),
                NaturezaOperacaoPadraoCteOperacaoInterna = saida.NaturezaOperacaoPadraoCteOperacaoInterna.ProjectedAsDto(),
                CfopPadraoCteOperacaoInterestadual = saida.CfopPadraoCteOperacaoInterestadual.ProjectedAsDto(),
                NaturezaOperacaoPadraoCteOperacaoInterestadual = saida.NaturezaOperacaoPadraoCteOperacaoInterestadual.ProjectedAsDto(),
                NaturezaOperacaoPadrao = saida.NaturezaOperacaoPadrao.ProjectedAsDto(),
                ContaPadrao = saida.ContaPadrao.ProjectedAsDto(),
                EspeciePagamentoPadrao = saida.EspeciePagamentoPadrao.ProjectedAsDto(),
                ModalidadeFretePadrao = saida.ModalidadeFretePadrao.ProjectedAsDto(),
                TransportadoraPadrao = saida.TransportadoraPadrao.ProjectedAsDto(),
                NumeroViasPreVenda = saida.NumeroViasPreVenda.ProjectedAsDto(),
                NumeroViasRegistroVenda = saida.NumeroViasRegistroVenda.ProjectedAsDto(),
                AdicionarTotaisPisCofinsObservacaoNFe = saida.AdicionarTotaisPisCofinsObservacaoNFe.ProjectedAsDto(),
                IniciarDavComClienteConsumidor = saida.IniciarDavComClienteConsumidor.ProjectedAsDto(),
                IniciarDavOsComClienteConsumidor = saida.IniciarDavOsComClienteConsumidor.ProjectedAsDto(),
                IniciarOrcamentoComClienteConsumidor = saida.IniciarOrcamentoComClienteConsumidor.ProjectedAsDto(),
                UtilizarPainelMenuRapidoComoPadrao = saida.UtilizarPainelMenuRapidoComoPadrao.ProjectedAsDto(),
                ImprimirNotaPromissoria40Colunas = saida.ImprimirNotaPromissoria40Colunas.ProjectedAsDto(),
                ImprimirItemResumidoEm40Colunas = saida.ImprimirItemResumidoEm40Colunas.ProjectedAsDto(),
                SequenciaDeliveryRestaurante = saida.SequenciaDeliveryRestaurante.ProjectedAsDto(),
                MensagemRodapeTicketTroca = saida.MensagemRodapeTicketTroca.ProjectedAsDto(),
                ExibirImagemProduto = saida.ExibirImagemProduto.ProjectedAsDto(),
                DescontarValorIcmsDesonerado = saida.DescontarValorIcmsDesonerado.ProjectedAsDto(),
                AlertarUsuarioTrocoAcimaEstipulado = saida.AlertarUsuarioTrocoAcimaEstipulado.ProjectedAsDto(),
                TrocoEstipuladoAlertar = saida.TrocoEstipuladoAlertar.ProjectedAsDto(),
                UtilizarPainelPedidos = saida.UtilizarPainelPedidos.ProjectedAsDto(),
                MensagemRodapeConferenciaMesaConta = saida.MensagemRodapeConferenciaMesaConta.ProjectedAsDto(),
                AbrirPreVendaAutomaticamenteAoInformarCodigoBarras = saida.AbrirPreVendaAutomaticamenteAoInformarCodigoBarras.ProjectedAsDto(),
                AbrirNotaManualAutomaticamenteAoLancarItem = saida.AbrirNotaManualAutomaticamenteAoLancarItem.ProjectedAsDto(),
                ExigirConferenciaPagamentoNotaManual = saida.ExigirConferenciaPagamentoNotaManual.ProjectedAsDto(),
                NaturezaOperacaoPadraoMobile = saida.NaturezaOperacaoPadraoMobile.ProjectedAsDto(),
                CfopPadraoNfeMobileDentroEstado = saida.CfopPadraoNfeMobileDentroEstado.ProjectedAsDto(),
                CfopPadraoNfeMobileForaEstado = saida.CfopPadraoNfeMobileForaEstado.ProjectedAsDto(),
                MunicipioCarregamentoPadraoMdfe = saida.MunicipioCarregamentoPadraoMdfe.ProjectedAsDto(),
                CalcularPesoPrecoAutomaticoMdfe = saida.CalcularPesoPrecoAutomaticoMdfe.ProjectedAsDto(),
                ValidarEstoqueAoFaturar = saida.ValidarEstoqueAoFaturar.ProjectedAsDto(),
                QuantidadeLinhasAvancarEntreViasDoTef = saida.QuantidadeLinhasAvancarEntreViasDoTef.ProjectedAsDto(),
                TermoAutorizacaoFretamentoPadraoCte = saida.TermoAutorizacaoFretamentoPadraoCte.ProjectedAsDto(),
                NumeroRegistroEstadualPadraoCte = saida.NumeroRegistroEstadualPadraoCte.ProjectedAsDto(),
                SolicitarUtilizarCashbackAcimaValorEstipuladoNfe = saida.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe.ProjectedAsDto(),
                ValorEstipuladoSolicitarCashbackNfe = saida.ValorEstipuladoSolicitarCashbackNfe.ProjectedAsDto(),
                ContaPadraoCte = saida.ContaPadraoConhecimentoTransporte.ProjectedAsDto(),
                EspeciePagamentoPadraoCte = saida.EspeciePagamentoPadraoCte.ProjectedAsDto(),
                ImprimirItensVendidosFechamentoTurno = saida.ImprimirItensVendidosFechamentoTurno.ProjectedAsDto(),
                ImprimirEtiquetaVolumeEmPapelContinuo = saida.ImprimirEtiquetaVolumeEmPapelContinuo.ProjectedAsDto(),
                UsarImpresso40ColunasControleEntrega = saida.UsarImpresso40ColunasControleEntrega.ProjectedAsDto(),
                Ifood = saida.Ifood.ProjectedAsDto(),
                ImprimirViaEstabelecimentoCarneVendaPrazo = saida.ImprimirViaEstabelecimentoCarneVendaPrazo.ProjectedAsDto(),
                ImprimirEtiquetaObjetoEmPapelContinuo = saida.ImprimirEtiquetaObjetoEmPapelContinuo.ProjectedAsDto(),
                CriarAgendamentoParaPrevisaoEntregaDavOs = saida.CriarAgendamentoParaPrevisaoEntregaDavOs.ProjectedAsDto(),
                NumeroViasDelivery = saida.NumeroViasDelivery.ProjectedAsDto(),
                EnviarBoletoNFSeNoMesmoEmail = saida.EnviarBoletoNFSeNoMesmoEmail.ProjectedAsDto(),
                EnviarBoletoNFeNFCeNoMesmoEmail = saida.EnviarBoletoNFeNFCeNoMesmoEmail.ProjectedAsDto(),
                ValidadePadraoOrcamento = saida.ValidadePadraoOrcamento.ProjectedAsDto(),
                DiasPrazoPadraoDavDavOs = saida.DiasPrazoPadraoDavDavOs.ProjectedAsDto(),
                DeveQuebrarLinhaDiscriminacaoServico = saida.DeveQuebrarLinhaDiscriminacaoServico.ProjectedAsDto(),
                PontoDeSangria = saida.PontoDeSangria.ProjectedAsDto(),
                ValorEstipuladoPontoDeSangria = saida.ValorEstipuladoPontoDeSangria.ProjectedAsDto(),
                MensagemRodapePreVenda = saida.MensagemRodapePreVenda.ProjectedAsDto(),
                ImprimirDadosPagamentoNaDiscriminacaoServico = saida.ImprimirDadosPagamentoNaDiscriminacaoServico.ProjectedAsDto(),
                AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar = saida.RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar.ProjectedAsDto(),
                AgruparServicosAoFaturarDavOs = saida.AgruparServicosAoFaturarDavOs.ProjectedAsDto(),
                UtilizarPainelPedidosPontoDeVenda = saida.UtilizarPainelPedidosPontoDeVenda.ProjectedAsDto(),
                UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao = saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.ProjectedAsDto(),
                UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao = saida.UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao.ProjectedAsDto(),
                EmailSngpcAnvisa = saida.EmailSngpcAnvisa.ProjectedAsDto(),
                SenhaSngpcAnvisa = saida.SenhaSngpcAnvisa.ProjectedAsDto(),
                NumeroMinimoSenha = saida.NumeroMinimoSenha.ProjectedAsDto(),
                SequenciaTotemAutoatendimento = saida.SequenciaTotemAutoatendimento.ProjectedAsDto(),
                NumeroViasComprovanteCarteiraDigital = saida.NumeroViasComprovanteCarteiraDigital.ProjectedAsDto(),
                CarregarQuantidadeRegistrosBuscaMovimentacao = saida.CarregarQuantidadeRegistrosBuscaMovimentacao.ProjectedAsDto(),
                QuantidadeRegistrosCarregarBuscaMovimentacoes = saida.QuantidadeRegistrosCarregarBuscaMovimentacoes.ProjectedAsDto(),
                ObjetoPadrao = saida.ObjetoPadrao.ProjectedAsDto(),
                NumeroViasComprovantePbm = saida.NumeroViasComprovantePbm.ProjectedAsDto(),
                ObservacaoContratoLocacaoPadrao = saida.ObservacaoContratoLocacaoPadrao.ProjectedAsDto(),
                MostrarOpcaoImportarTodasPendentes = saida.MostrarOpcaoImportarTodasPendentes.ProjectedAsDto(),
                ImprimirCodigoItemImpressoAmbienteDeProducao = saida.ImprimirCodigoItemImpressoAmbienteDeProducao.ProjectedAsDto(),
                ImprimirDescricaoAmbienteImpressoAmbienteDeProducao = saida.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao.ProjectedAsDto(),
                PermitirPreVendaComClienteConsumidor = saida.PermitirPreVendaComClienteConsumidor.ProjectedAsDto(),
                ImprimirCashbackDisponivelAposVenda = saida.ImprimirCashbackDisponivelAposVenda.ProjectedAsDto(),
                ImprimirSaldoDevedorAposVenda = saida.ImprimirSaldoDevedorAposVenda.ProjectedAsDto(),
                MensagemViaEstabelecimento = saida.MensagemViaEstabelecimento.ProjectedAsDto(),
                ImprimirImagemProdutoOrcamento = saida.ImprimirImagemProdutoOrcamento.ProjectedAsDto(),
                SolicitarImpressaoImagensItensMovimentacao = saida.SolicitarImpressaoImagensItensMovimentacao.ProjectedAsDto(),
                SolicitarImpressaoImagensAnexasDavOs = saida.SolicitarImpressaoImagensAnexasDavOs.ProjectedAsDto(),
                ImprimirDadosDeTributacaoNoItem = saida.ImprimirDadosDeTributacaoNoItem.ProjectedAsDto(),
                SuprimirTotalNotaDanfeSimplificadoEtiqueta = saida.SuprimirTotalNotaDanfeSimplificadoEtiqueta.ProjectedAsDto(),
                SuprimirTotaisReformaTributariaDanfeNfe = saida.SuprimirTotaisReformaTributariaDanfeNfe.ProjectedAsDto(),
                ModeloMensagemNotaFiscalServicoEletronica = saida.ModeloMensagemNotaFiscalServicoEletronica.ProjectedAsDto(),
                ModeloMensagemNotaFiscalServicoEletronicaCancelada = saida.ModeloMensagemNotaFiscalServicoEletronicaCancelada.ProjectedAsDto(),
                ModeloMensagemDavOs = saida.ModeloMensagemDavOs.ProjectedAsDto(),
                ModeloMensagemDav = saida.ModeloMensagemDav.ProjectedAsDto(),
                ModeloMensagemComprovanteEntrega = saida.ModeloMensagemComprovanteEntrega.ProjectedAsDto(),
                ModeloMensagemOrcamento = saida.ModeloMensagemOrcamento.ProjectedAsDto(),
                ModeloMensagemNotaFiscalEletronica = saida.ModeloMensagemNotaFiscalEletronica.ProjectedAsDto(),
                ModeloMensagemCupomFiscalEletronico = saida.ModeloMensagemCupomFiscalEletronico.ProjectedAsDto(),
                ModeloMensagemNotaFiscalEletronicaCancelada = saida.ModeloMensagemNotaFiscalEletronicaCancelada.ProjectedAsDto(),
                ModeloMensagemCupomFiscalEletronicoCancelado = saida.ModeloMensagemCupomFiscalEletronicoCancelado.ProjectedAsDto(),
                ModeloMensagemConhecimentoTransporteEletronico = saida.ModeloMensagemConhecimentoTransporteEletronico.ProjectedAsDto(),
                ModeloMensagemManifestoEletronicoDocumentoFiscal = saida.ModeloMensagemManifestoEletronicoDocumentoFiscal.ProjectedAsDto(),
                LimitarUtilizacaoValorCashback = saida.LimitarUtilizacaoValorCashback.ProjectedAsDto(),
                PercentualLimiteValorUtilizacaoCashBack = saida.PercentualLimiteValorUtilizacaoCashBack.ProjectedAsDto(),
                FormulaDifal = saida.FormulaDifal.ProjectedAsDto(),
                FormulaCreditoPresumido = saida.FormulaCreditoPresumido.ProjectedAsDto(),
                SequenciaPedirMenu = saida.SequenciaPedirMenu.ProjectedAsDto(),
                ListaEspeciePagamentoVisivel = saida.ListaEspeciePagamentoVisivel.ProjectedAsDto(),
                EnviarBoletoCTeNoMesmoEmail = saida.EnviarBoletoCTeNoMesmoEmail.ProjectedAsDto(),
                TiposLimiteValorCashback = saida.TiposLimiteValorCashback.ProjectedAsDto(),
                ListaPessoasAutorizadasAcessarXml = saida.ListaPessoasAutorizadasAcessarXml.ProjectedAsDto(),
                UtilizarPagamentoNaPreVenda = saida.UtilizarPagamentoNaPreVenda.ProjectedAsDto(),
                TipoTomadorPadraoCte = saida.TipoTomadorPadraoCte.ProjectedAsDto(),
                ImprimirCodigoBarrasItemDanfeNfe = saida.ImprimirCodigoBarrasItemDanfeNfe.ProjectedAsDto(),
                ImprimirFcpItemDanfeNfe = saida.ImprimirFcpItemDanfeNfe.ProjectedAsDto(),
                ImprimirStItemDanfeNfe = saida.ImprimirStItemDanfeNfe.ProjectedAsDto(),
                ImprimirUnidadeQuantidadeTributariaItemDanfeNfe = saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.ProjectedAsDto(),
                ImprimirNumeroEItemPedidoCompraItemDanfeNfe = saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.ProjectedAsDto(),
                DescricaoItemAgrupadoAoFaturarDavOs = saida.DescricaoItemAgrupadoAoFaturarDavOs.ProjectedAsDto(),
                ImprimirValoresDescritivoConcatenado = saida.ImprimirValoresDescritivoConcatenado.ProjectedAsDto(),
                QuantidadePaineisSenha = saida.QuantidadePaineisSenha.ProjectedAsDto(),
                RegistrosPorPaginaOrdemServico = saida.RegistrosPorPaginaOrdemServico.ProjectedAsDto(),
                UtilizarValidacaoTicketConsumo = saida.UtilizarValidacaoTicketConsumo.ProjectedAsDto(),
                DiasValidadeTicketConsumo = saida.DiasValidadeTicketConsumo.ProjectedAsDto(),
                HoraFinalValidadeTicketConsumo = saida.HoraFinalValidadeTicketConsumo.ProjectedAsDto(),
                MostrarSomenteLotesValidos = saida.MostrarSomenteLotesValidos.ProjectedAsDto(),
                ModeloMensagemPreVenda = saida.ModeloMensagemPreVenda.ProjectedAsDto(),
                ImprimirLocalizacao = saida.ImprimirLocalizacao.ProjectedAsDto(),
                OrdenarLocalizacao = saida.OrdenarLocalizacao.ProjectedAsDto(),
                ImprimirNcm = saida.ImprimirNcm.ProjectedAsDto(),
                SolicitarEmissaoNfePessoaJuridica = saida.SolicitarEmissaoNfePessoaJuridica.ProjectedAsDto(),
                ProdutoServicoConsumacaoMinima = saida.ProdutoServicoConsumacaoMinima.ProjectedAsDto(),
                DeliveryEntregaGratis = saida.DeliveryEntregaGratis.ProjectedAsDto(),
                ValorMinimoDeliveryEntregaGratis = saida.ValorMinimoDeliveryEntregaGratis.ProjectedAsDto(),
                ImprimirPreVendaEmFolhaA4 = saida.ImprimirPreVendaEmFolhaA4.ProjectedAsDto(),
                OrientacaoDanfeNfePdv = saida.OrientacaoDanfeNfePdv.ProjectedAsDto(),
                CouvertArtistico = saida.CouvertArtistico.ProjectedAsDto(),
                ImprimirParcelamentoDavDavOs = saida.ImprimirParcelamentoDavDavOs.ProjectedAsDto(),
                ImprimirMarca = saida.ImprimirMarca.ProjectedAsDto(),
                ModalidadeFretePadraoMobile = saida.ModalidadeFretePadraoMobile.ProjectedAsDto(),
                TransportadoraPadraoMobile = saida.TransportadoraPadraoMobile.ProjectedAsDto(),
                MostrarSomenteItensComQuantidadeSaldoPositiva = saida.MostrarSomenteItensComQuantidadeSaldoPositiva.ProjectedAsDto(),
                ImprimirPreferencialmenteNomeFantasia = saida.ImprimirPreferencialmenteNomeFantasia.ProjectedAsDto(),
                ModeloEmailNotaFiscalEletronicaTransportadora = saida.ModeloEmailNotaFiscalEletronicaTransportadora.ProjectedAsDto(),
                ExibirTotalBrutoNosImpressos = saida.ExibirTotalBrutoNosImpressos.ProjectedAsDto(),
                SolicitarCompartilhamentoWhatsApp = saida.SolicitarCompartilhamentoWhatsApp.ProjectedAsDto(),
                UtilizarFuncionalidadeSegmentacaoItensOrcamento =
                saida.UtilizarFuncionalidadeSegmentacaoItensOrcamento.ProjectedAsDto()
            };
        }

        /// <summary>
        /// Rebuilds a Saida from its DTO and mirrors ProjectedAsDto, so both methods must change
        /// together when a setting is added or renamed. Several setters are named differently from
        /// the DTO property they take. SequenciaMovimentacaoNFe goes to
        /// SetarSequenciaMovimentacaoNFeSaida, OrientacaoDanfe to SetarOrientacaoDanfeSaida, and
        /// ModalidadeFretePadrao to SetarModalidadeFretePadraoSaida.
        /// AbrirNotaManualAutomaticamenteAoLancarItem goes to
        /// SetarAbrirNotaManualAutomaticamenteAoInformarCodigoBarras,
        /// CalcularPesoPrecoAutomaticoMdfe to SetarCalcularAutomaticamentePesoPrecoMdfe,
        /// NumeroRegistroEstadualPadraoCte to SetarNumeroRegistroEstadual, and Ifood to
        /// SetarConfiguracaoIfood. The two busca-movimentacao settings go to the Paineis setters. A
        /// null saidaDto throws NullReferenceException when the first argument is evaluated.
        /// </summary>
        public static Saida Morfar(this SaidaDto saidaDto)
        {
            // Init() creates the fluent builder. Each Setar call evaluates its DTO property's
            // Morfar() before the call runs, so the conversions happen strictly in chain order,
            // and an exception in one of them stops the chain before Criar. The chain does not
            // follow the property order of the initializer above. For example,
            // ImprimirPedidoNoAmbienteDeProducao is set before SolicitarImpressao here, and
            // ModeloEmailCupomFiscalEletronico comes before ModeloEmailCartaCorrecao. To check
            // that both directions cover the same setting, match by name. Criar<Saida>() ends the
            // chain, and only its result leaves this method.
            return FluentFactory<GrupoConfiguracaoFactory>.Init()
                .SetarSequenciaMovimentacaoDav(saidaDto.SequenciaMovimentacaoDav.Morfar())
                .SetarSequenciaMovimentacaoNotaManual(saidaDto.SequenciaMovimentacaoNotaManual.Morfar())
                .SetarSequenciaMovimentacaoNFeSaida(saidaDto.SequenciaMovimentacaoNFe.Morfar())
                .SetarSequenciaMovimentacaoNFCe(saidaDto.SequenciaMovimentacaoNFCe.Morfar())
                .SetarSequenciaMovimentacaoNFCeContingencia(saidaDto.SequenciaMovimentacaoNFCeContingencia.Morfar())
                .SetarSequenciaMovimentacaoCTe(saidaDto.SequenciaMovimentacaoCTe.Morfar())
                .SetarSequenciaMovimentacaoMDFe(saidaDto.SequenciaMovimentacaoMDFe.Morfar())
                .SetarImprimirDetalheDaVendaNfce(saidaDto.ImprimirDetalheDaVendaNfce.Morfar())
                .SetarImprimirDanfeNfceEmFolhaA4(saidaDto.ImprimirDanfeNfceEmFolhaA4.Morfar())
                .SetarImprimirPedidoNoAmbienteDeProducao(saidaDto.ImprimirPedidoNoAmbienteDeProducao.Morfar())
                .SetarSolicitarImpressao(saidaDto.SolicitarImpressao.Morfar())
                .SetarSolicitarImpressaoTicketTroca(saidaDto.SolicitarImpressaoTicketTroca.Morfar())
                .SetarImprimirValorCreditoTicketTroca(saidaDto.ImprimirValorCreditoTicketTroca.Morfar())
                .SetarImprimirViaUnicaDanfeNfceContingencia(saidaDto.ImprimirViaUnicaDanfeNfceContingencia.Morfar())
                .SetarImprimirDanfeNfceResumido(saidaDto.ImprimirDanfeNfceResumido.Morfar())
                .SetarImprimirItemResumidoDanfeNfce(saidaDto.ImprimirItemResumidoDanfeNfce.Morfar())
                .SetarExibirAssinaturaDataRecebimentoTodasPaginas(saidaDto.ExibirAssinaturaDataRecebimentoTodasPaginas.Morfar())
                .SetarImprimirItemResumidoDanfeNfe(saidaDto.ImprimirItemResumidoDanfeNfe.Morfar())
                .SetarImprimirDadosDoEncerranteItemDanfeNfce(saidaDto.ImprimirDadosDoEncerranteItemDanfeNfce.Morfar())
                .SetarUsarImpresso40ColunasDelivery(saidaDto.UsarImpresso40ColunasDelivery.Morfar())
                .SetarSolicitarReplicacaoUltimoDelivey(saidaDto.SolicitarReplicacaoUltimoDelivey.Morfar())
                .SetarUsarImpresso40ColunasComprovanteEntrega(saidaDto.UsarImpresso40ColunasComprovanteEntrega.Morfar())
                .SetarModeloEmailDav(saidaDto.ModeloEmailDav.Morfar())
                .SetarModeloEmailDavOs(saidaDto.ModeloEmailDavOs.Morfar())
                .SetarModeloEmailComprovanteEntrega(saidaDto.ModeloEmailComprovanteEntrega.Morfar())
                .SetarModeloEmailOrcamento(saidaDto.ModeloEmailOrcamento.Morfar())
                .SetarModeloEmailNotaFiscalEletronica(saidaDto.ModeloEmailNotaFiscalEletronica.Morfar())
                .SetarModeloEmailCupomFiscalEletronico(saidaDto.ModeloEmailCupomFiscalEletronico.Morfar())
                .SetarModeloEmailCartaCorrecao(saidaDto.ModeloEmailCartaCorrecao.Morfar())
                .SetarModeloEmailNotaFiscalEletronicaCancelada(saidaDto.ModeloEmailNotaFiscalEletronicaCancelada.Morfar())
                .SetarModeloEmailCupomFiscalEletronicoCancelado(saidaDto.ModeloEmailCupomFiscalEletronicoCancelado.Morfar())
                .SetarModeloEmailConhecimentoTransporteEletronico(saidaDto.ModeloEmailConhecimentoTransporteEletronico.Morfar())
                .SetarModeloEmailConhecimentoTransporteEletronicoCancelado(saidaDto.ModeloEmailConhecimentoTransporteEletronicoCancelado.Morfar())
                .SetarModeloEmailManifestoEletronicoDocumentoFiscal(saidaDto.ModeloEmailManifestoEletronicoDocumentoFiscal.Morfar())
                .SetarPermitirEstoqueNegativo(saidaDto.PermitirEstoqueNegativo.Morfar())
                .SetarPermitirEstoqueNegativoDocumentoAuxiliarVenda(saidaDto.PermitirEstoqueNegativoDocumentoAuxiliarVenda.Morfar())
                .SetarAlertarQuantidadeMinimaMaximaAtingida(saidaDto.AlertarQuantidadeMinimaMaximaAtingida.Morfar())
                .SetarAlertarClienteInadimplente(saidaDto.AlertarClienteInadimplente.Morfar())
                .SetarAlertarItemDuplicado(saidaDto.AlertarItemDuplicado.Morfar())
                .SetarEmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco(saidaDto.EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco.Morfar())
                .SetarTempoCancelamentoReserva(saidaDto.TempoCancelamentoReserva.Morfar())
                .SetarTempoIntervaloReserva(saidaDto.TempoIntervaloReserva.Morfar())
                .SetarTempoNaoConsumo(saidaDto.TempoNaoConsumo.Morfar())
                .SetarOrientacaoDanfeSaida(saidaDto.OrientacaoDanfe.Morfar())
                .SetarSolicitarVendedorAoLancarMovimentacaoSaida(saidaDto.SolicitarVendedorAoLancarMovimentacaoSaida.Morfar())
                .SetarSolicitarClienteAcimaValorEstipuladoDocumentoFiscal(saidaDto.SolicitarClienteAcimaValorEstipuladoDocumentoFiscal.Morfar())
                .SetarValorEstipuladoSolicitarClienteDocumentoFiscal(saidaDto.ValorEstipuladoSolicitarClienteDocumentoFiscal.Morfar())
                .SetarSolicitarUtilizarCashbackValorEstipuladoDocumentoFiscal(saidaDto.SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal.Morfar())
                .SetarValorEstipuladoSolicitarCashbackDocumentoFiscal(saidaDto
                    .ValorEstipuladoSolicitarCashbackDocumentoFiscal.Morfar())
                .SetarAlertarUsuarioAcimaQuantidadeEstipulada(saidaDto.AlertarUsuarioAcimaQuantidadeEstipulada.Morfar())
                .SetarQuantidadeEstipuladaAlertar(saidaDto.QuantidadeEstipuladaAlertar.Morfar())
                .SetarInformacaoCodigoBarras(saidaDto.InformacaoCodigoBarras.Morfar())
                .SetarDigitosCodigoInformacaoCodigoBarras(saidaDto.DigitosCodigoInformacaoCodigoBarras.Morfar())
                .SetarSolicitarClienteAberturaDocumentoFiscal(saidaDto.SolicitarClienteAberturaDocumentoFiscal.Morfar())
                .SetarSolicitarVendedorAberturaDocumentoFiscal(saidaDto.SolicitarVendedorAberturaDocumentoFiscal.Morfar())
                .SetarImagemPontoDeVenda(saidaDto.ImagemPontoDeVenda.Morfar())
                .SetarImprimirDuplicataUnica(saidaDto.ImprimirDuplicataUnica.Morfar())
                .SetarImprimirDadosFatorConversaoSaida(saidaDto.ImprimirDadosFatorConversaoSaida.Morfar())
                .SetarImprimirCanhotoDestacavelDav(saidaDto.ImprimirCanhotoDestacavelDav.Morfar())
                .SetarImprimirCanhotoDestacavelDavOs(saidaDto.ImprimirCanhotoDestacavelDavOs.Morfar())
                .SetarSequenciaControleEntrega(saidaDto.SequenciaControleEntrega.Morfar())
                .SetarTabelaPrecoPadrao(saidaDto.TabelaPrecoPadrao.Morfar())
                .SetarMensagemPromocionalTextoLivreLinha1(saidaDto.MensagemPromocionalTextoLivreLinha1.Morfar())
                .SetarMensagemPromocionalTextoLivreLinha2(saidaDto.MensagemPromocionalTextoLivreLinha2.Morfar())
                .SetarObservacaoPadrao(saidaDto.ObservacaoPadrao.Morfar())
                .SetarObservacaoPadraoNFSe(saidaDto.ObservacaoPadraoNFSe.Morfar())
                .SetarAgruparItensConferenciaMesaContaCliente(saidaDto.AgruparItensConferenciaMesaContaCliente.Morfar())
                .SetarAgruparItensImportacaoPontoDeVendas(saidaDto.AgruparItensImportacaoPontoDeVendas.Morfar())
                .SetarSolicitarGarcomAoAbrirMesaConta(saidaDto.SolicitarGarcomAoAbrirMesaConta.Morfar())
                .SetarSolicitarNumeroMesaAoAbrirConta(saidaDto.SolicitarNumeroMesaAoAbrirConta.Morfar())
                .SetarSolicitarPessoaAoAbrirMesaConta(saidaDto.SolicitarPessoaAoAbrirMesaConta.Morfar())
                .SetarNumeroMaximoSenha(saidaDto.NumeroMaximoSenha.Morfar())
                .SetarNumeroMesas(saidaDto.NumeroMesas.Morfar())
                .SetarNumeroMaximoMesasContasCliente(saidaDto.NumeroMaximoMesasContasCliente.Morfar())
                .SetarEnviarEmailPdv(saidaDto.EnviarEmailPdv.Morfar())
                .SetarVerificarInternetNFCe(saidaDto.VerificarInternetNFCe.Morfar())
                .SetarNumeroViasSuprimentoSangria(saidaDto.NumeroViasSuprimentoSangria.Morfar())
                .SetarNumeroViasRecibo(saidaDto.NumeroViasRecibo.Morfar())
                .SetarImprimirCarneVendaPrazo(saidaDto.ImprimirCarneVendaPrazo.Morfar())
                .SetarCfopPadraoSaidaAjusteMercadoria(saidaDto.CfopPadraoSaidaAjusteMercadoria.Morfar())
                .SetarOrdemServicoCampoDestaque(saidaDto.OrdemServicoCampoDestaque.Morfar())
                .SetarEmiteDocumentoFiscalConjugado(saidaDto.EmiteDocumentoFiscalConjugado.Morfar())
                .SetarTransmitirNotaFiscalServico(saidaDto.TransmitirNotaFiscalServico.Morfar())
                .SetarSequenciaMovimentacaoLoteNFSe(saidaDto.SequenciaMovimentacaoLoteNFSe.Morfar())
                .SetarSequenciaRpsNFSe(saidaDto.SequenciaRpsNFSe.Morfar())
                .SetarAdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida(saidaDto
                    .AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida.Morfar())
                .SetarSolicitarVendedorOuTecnicoAoLancarItem(saidaDto.SolicitarVendedorOuTecnicoAoLancarItem.Morfar())
                .SetarSolicitarOndeFaturarServicosDavOs(saidaDto.SolicitarOndeFaturarServicosDavOs.Morfar())
                .SetarManterItemRemovidoDav(saidaDto.ManterItemRemovidoDav.Morfar())
                .SetarSequenciaMovimentacaoNFSe(saidaDto.SequenciaMovimentacaoNFSe.Morfar())
                .SetarModeloEmailNotaFiscalServicoEletronica(saidaDto.ModeloEmailNotaFiscalServicoEletronica.Morfar())
                .SetarModeloEmailNotaFiscalServicoEletronicaCancelada(saidaDto.ModeloEmailNotaFiscalServicoEletronicaCancelada.Morfar())
                .SetarEnviarBoletoNFeNFCe(saidaDto.EnviarBoletoNFeNFCe.Morfar())
                .SetarEnviarBoletoNFSe(saidaDto.EnviarBoletoNFSe.Morfar())
                .SetarMensagemRodapeDav(saidaDto.MensagemRodapeDav.Morfar())
                .SetarMensagemRodapeDavOs(saidaDto.MensagemRodapeDavOs.Morfar())
                .SetarMensagemCanhotoDavOs(saidaDto.MensagemCanhotoDavOs.Morfar())
                .SetarMensagemCanhotoDav(saidaDto.MensagemCanhotoDav.Morfar())
                .SetarMensagemRodapeOrcamento(saidaDto.MensagemRodapeOrcamento.Morfar())
                .SetarMontarComposicaoAutomaticamente(saidaDto.MontarComposicaoAutomaticamente.Morfar())
                .SetarCfopPadraoCteOperacaoInterna(saidaDto.CfopPadraoCteOperacaoInterna.Morfar())
                .SetarNaturezaOperacaoPadraoCteOperacaoInterna(saidaDto.NaturezaOperacaoPadraoCteOperacaoInterna.Morfar())
                .SetarCfopPadraoCteOperacaoInterestadual(saidaDto.CfopPadraoCteOperacaoInterestadual.Morfar())
                .SetarNaturezaOperacaoPadraoCteOperacaoInterestadual(saidaDto.NaturezaOperacaoPadraoCteOperacaoInterestadual.Morfar())
                .SetarNaturezaOperacaoPadrao(saidaDto.NaturezaOperacaoPadrao.Morfar())
                .SetarContaPadrao(saidaDto.ContaPadrao.Morfar())
                .SetarEspeciePagamentoPadrao(saidaDto.EspeciePagamentoPadrao.Morfar())
                .SetarModalidadeFretePadraoSaida(saidaDto.ModalidadeFretePadrao.Morfar())
                .SetarTransportadoraPadrao(saidaDto.TransportadoraPadrao.Morfar())
                .SetarNumeroViasPreVenda(saidaDto.NumeroViasPreVenda.Morfar())
                .SetarNumeroViasRegistroVenda(saidaDto.NumeroViasRegistroVenda.Morfar())
                .SetarAdicionarTotaisPisCofinsObservacaoNFe(saidaDto.AdicionarTotaisPisCofinsObservacaoNFe.Morfar())
                .SetarIniciarDavComClienteConsumidor(saidaDto.IniciarDavComClienteConsumidor.Morfar())
                .SetarIniciarDavOsComClienteConsumidor(saidaDto.IniciarDavOsComClienteConsumidor.Morfar())
                .SetarIniciarOrcamentoComClienteConsumidor(saidaDto.IniciarOrcamentoComClienteConsumidor.Morfar())
                .SetarUtilizarPainelMenuRapidoComoPadrao(saidaDto.UtilizarPainelMenuRapidoComoPadrao.Morfar())
                .SetarImprimirNotaPromissoria40Colunas(saidaDto.ImprimirNotaPromissoria40Colunas.Morfar())
                .SetarImprimirItemResumidoEm40Colunas(saidaDto.ImprimirItemResumidoEm40Colunas.Morfar())
                .SetarSequenciaDeliveryRestaurante(saidaDto.SequenciaDeliveryRestaurante.Morfar())
                .SetarMensagemRodapeTicketTroca(saidaDto.MensagemRodapeTicketTroca.Morfar())
                .SetarExibirImagemProduto(saidaDto.ExibirImagemProduto.Morfar())
                .SetarDescontarValorIcmsDesonerado(saidaDto.DescontarValorIcmsDesonerado.Morfar())
                .SetarAlertarUsuarioTrocoAcimaEstipulado(saidaDto.AlertarUsuarioTrocoAcimaEstipulado.Morfar())
                .SetarTrocoEstipuladoAlertar(saidaDto.TrocoEstipuladoAlertar.Morfar())
                .SetarUtilizarPainelPedidos(saidaDto.UtilizarPainelPedidos.Morfar())
                .SetarMensagemRodapeConferenciaMesaConta(saidaDto.MensagemRodapeConferenciaMesaConta.Morfar())
                .SetarAbrirPreVendaAutomaticamenteAoInformarCodigoBarras(saidaDto.AbrirPreVendaAutomaticamenteAoInformarCodigoBarras.Morfar())
                .SetarAbrirNotaManualAutomaticamenteAoInformarCodigoBarras(saidaDto.AbrirNotaManualAutomaticamenteAoLancarItem.Morfar())
                .SetarExigirConferenciaPagamentoNotaManual(saidaDto.ExigirConferenciaPagamentoNotaManual.Morfar())
                .SetarNaturezaOperacaoPadraoMobile(saidaDto.NaturezaOperacaoPadraoMobile.Morfar())
                .SetarCfopPadraoNfeMobileDentroEstado(saidaDto.CfopPadraoNfeMobileDentroEstado.Morfar())
                .SetarCfopPadraoNfeMobileForaEstado(saidaDto.CfopPadraoNfeMobileForaEstado.Morfar())
                .SetarMunicipioCarregamentoPadraomdfe(saidaDto.MunicipioCarregamentoPadraoMdfe.Morfar())
                .SetarCalcularAutomaticamentePesoPrecoMdfe(saidaDto.CalcularPesoPrecoAutomaticoMdfe.Morfar())
                .SetarValidarEstoqueAoFaturar(saidaDto.ValidarEstoqueAoFaturar.Morfar())
                .SetarQuantidadeLinhasAvancarEntreViasDoTef(saidaDto.QuantidadeLinhasAvancarEntreViasDoTef.Morfar())
                .SetarTermoAutorizacaoFretamentoPadraoCte(saidaDto.TermoAutorizacaoFretamentoPadraoCte.Morfar())
                .SetarNumeroRegistroEstadual(saidaDto.NumeroRegistroEstadualPadraoCte.Morfar())
                .SetarSolicitarUtilizarCashbackValorEstipuladoNfe(saidaDto.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe.Morfar())
                .SetarValorEstipuladoSolicitarCashbackNfe(saidaDto.ValorEstipuladoSolicitarCashbackNfe.Morfar())
                .SetarContaPadraoCte(saidaDto.ContaPadraoCte.Morfar())
                .SetarEspeciePagamentoPadraoCte(saidaDto.EspeciePagamentoPadraoCte.Morfar())
                .SetarImprimirItensVendidosFechamentoTurno(saidaDto.ImprimirItensVendidosFechamentoTurno.Morfar())
                .SetarImprimirEtiquetaVolumeEmPapelContinuo(saidaDto.ImprimirEtiquetaVolumeEmPapelContinuo.Morfar())
                .SetarUsarImpresso40ColunasControleEntrega(saidaDto.UsarImpresso40ColunasControleEntrega.Morfar())
                .SetarConfiguracaoIfood(saidaDto.Ifood.Morfar())
                .SetarImprimirViaEstabelecimentoCarneVendaPrazo(saidaDto.ImprimirViaEstabelecimentoCarneVendaPrazo.Morfar())
                .SetarImprimirEtiquetaObjetoEmPapelContinuo(saidaDto.ImprimirEtiquetaObjetoEmPapelContinuo.Morfar())
                .SetarCriarAgendamentoParaPrevisaoEntregaDavOs(saidaDto.CriarAgendamentoParaPrevisaoEntregaDavOs.Morfar())
                .SetarNumeroViasDelivery(saidaDto.NumeroViasDelivery.Morfar())
                .SetarEnviarBoletoNFSeNoMesmoEmail(saidaDto.EnviarBoletoNFSeNoMesmoEmail.Morfar())
                .SetarEnviarBoletoNFeNFCeNoMesmoEmail(saidaDto.EnviarBoletoNFeNFCeNoMesmoEmail.Morfar())
                .SetarValidadePadraoOrcamento(saidaDto.ValidadePadraoOrcamento.Morfar())
                .SetarDiasPrazoPadraoDavDavOs(saidaDto.DiasPrazoPadraoDavDavOs.Morfar())
                .SetarDeveQuebrarLinhaDiscriminacaoServico(saidaDto.DeveQuebrarLinhaDiscriminacaoServico.Morfar())
                .SetarPontoDeSangria(saidaDto.PontoDeSangria.Morfar())
                .SetarValorEstipuladoPontoDeSangria(saidaDto.ValorEstipuladoPontoDeSangria.Morfar())
                .SetarMensagemRodapePreVenda(saidaDto.MensagemRodapePreVenda.Morfar())
                .SetarImprimirDadosPagamentoNaDiscriminacaoServico(saidaDto.ImprimirDadosPagamentoNaDiscriminacaoServico.Morfar())
                .SetarAdicionarDadosObjetoNaObservacaoDoServicoAoFaturar(saidaDto.AdicionarDadosObjetoNaObservacaoDoServicoAoFaturar.Morfar())
                .SetarAgruparServicosAoFaturarDavOs(saidaDto.AgruparServicosAoFaturarDavOs.Morfar())
                .SetarUtilizarPainelPedidosPontoDeVenda(saidaDto.UtilizarPainelPedidosPontoDeVenda.Morfar())
                .SetarUtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao(saidaDto.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Morfar())
                .SetarUtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao(saidaDto.UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao.Morfar())
                .SetarEmailSngpcAnvisa(saidaDto.EmailSngpcAnvisa.Morfar())
                .SetarSenhaSngpcAnvisa(saidaDto.SenhaSngpcAnvisa.Morfar())
                .SetarNumeroMinimoSenha(saidaDto.NumeroMinimoSenha.Morfar())
                .SetarSequenciaTotemAutoatendimento(saidaDto.SequenciaTotemAutoatendimento.Morfar())
                .SetarNumeroViasComprovanteCarteiraDigital(saidaDto.NumeroViasComprovanteCarteiraDigital.Morfar())
                .SetarCarregarQuantidadeRegistrosPaineisBuscaMovimentacao(saidaDto.CarregarQuantidadeRegistrosBuscaMovimentacao.Morfar())
                .SetarQuantidadeRegistrosPaineisBuscaMovimentacao(saidaDto.QuantidadeRegistrosCarregarBuscaMovimentacoes.Morfar())
                .SetarObjetoPadrao(saidaDto.ObjetoPadrao.Morfar())
                .SetarNumeroViasComprovantePbm(saidaDto.NumeroViasComprovantePbm.Morfar())
                .SetarObservacaoContratoLocacaoPadrao(saidaDto.ObservacaoContratoLocacaoPadrao.Morfar())
                .SetarMostrarOpcaoImportarTodasPendentes(saidaDto.MostrarOpcaoImportarTodasPendentes.Morfar())
                .SetarImprimirCodigoItemImpressoAmbienteDeProducao(saidaDto.ImprimirCodigoItemImpressoAmbienteDeProducao.Morfar())
                .SetarImprimirDescricaoAmbienteImpressoAmbienteDeProducao(saidaDto.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao.Morfar())
                .SetarPermitirPreVendaComClienteConsumidor(saidaDto.PermitirPreVendaComClienteConsumidor.Morfar())
                .SetarImprimirSaldoDevedorAposVenda(saidaDto.ImprimirSaldoDevedorAposVenda.Morfar())
                .SetarImprimirCashbackDisponivelAposVenda(saidaDto.ImprimirCashbackDisponivelAposVenda.Morfar())
                .SetarMensagemViaEstabelecimento(saidaDto.MensagemViaEstabelecimento.Morfar())
                .SetarLimitarUtilizacaoValorCashback(saidaDto.LimitarUtilizacaoValorCashback.Morfar())
                .SetarPercentualLimiteValorUtilizacaoCashBack(saidaDto.PercentualLimiteValorUtilizacaoCashBack.Morfar())
                .SetarImprimirImagemProdutoOrcamento(saidaDto.ImprimirImagemProdutoOrcamento.Morfar())
                .SetarSolicitarImpressaoImagensItensMovimentacao(saidaDto.SolicitarImpressaoImagensItensMovimentacao.Morfar())
                .SetarSolicitarImpressaoImagensAnexasDavOs(saidaDto.SolicitarImpressaoImagensAnexasDavOs.Morfar())
                .SetarImprimirDadosDeTributacaoNoItem(saidaDto.ImprimirDadosDeTributacaoNoItem.Morfar())
                .SetarSuprimirTotalNotaDanfeSimplificadoEtiqueta(saidaDto.SuprimirTotalNotaDanfeSimplificadoEtiqueta.Morfar())
                .SetarSuprimirTotaisReformaTributariaDanfeNfe(saidaDto.SuprimirTotaisReformaTributariaDanfeNfe.Morfar())
                .SetarModeloMensagemDav(saidaDto.ModeloMensagemDav.Morfar())
                .SetarModeloMensagemDavOs(saidaDto.ModeloMensagemDavOs.Morfar())
                .SetarModeloMensagemOrcamento(saidaDto.ModeloMensagemOrcamento.Morfar())
                .SetarModeloMensagemNotaFiscalEletronica(saidaDto.ModeloMensagemNotaFiscalEletronica.Morfar())
                .SetarModeloMensagemCupomFiscalEletronico(saidaDto.ModeloMensagemCupomFiscalEletronico.Morfar())
                .SetarModeloMensagemNotaFiscalEletronicaCancelada(saidaDto.ModeloMensagemNotaFiscalEletronicaCancelada.Morfar())
                .SetarModeloMensagemCupomFiscalEletronicoCancelado(saidaDto.ModeloMensagemCupomFiscalEletronicoCancelado.Morfar())
                .SetarModeloMensagemConhecimentoTransporteEletronico(saidaDto.ModeloMensagemConhecimentoTransporteEletronico.Morfar())
                .SetarModeloMensagemManifestoEletronicoDocumentoFiscal(saidaDto.ModeloMensagemManifestoEletronicoDocumentoFiscal.Morfar())
                .SetarModeloMensagemNotaFiscalServicoEletronica(saidaDto.ModeloMensagemNotaFiscalServicoEletronica.Morfar())
                .SetarModeloMensagemNotaFiscalServicoEletronicaCancelada(saidaDto.ModeloMensagemNotaFiscalServicoEletronicaCancelada.Morfar())
                .SetarModeloMensagemComprovanteEntrega(saidaDto.ModeloMensagemComprovanteEntrega.Morfar())
                .SetarFormulaDifal(saidaDto.FormulaDifal.Morfar())
                .SetarFormulaCreditoPresumido(saidaDto.FormulaCreditoPresumido.Morfar())
                .SetarSequenciaPedirMenu(saidaDto.SequenciaPedirMenu.Morfar())
                .SetarListaEspeciePagamentoVisivel(saidaDto.ListaEspeciePagamentoVisivel.Morfar())
                .SetarEnviarBoletoCTeNoMesmoEmail(saidaDto.EnviarBoletoCTeNoMesmoEmail.Morfar())
                .SetarTiposLimiteValorCashback(saidaDto.TiposLimiteValorCashback.Morfar())
                .SetarListaPessoasAutorizadasAcessarXml(saidaDto.ListaPessoasAutorizadasAcessarXml.Morfar())
                .SetarUtilizarPagamentoNaPreVenda(saidaDto.UtilizarPagamentoNaPreVenda.Morfar())
                .SetarTipoTomadorPadraoCte(saidaDto.TipoTomadorPadraoCte.Morfar())
                .SetarImprimirCodigoBarrasItemDanfeNfe(saidaDto.ImprimirCodigoBarrasItemDanfeNfe.Morfar())
                .SetarImprimirFcpItemDanfeNfe(saidaDto.ImprimirFcpItemDanfeNfe.Morfar())
                .SetarImprimirStItemDanfeNfe(saidaDto.ImprimirStItemDanfeNfe.Morfar())
                .SetarImprimirUnidadeQuantidadeTributariaItemDanfeNfe(saidaDto.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Morfar())
                .SetarImprimirNumeroEItemPedidoCompraItemDanfeNfe(saidaDto.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Morfar())
                .SetarDescricaoItemAgrupadoAoFaturarDavOs(saidaDto.DescricaoItemAgrupadoAoFaturarDavOs.Morfar())
                .SetarImprimirValoresDescritivoConcatenado(saidaDto.ImprimirValoresDescritivoConcatenado.Morfar())
                .SetarQuantidadePaineisSenha(saidaDto.QuantidadePaineisSenha.Morfar())
                .SetarRegistrosPorPaginaOrdemServico(saidaDto.RegistrosPorPaginaOrdemServico.Morfar())
                .SetarUtilizarValidacaoTicketConsumo(saidaDto.UtilizarValidacaoTicketConsumo.Morfar())
                .SetarDiasValidadeTicketConsumo(saidaDto.DiasValidadeTicketConsumo.Morfar())
                .SetarHoraFinalValidadeTicketConsumo(saidaDto.HoraFinalValidadeTicketConsumo.Morfar())
                .SetarMostrarSomenteLotesValidos(saidaDto.MostrarSomenteLotesValidos.Morfar())
                .SetarModeloMensagemPreVenda(saidaDto.ModeloMensagemPreVenda.Morfar())
                .SetarImprimirLocalizacao(saidaDto.ImprimirLocalizacao.Morfar())
                .SetarOrdenarLocalizacao(saidaDto.OrdenarLocalizacao.Morfar())
                .SetarImprimirNcm(saidaDto.ImprimirNcm.Morfar())
                .SetarSolicitarEmissaoNfePessoaJuridica(saidaDto.SolicitarEmissaoNfePessoaJuridica.Morfar())
                .SetarProdutoServicoConsumacaoMinima(saidaDto.ProdutoServicoConsumacaoMinima.Morfar())
                .SetarDeliveryEntregaGratis(saidaDto.DeliveryEntregaGratis.Morfar())
                .SetarValorMinimoDeliveryEntregaGratis(saidaDto.ValorMinimoDeliveryEntregaGratis.Morfar())
                .SetarImprimirPreVendaEmFolhaA4(saidaDto.ImprimirPreVendaEmFolhaA4.Morfar())
                .SetarOrientacaoDanfeNfePdv(saidaDto.OrientacaoDanfeNfePdv.Morfar())
                .SetarCouvertArtistico(saidaDto.CouvertArtistico.Morfar())
                .SetarImprimirParcelamentoDavDavOs(saidaDto.ImprimirParcelamentoDavDavOs.Morfar())
                .SetarImprimirMarca(saidaDto.ImprimirMarca.Morfar())
                .SetarModalidadeFretePadraoMobile(saidaDto.ModalidadeFretePadraoMobile.Morfar())
                .SetarTransportadoraPadraoMobile(saidaDto.TransportadoraPadraoMobile.Morfar())
                .SetarMostrarSomenteItensComQuantidadeSaldoPositiva(saidaDto.MostrarSomenteItensComQuantidadeSaldoPositiva.Morfar())
                .SetarImprimirPreferencialmenteNomeFantasia(saidaDto.ImprimirPreferencialmenteNomeFantasia.Morfar())
                .SetarModeloEmailNotaFiscalEletronicaTransportadora(saidaDto.ModeloEmailNotaFiscalEletronicaTransportadora.Morfar())
                .SetarExibirTotalBrutoNosImpressos(saidaDto.ExibirTotalBrutoNosImpressos.Morfar())
                .SetarSolicitarCompartilhamentoWhatsApp(saidaDto.SolicitarCompartilhamentoWhatsApp.Morfar())
                .SetarUtilizarFuncionalidadeSegmentacaoItensOrcamento(saidaDto.UtilizarFuncionalidadeSegmentacaoItensOrcamento.Morfar())
                .Criar<Saida>();
        }
    }
}
