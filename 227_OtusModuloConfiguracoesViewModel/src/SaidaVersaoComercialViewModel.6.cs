/*
 * Handles the save side of the sales-output settings view model and keeps two stock flags
 * consistent when negative stock is turned on. AtualizarDto first lets the TEF, receipt-width and
 * PAF child view models write their own parts, then sets client-level options. It then assigns
 * each Saida field from its view model's Dto. Optional fields fall back either to the value
 * already held in this view model's Dto or to a typed Null placeholder. Several groups are written
 * only when the user's role or an add-on module allows them. Dispose removes the PropertyChanged
 * subscription made on PermitirEstoqueNegativo.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Impostos;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public partial class SaidaVersaoComercialViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        /// <summary>
        /// Runs on every property change of PermitirEstoqueNegativo. When it becomes true, stock
        /// validation at invoicing is turned off and negative stock on the auxiliary sales document
        /// is forced on. When it becomes false, both flags are left as they are.
        /// </summary>
        private void PermitirEstoqueNegativoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any property change re-runs this check, so while the flag stays true the two
            // dependent flags are forced again each time.
            if (PermitirEstoqueNegativo.Valor)
            {
                ValidarEstoqueAoFaturar.Valor = false;
                PermitirEstoqueNegativoDocumentoAuxiliarVenda.Valor = true;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Returns silently when dto is not a ConfiguracaoDto. The typed local is what every
            // child view model and the base call below receive by ref.
            var configuracaoDto = dto as ConfiguracaoDto;
            if (configuracaoDto.IsNull())
            {
                return;
            }

            // Child view models write into configuracaoDto first; the null-conditional skips any
            // child that was not created.
            Tef?.AtualizarDto(ref configuracaoDto);
            TamanhoBobina?.AtualizarDto(ref configuracaoDto);

            PafModoFuncionamento?.AtualizarDto(ref configuracaoDto);

            configuracaoDto.ConfiguracaoClient.SetarAbrirPontoDeVendaAoLogar(AbrirPontoDeVendaAoLogar.Valor);
            configuracaoDto.ConfiguracaoClient.SetarEsconderTecladoTouchScreen(EsconderTecladoTouchScreen.Valor);
            // A null or empty backup directory is replaced by a Backup folder under the
            // application base directory. For example, a base of C:\App\ gives C:\App\Backup, so
            // the stored value is never blank.
            configuracaoDto.ConfiguracaoClient.SetarDiretorioBackup(string.IsNullOrEmpty(DiretorioBackup.Valor) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backup") : DiretorioBackup.Valor);
            // For these four fields, a missing view model keeps the value this view model's Dto
            // was loaded with, so an absent field does not erase saved data.
            configuracaoDto.Saida.SequenciaMovimentacaoDav = SequenciaMovimentacaoDav?.Dto ?? Dto.Saida.SequenciaMovimentacaoDav;
            configuracaoDto.Saida.SequenciaMovimentacaoNotaManual = SequenciaMovimentacaoNotaManual?.Dto ?? Dto.Saida.SequenciaMovimentacaoNotaManual;
            configuracaoDto.Saida.ModeloEmailDav = ModeloEmailDav?.Dto ?? Dto.Saida.ModeloEmailDav;
            configuracaoDto.Saida.ModeloMensagemDav = ModeloMensagemDav?.Dto ?? Dto.Saida.ModeloMensagemDav;
            // Unlike the lines above, a missing view model here writes an empty BoleanoDtoNull or
            // TextoDtoNull placeholder instead of preserving the loaded value.
            configuracaoDto.Saida.ImprimirCanhotoDestacavelDav = ImprimirCanhotoDestacavelDav?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.MensagemRodapeDav = MensagemRodapeDav?.Dto ?? new TextoDtoNull();
            configuracaoDto.Saida.MensagemCanhotoDav = MensagemCanhotoDav?.Dto ?? new TextoDtoNull();
            configuracaoDto.Saida.IniciarDavComClienteConsumidor = IniciarDavComClienteConsumidor?.Dto ?? new BoleanoDtoNull();
            // Fields written without ?. are dereferenced directly. Their view models must exist,
            // or saving throws a NullReferenceException.
            configuracaoDto.Saida.ExibirImagemProduto = ExibirImagemProduto.Dto;
            configuracaoDto.Saida.SequenciaMovimentacaoNFe = SequenciaMovimentacaoNFe.Dto;
            configuracaoDto.Saida.SequenciaMovimentacaoNFCe = SequenciaMovimentacaoNFCe.Dto;
            configuracaoDto.Saida.SequenciaMovimentacaoNFCeContingencia = SequenciaMovimentacaoNFCeContingencia.Dto;
            configuracaoDto.Saida.ImprimirDetalheDaVendaNfce = ImprimirDetalheDaVendaNfce.Dto;
            configuracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4 = ImprimirDanfeNfceEmFolhaA4.Dto;
            configuracaoDto.Saida.ImprimirDanfeNfceResumido = ImprimirDanfeNfceResumido.Dto;
            configuracaoDto.Saida.ImprimirItemResumidoDanfeNfce = ImprimirItemResumidoDanfeNfce.Dto;
            configuracaoDto.Saida.ImprimirItemResumidoDanfeNfe = ImprimirItemResumidoDanfeNfe.Dto;
            configuracaoDto.Saida.ExibirAssinaturaDataRecebimentoTodasPaginas = ExibirAssinaturaDataRecebimentoTodasPaginas.Dto;
            configuracaoDto.Saida.ModeloEmailNotaFiscalEletronica = ModeloEmailNotaFiscalEletronica.Dto;
            configuracaoDto.Saida.ModeloEmailCupomFiscalEletronico = ModeloEmailCupomFiscalEletronico.Dto;
            configuracaoDto.Saida.ModeloEmailCartaCorrecao = ModeloEmailCartaCorrecao.Dto;
            configuracaoDto.Saida.ModeloEmailNotaFiscalEletronicaCancelada = ModeloEmailNotaFiscalEletronicaCancelada.Dto;
            configuracaoDto.Saida.ModeloEmailCupomFiscalEletronicoCancelado = ModeloEmailCupomFiscalEletronicoCancelado.Dto;
            configuracaoDto.Saida.PermitirEstoqueNegativo = PermitirEstoqueNegativo.Dto;
            configuracaoDto.Saida.PermitirEstoqueNegativoDocumentoAuxiliarVenda = PermitirEstoqueNegativoDocumentoAuxiliarVenda.Dto;
            configuracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida = AlertarQuantidadeMinimaMaximaAtingida.Dto;
            configuracaoDto.Saida.AlertarClienteInadimplente = AlertarClienteInadimplente.Dto;
            configuracaoDto.Saida.AlertarItemDuplicado = AlertarItemDuplicado.Dto;
            configuracaoDto.Saida.EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco = EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco.Dto;
            configuracaoDto.Saida.OrientacaoDanfe = OrientacaoDanfe.Dto;
            configuracaoDto.Saida.OrientacaoDanfeNfePdv = OrientacaoDanfeNfePdv.Dto;
            configuracaoDto.Saida.InformacaoCodigoBarras = InformacaoCodigoBarras.Dto;
            configuracaoDto.Saida.DigitosCodigoInformacaoCodigoBarras = DigitosCodigoInformacaoCodigoBarras.Dto;
            configuracaoDto.Saida.SolicitarClienteAberturaDocumentoFiscal = SolicitarClienteAberturaDocumentoFiscal.Dto;
            configuracaoDto.Saida.SolicitarVendedorAberturaDocumentoFiscal = SolicitarVendedorAberturaDocumentoFiscal.Dto;
            configuracaoDto.Saida.ImprimirCarneVendaPrazo = ImprimirCarneVendaPrazo.Dto;
            configuracaoDto.Saida.MensagemPromocionalTextoLivreLinha1 = MensagemPromocionalTextoLivreLinha1.Dto;
            configuracaoDto.Saida.MensagemPromocionalTextoLivreLinha2 = MensagemPromocionalTextoLivreLinha2.Dto;
            configuracaoDto.Saida.ObservacaoPadrao = ObservacaoPadrao.Dto;
            // Optional fields again: a missing view model stores a placeholder of the matching
            // kind (BoleanoDtoNull for flags, InteiroDtoNull for counts).
            configuracaoDto.Saida.VerificarInternetNFCe = VerificarInternetNFCe?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.NumeroViasSuprimentoSangria = NumeroViasSuprimentoSangria?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Saida.AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida = AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida.Dto;
            configuracaoDto.Saida.SolicitarVendedorOuTecnicoAoLancarItem = SolicitarVendedorOuTecnicoAoLancarItem.Dto;
            // The Saida property and the view model have different names; this pairing is the only
            // link between them.
            configuracaoDto.Saida.EnviarBoletoNFeNFCe = EnviarEmailBoletoNFeNFCe.Dto;
            configuracaoDto.Saida.EmiteDocumentoFiscalConjugado = EmiteDocumentoFiscalConjugado.Dto;
            configuracaoDto.Saida.NumeroViasRegistroVenda = NumeroViasRegistroVenda?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Saida.AdicionarTotaisPisCofinsObservacaoNFe = AdicionarTotaisPisCofinsObservacaoNFe.Dto;
            configuracaoDto.Saida.ImprimirViaUnicaDanfeNfceContingencia = ImprimirViaUnicaDanfeNfceContingencia?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.SolicitarImpressao = SolicitarImpressao?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.SolicitarImpressaoTicketTroca = SolicitarImpressaoTicketTroca?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.ImprimirValorCreditoTicketTroca = ImprimirValorCreditoTicketTroca?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.ImprimirItemResumidoEm40Colunas = ImprimirItemResumidoEm40Colunas.Dto;
            configuracaoDto.Saida.MensagemRodapeTicketTroca = MensagemRodapeTicketTroca.Dto;
            configuracaoDto.Saida.ModeloMensagemNotaFiscalEletronica = ModeloMensagemNotaFiscalEletronica.Dto;
            configuracaoDto.Saida.ModeloMensagemCupomFiscalEletronico = ModeloMensagemCupomFiscalEletronico.Dto;
            configuracaoDto.Saida.ModeloMensagemNotaFiscalEletronicaCancelada = ModeloMensagemNotaFiscalEletronicaCancelada.Dto;
            configuracaoDto.Saida.ModeloMensagemCupomFiscalEletronicoCancelado = ModeloMensagemCupomFiscalEletronicoCancelado.Dto;

            // The default price table is written only for the Gerencial, Administrador or
            // AdministradorIndustria roles, or when the PreVendaPDV module is present. Otherwise
            // configuracaoDto keeps whatever value it already carried.
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(ModuloAdicionalEnum.PreVendaPDV))
            {
                configuracaoDto.Saida.TabelaPrecoPadrao = TabelaPrecoPadrao.Dto;
            }

            // CT-e and MDF-e sequences and templates are copied only when their view models exist.
            // When a view model is absent the field is left untouched, rather than set to a
            // placeholder or the loaded value.
            if (SequenciaMovimentacaoCTe.IsNotNull())
            {
                configuracaoDto.Saida.SequenciaMovimentacaoCTe = SequenciaMovimentacaoCTe.Dto;
            }

            if (SequenciaMovimentacaoMDFe.IsNotNull())
            {
                configuracaoDto.Saida.SequenciaMovimentacaoMDFe = SequenciaMovimentacaoMDFe.Dto;
            }

            if (ModeloEmailConhecimentoTransporteEletronico.IsNotNull())
            {
                configuracaoDto.Saida.ModeloEmailConhecimentoTransporteEletronico = ModeloEmailConhecimentoTransporteEletronico.Dto;
            }

            if (ModeloEmailConhecimentoTransporteEletronicoCancelado.IsNotNull())
            {
                configuracaoDto.Saida.ModeloEmailConhecimentoTransporteEletronicoCancelado = ModeloEmailConhecimentoTransporteEletronicoCancelado.Dto;
            }

            if (ModeloEmailManifestoEletronicoDocumentoFiscal.IsNotNull())
            {
                configuracaoDto.Saida.ModeloEmailManifestoEletronicoDocumentoFiscal = ModeloEmailManifestoEletronicoDocumentoFiscal.Dto;
            }

            if (ModeloMensagemConhecimentoTransporteEletronico.IsNotNull())
            {
                configuracaoDto.Saida.ModeloMensagemConhecimentoTransporteEletronico = ModeloMensagemConhecimentoTransporteEletronico.Dto;
            }

            if (ModeloMensagemManifestoEletronicoDocumentoFiscal.IsNotNull())
            {
                configuracaoDto.Saida.ModeloMensagemManifestoEletronicoDocumentoFiscal = ModeloMensagemManifestoEletronicoDocumentoFiscal.Dto;
            }

            // These are unconditional and unguarded, so all three view models must exist.
            configuracaoDto.Saida.DescontarValorIcmsDesonerado = DescontarValorIcmsDesonerado.Dto;
            configuracaoDto.Saida.AlertarUsuarioTrocoAcimaEstipulado = AlertarUsuarioTrocoAcimaEstipulado.Dto;
            configuracaoDto.Saida.TrocoEstipuladoAlertar = TrocoEstipuladoAlertar.Dto;

            // Same role rule as the price table, but gated by the DevolucaoVenda module.
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(ModuloAdicionalEnum.DevolucaoVenda))
            {
                configuracaoDto.Saida.CfopPadraoSaidaAjusteMercadoria = CfopPadraoSaidaAjusteMercadoria.Dto;
            }

            // The Saida property name (AoLancarItem) differs from the view model name
            // (AoInformarCodigoBarras); the mapping is made only here.
            configuracaoDto.Saida.AbrirNotaManualAutomaticamenteAoLancarItem = AbrirNotaManualAutomaticamenteAoInformarCodigoBarras.Dto;
            configuracaoDto.Saida.ExigirConferenciaPagamentoNotaManual = ExigirConferenciaPagamentoNotaManual.Dto;
            // This value may have been forced to false by PermitirEstoqueNegativoOnPropertyChanged
            // before it is saved.
            configuracaoDto.Saida.ValidarEstoqueAoFaturar = ValidarEstoqueAoFaturar.Dto;
            // A missing view model gives an InteiroDtoNull placeholder.
            configuracaoDto.Saida.QuantidadeLinhasAvancarEntreViasDoTef = QuantidadeLinhasAvancarEntreViasDoTef?.Dto ?? new InteiroDtoNull();
            // The CT-e defaults fall back to the values this view model's Dto was loaded with.
            configuracaoDto.Saida.CfopPadraoCteOperacaoInterna = CfopPadraoCteOperacaoInterna?.Dto ?? Dto.Saida.CfopPadraoCteOperacaoInterna;
            configuracaoDto.Saida.NaturezaOperacaoPadraoCteOperacaoInterna = NaturezaOperacaoPadraoCteOperacaoInterna?.Dto ?? Dto.Saida.NaturezaOperacaoPadraoCteOperacaoInterna;
            configuracaoDto.Saida.CfopPadraoCteOperacaoInterestadual = CfopPadraoCteOperacaoInterestadual?.Dto ?? Dto.Saida.CfopPadraoCteOperacaoInterestadual;
            configuracaoDto.Saida.NaturezaOperacaoPadraoCteOperacaoInterestadual = NaturezaOperacaoPadraoCteOperacaoInterestadual?.Dto ?? Dto.Saida.NaturezaOperacaoPadraoCteOperacaoInterestadual;
            configuracaoDto.Saida.TermoAutorizacaoFretamentoPadraoCte = TermoAutorizacaoFretamentoPadraoCte?.Dto ?? Dto.Saida.TermoAutorizacaoFretamentoPadraoCte;
            configuracaoDto.Saida.NumeroRegistroEstadualPadraoCte = NumeroRegistroEstadualPadraoCte?.Dto ?? Dto.Saida.NumeroRegistroEstadualPadraoCte;
            configuracaoDto.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal = SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal.Dto;
            configuracaoDto.Saida.ValorEstipuladoSolicitarCashbackDocumentoFiscal = ValorEstipuladoSolicitarCashbackDocumentoFiscal.Dto;
            configuracaoDto.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe = SolicitarUtilizarCashbackAcimaValorEstipuladoNfe.Dto;
            configuracaoDto.Saida.ValorEstipuladoSolicitarCashbackNfe = ValorEstipuladoSolicitarCashbackNfe.Dto;
            // These children write their own parts of configuracaoDto and are skipped when null.
            PlanoContaPontoDeVenda?.AtualizarDto(ref configuracaoDto);
            CentroCustoPontoDeVenda?.AtualizarDto(ref configuracaoDto);

            // Unlike the earlier role checks, Gerencial is not accepted here. ItemSelecionado is
            // read without a null check, so each list must have a selected item. The account and
            // payment species are saved as their Descricao text, and the tomador as its Key.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(ModuloAdicionalEnum.TransporteCarga))
            {
                configuracaoDto.Saida.ContaPadraoCte = new TextoDto { Valor = OpcoesContasPadraoCte.ItemSelecionado.Descricao };
                configuracaoDto.Saida.EspeciePagamentoPadraoCte = new TextoDto { Valor = OpcoesEspeciesPadraoCte.ItemSelecionado.Descricao };
                configuracaoDto.Saida.TipoTomadorPadraoCte = new TextoDto { Valor = Tomadores.ItemSelecionado.Key };
            }
            // The automatic MDF-e weight and price option is written only for the administrator
            // roles or with the ManifestoEletronicoDocumentoFiscal module.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(ModuloAdicionalEnum.ManifestoEletronicoDocumentoFiscal))
            {
                configuracaoDto.Saida.CalcularPesoPrecoAutomaticoMdfe = CalcularPesoPrecoAutomaticoMdfe.Dto;
            }

            configuracaoDto.Saida.SolicitarVendedorAoLancarMovimentacaoSaida = SolicitarVendedorAoLancarMovimentacaoSaida.Dto;
            configuracaoDto.Saida.ImprimirItensVendidosFechamentoTurno = ImprimirItensVendidosFechamentoTurno.Dto;
            configuracaoDto.Saida.ImprimirEtiquetaVolumeEmPapelContinuo = ImprimirEtiquetaVolumeEmPapelContinuo.Dto;

            // The 40-column printing option for delivery control is written only for the
            // administrator roles or with the ControleEntrega module.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(ModuloAdicionalEnum.ControleEntrega))
            {
                configuracaoDto.Saida.UsarImpresso40ColunasControleEntrega = UsarImpresso40ColunasControleEntrega.Dto;
            }

            configuracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo = ImprimirViaEstabelecimentoCarneVendaPrazo.Dto;
            // The department selection writes into the client configuration through its own
            // AtualizarDto; nothing happens if it was not created.
            DepartamentoVenda?.AtualizarDto(ref configuracaoDto);
            configuracaoDto.Saida.EnviarBoletoNFeNFCeNoMesmoEmail = EnviarBoletoNFeNFCeNoMesmoEmail.Dto;
            // A missing view model stores an InteiroDtoNull placeholder.
            configuracaoDto.Saida.NumeroViasComprovanteCarteiraDigital = NumeroViasComprovanteCarteiraDigital?.Dto ?? new InteiroDtoNull();
            configuracaoDto.Saida.CarregarQuantidadeRegistrosBuscaMovimentacao = CarregarQuantidadeRegistrosBuscaMovimentacao.Dto;
            configuracaoDto.Saida.QuantidadeRegistrosCarregarBuscaMovimentacoes = QuantidadeRegistrosCarregarBuscaMovimentacoes.Dto;
            configuracaoDto.Saida.ImprimirSaldoDevedorAposVenda = ImprimirSaldoDevedorAposVenda.Dto;
            configuracaoDto.Saida.ImprimirCashbackDisponivelAposVenda = ImprimirCashbackDisponivelAposVenda.Dto;
            // A missing view model stores a TextoDtoNull placeholder.
            configuracaoDto.Saida.MensagemViaEstabelecimento = MensagemViaEstabelecimento?.Dto ?? new TextoDtoNull();
            configuracaoDto.Saida.LimitarUtilizacaoValorCashback = LimitarUtilizacaoValorCashback.Dto;
            configuracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack = PercentualLimiteValorUtilizacaoCashBack.Dto;
            configuracaoDto.Saida.ImprimirDadosDeTributacaoNoItem = ImprimirDadosDeTributacaoNoItem.Dto;
            configuracaoDto.Saida.SuprimirTotalNotaDanfeSimplificadoEtiqueta = SuprimirTotalNotaDanfeSimplificadoEtiqueta.Dto;
            configuracaoDto.Saida.SuprimirTotaisReformaTributariaDanfeNfe = SuprimirTotaisReformaTributariaDanfeNfe.Dto;
            configuracaoDto.Saida.FormulaDifal = FormulaDifal.Dto;
            configuracaoDto.Saida.ListaEspeciePagamentoVisivel = ListaEspeciePagamentoVisivel.Dto;
            configuracaoDto.Saida.TiposLimiteValorCashback = TiposLimiteValorCashback.Dto;
            configuracaoDto.Saida.ListaPessoasAutorizadasAcessarXml = ListaPessoasAutorizadasAcessarXml.Dto;
            configuracaoDto.Saida.FormulaCreditoPresumido = FormulaCreditoPresumido.Dto;
            configuracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe = ImprimirCodigoBarrasItemDanfeNfe.Dto;
            configuracaoDto.Saida.ImprimirStItemDanfeNfe = ImprimirStItemDanfeNfe.Dto;
            configuracaoDto.Saida.ImprimirFcpItemDanfeNfe = ImprimirFcpItemDanfeNfe.Dto;
            configuracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe = ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Dto;
            configuracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe = ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Dto;
            configuracaoDto.Saida.ImprimirLocalizacao = ImprimirLocalizacao.Dto;
            configuracaoDto.Saida.OrdenarLocalizacao = OrdenarLocalizacao.Dto;
            configuracaoDto.Saida.ImprimirNcm = ImprimirNcm.Dto;
            // A missing view model stores a BoleanoDtoNull placeholder for each of these two
            // flags.
            configuracaoDto.Saida.ImprimirParcelamentoDavDavOs = ImprimirParcelamentoDavDavOs?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.ImprimirMarca = ImprimirMarca?.Dto ?? new BoleanoDtoNull();
            configuracaoDto.Saida.MostrarSomenteItensComQuantidadeSaldoPositiva = MostrarSomenteItensComQuantidadeSaldoPositiva.Dto;
            configuracaoDto.Saida.ModeloEmailNotaFiscalEletronicaTransportadora = ModeloEmailNotaFiscalEletronicaTransportadora.Dto;
            configuracaoDto.Saida.ExibirTotalBrutoNosImpressos = ExibirTotalBrutoNosImpressos.Dto;
            configuracaoDto.Saida.SolicitarCompartilhamentoWhatsApp = SolicitarCompartilhamentoWhatsApp.Dto;
            // The base update runs last, after every Saida field has been assigned, and receives
            // the same typed local.
            base.AtualizarDto(ref configuracaoDto);
        }

        /// <summary>
        /// A constant true, so this part never reports itself invalid when the screen is saved.
        /// </summary>
        public override bool Valido => true;

        public override void Dispose()
        {
            // Removes the handler added on PermitirEstoqueNegativo, so that child no longer holds
            // a reference to this view model. PermitirEstoqueNegativo is dereferenced without a
            // null check, while Tomadores is disposed only if it exists.
            PermitirEstoqueNegativo.PropertyChanged -= PermitirEstoqueNegativoOnPropertyChanged;
            Tomadores?.Dispose();
            base.Dispose();
        }
    }
}
