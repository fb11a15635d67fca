/*
 * Builds the editable view models for the outgoing-document settings screen from the shared
 * ConfiguracaoDto, mostly from its Saida section and in a few places from ConfiguracaoClientDto.
 * ProjectedAsViewModel wraps each stored setting in an editor view model that matches its type:
 * boolean, text, integer, bounded decimal, combo box or list selection. Checks on DadosSistema
 * (the company's state, functions the user may run, additional module numbers, MEI status and
 * NFC-e permission) decide which groups of editors are created; editors in a skipped group are not
 * assigned by this method. Three option lists are filled and preselected from the stored text
 * values. An empty visible payment-species list in the DTO is replaced with a default one before
 * its editor is built.
 */
namespace Otus.Modulo.Configuracoes.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using Otus.Infraestrutura.Models;
    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
    using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
    using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
    using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Enum.ProgramasAplicativosFiscais;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos;
    using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using Otus.Infraestrutura.ViewModels;
    using Otus.Infraestrutura.ViewModels.Tipos;
    using Otus.Modulo.Configuracoes.ViewModels.Tipos;

    public partial class SaidaVersaoComercialViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        /// <summary>
        /// Creates or refreshes every editor on this screen; each call builds new view model
        /// instances from the current DTO values. Blocks that are not gated run for every user, so
        /// settings placed in them are visible to all.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Runs only when the logged company's state code equals "SC". Reading the chain
            // Municipio.Uf.Sigla assumes none of those objects is null.
            if (DadosSistema.EmpresaLogada.Municipio.Uf.Sigla.Equals("SC"))
            {
                // Falls back to ModoFuncionamento.EAD when ConfiguracaoClientDto is null or holds
                // no operating mode, because the null-conditional access and the ?? operator both
                // lead to that default.
                PafModoFuncionamento = new PafModoFuncionamentoViewModel(ConfiguracaoClientDto?.ModoFuncionamentoPaf ?? ModoFuncionamento.EAD);
            }

            // Users who may run Gerencial, Administrador or AdministradorIndustria functions get
            // the DAV editors, and so does any company with additional module 121, even without
            // those functions.
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria))
                || DadosSistema.ContemModuloAdicional(121))
            {
                SequenciaMovimentacaoDav = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Saida.SequenciaMovimentacaoDav, "SequenciaMovimentacaoListaView", true);
                // Attaches the sequence type to the selection command's parameters, so the list
                // view opened from this editor receives TipoSequenciaMovimentacao.Dav. The same
                // pattern repeats for each of the other movement sequences below.
                SequenciaMovimentacaoDav.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.Dav);
                ModeloEmailDav = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailDav, "EmailModeloListaView", true);
                ModeloMensagemDav = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemDav, "MensagemWhatsappModeloListaView", true);
                ImprimirCanhotoDestacavelDav = new BoleanoViewModel(Dto.Saida.ImprimirCanhotoDestacavelDav);
                MensagemRodapeDav = new TextoViewModel(Dto.Saida.MensagemRodapeDav);
                MensagemCanhotoDav = new TextoViewModel(Dto.Saida.MensagemCanhotoDav);
                IniciarDavComClienteConsumidor = new BoleanoViewModel(Dto.Saida.IniciarDavComClienteConsumidor);
                ImprimirParcelamentoDavDavOs = new BoleanoViewModel(Dto.Saida.ImprimirParcelamentoDavDavOs);
                ImprimirMarca = new BoleanoViewModel(Dto.Saida.ImprimirMarca);
            }

            // Opens the CT-e defaults block for administrator users or for companies with
            // additional module 83; the same condition guards the CT-e sequence and message block
            // further down.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(83))
            {
                // When a CFOP is picked, the callback copies the CFOP description into the
                // matching nature-of-operation text field, so both settings stay consistent.
                CfopPadraoCteOperacaoInterna = new SelecaoCallBackViewModel<OperacaoFiscalDto>(Dto.Saida.CfopPadraoCteOperacaoInterna, "OperacaoFiscalListaView", cfop =>
                {
                    // The lambda reads the NaturezaOperacaoPadraoCteOperacaoInterna property at
                    // the moment it runs. It therefore writes into the TextoViewModel created two
                    // statements later, provided it runs after that assignment.
                    NaturezaOperacaoPadraoCteOperacaoInterna.Valor = cfop.Cfop.Descricao;
                }, true);

                NaturezaOperacaoPadraoCteOperacaoInterna = new TextoViewModel(Dto.Saida.NaturezaOperacaoPadraoCteOperacaoInterna);

                // Same pairing for interstate operations: picking a CFOP overwrites
                // NaturezaOperacaoPadraoCteOperacaoInterestadual with the CFOP's description.
                CfopPadraoCteOperacaoInterestadual = new SelecaoCallBackViewModel<OperacaoFiscalDto>(Dto.Saida.CfopPadraoCteOperacaoInterestadual, "OperacaoFiscalListaView", cfop =>
                {
                    NaturezaOperacaoPadraoCteOperacaoInterestadual.Valor = cfop.Cfop.Descricao;
                }, true);

                NaturezaOperacaoPadraoCteOperacaoInterestadual = new TextoViewModel(Dto.Saida.NaturezaOperacaoPadraoCteOperacaoInterestadual);

                TermoAutorizacaoFretamentoPadraoCte = new TextoViewModel(Dto.Saida.TermoAutorizacaoFretamentoPadraoCte);
                NumeroRegistroEstadualPadraoCte = new TextoViewModel(Dto.Saida.NumeroRegistroEstadualPadraoCte);

                // The account list holds every entry in Dto.OpcoesContas. The stored
                // ContaPadraoCte text is matched against each account's Descricao to restore the
                // previous choice.
                OpcoesContasPadraoCte = new Lista<ContaDto>();
                OpcoesContasPadraoCte.Adicionar(Dto.OpcoesContas);
                // A stored value that is null or empty selects the first account instead, so the
                // combo box never opens blank on a fresh configuration.
                if (!string.IsNullOrEmpty(Dto.Saida.ContaPadraoCte.Valor))
                {
                    OpcoesContasPadraoCte.Posicionar(x => x.Descricao.Equals(Dto.Saida.ContaPadraoCte.Valor));
                }
                else
                {
                    OpcoesContasPadraoCte.PosicionarNoPrimeiro();
                }

                OpcoesEspeciesPadraoCte = new Lista<EspeciePagamentoDto>();
                // Orders the payment species by receipt code and then keeps only codes 1, 6 and 8,
                // concatenated in that order. For example, species with codes [8, 3, 1, 6] become
                // [1, 6, 8], and code 3 is dropped from the CT-e options.
                var listaOrdenada = Dto.OpcoesEspecies.OrderBy(x => x.EspecieRecebimento.Codigo).ToListEmptyWhenNull();
                var dinheiro = listaOrdenada.Where(x => x.EspecieRecebimento.Codigo == 1).ToList();
                var credito = listaOrdenada.Where(x => x.EspecieRecebimento.Codigo == 6).ToList();
                var debito = listaOrdenada.Where(x => x.EspecieRecebimento.Codigo == 8).ToList();

                // Concat keeps the group order of dinheiro, then credito, then debito. Inside each
                // group all codes are equal, so those items keep the order they had in the sorted
                // list.
                OpcoesEspeciesPadraoCte.Adicionar(dinheiro.Concat(credito).Concat(debito));
                // As with accounts, the stored EspeciePagamentoPadraoCte text is compared with
                // Descricao. An empty value falls back to the first species.
                if (!string.IsNullOrEmpty(Dto.Saida.EspeciePagamentoPadraoCte.Valor))
                {
                    OpcoesEspeciesPadraoCte.Posicionar(x => x.Descricao.Equals(Dto.Saida.EspeciePagamentoPadraoCte.Valor));
                }
                else
                {
                    OpcoesEspeciesPadraoCte.PosicionarNoPrimeiro();
                }

                // Fills the payer-type options from the name/value pairs of the TipoTomador enum.
                // The stored TipoTomadorPadraoCte text is compared against each pair's Key.
                Tomadores = new Lista<KeyValuePair<string, TipoTomador>>();
                Tomadores.Adicionar(HelperEnum.ObterParDeValores<TipoTomador>());
                if (!string.IsNullOrEmpty(Dto.Saida.TipoTomadorPadraoCte.Valor))
                {
                    Tomadores.Posicionar(x => x.Key.Equals(Dto.Saida.TipoTomadorPadraoCte.Valor));
                }

                // Unlike the account and species lists, the fallback here is checked after
                // positioning. Whenever the selected pair still has a null or empty Key, whether
                // or not a stored value was tried, the first payer type is selected.
                if (Tomadores.ItemSelecionado.Key.IsNullOrEmpty())
                {
                    Tomadores.PosicionarNoPrimeiro();
                }
            }

            // The MDF-e weight/price option needs an administrator function or additional module
            // 84; the MDF-e sequence block below uses the same test.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(84))
            {
                CalcularPesoPrecoAutomaticoMdfe = new BoleanoViewModel(Dto.Saida.CalcularPesoPrecoAutomaticoMdfe);
            }

            // Sequences for manual notes, NF-e, NFC-e and NFC-e contingency are created for every
            // user. Each one passes its own TipoSequenciaMovimentacao value to the list view.
            SequenciaMovimentacaoNotaManual = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Saida.SequenciaMovimentacaoNotaManual, "SequenciaMovimentacaoListaView", true);
            SequenciaMovimentacaoNotaManual.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.NotaManual);

            ExibirImagemProduto = new BoleanoViewModel(Dto.Saida.ExibirImagemProduto);

            SequenciaMovimentacaoNFe = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Saida.SequenciaMovimentacaoNFe, "SequenciaMovimentacaoListaView", true);
            SequenciaMovimentacaoNFe.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.NotaFiscalEletronica);

            SequenciaMovimentacaoNFCe = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Saida.SequenciaMovimentacaoNFCe, "SequenciaMovimentacaoListaView", true);
            SequenciaMovimentacaoNFCe.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.CupomFiscalEletronico);

            SequenciaMovimentacaoNFCeContingencia = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Saida.SequenciaMovimentacaoNFCeContingencia, "SequenciaMovimentacaoListaView", true);
            SequenciaMovimentacaoNFCeContingencia.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.CupomFiscalEletronico_Contingencia);

            ModeloEmailNotaFiscalEletronica = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailNotaFiscalEletronica, "EmailModeloListaView", true);
            ModeloEmailCupomFiscalEletronico = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailCupomFiscalEletronico, "EmailModeloListaView", true);
            ModeloEmailCartaCorrecao = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailCartaCorrecao, "EmailModeloListaView", true);
            ModeloEmailNotaFiscalEletronicaCancelada = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailNotaFiscalEletronicaCancelada, "EmailModeloListaView", true);
            ModeloEmailCupomFiscalEletronicoCancelado = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailCupomFiscalEletronicoCancelado, "EmailModeloListaView", true);
            ImprimirDetalheDaVendaNfce = new BoleanoViewModel(Dto.Saida.ImprimirDetalheDaVendaNfce);
            ImprimirDanfeNfceEmFolhaA4 = new BoleanoViewModel(Dto.Saida.ImprimirDanfeNfceEmFolhaA4);
            // The second argument is the note text shown with the option, here limiting resumed
            // NFC-e DANFE printing to 79/80 mm printer rolls.
            ImprimirDanfeNfceResumido = new BoleanoViewModel(Dto.Saida.ImprimirDanfeNfceResumido, "* Função disponível quando a largura da bobina da impressora for 79/80 milímetros");
            ImprimirItemResumidoDanfeNfce = new BoleanoViewModel(Dto.Saida.ImprimirItemResumidoDanfeNfce);
            ImprimirItemResumidoDanfeNfe = new BoleanoViewModel(Dto.Saida.ImprimirItemResumidoDanfeNfe);
            ExibirAssinaturaDataRecebimentoTodasPaginas = new BoleanoViewModel(Dto.Saida.ExibirAssinaturaDataRecebimentoTodasPaginas);

            AlertarQuantidadeMinimaMaximaAtingida = new BoleanoViewModel(Dto.Saida.AlertarQuantidadeMinimaMaximaAtingida);
            AlertarClienteInadimplente = new BoleanoViewModel(Dto.Saida.AlertarClienteInadimplente);
            AlertarItemDuplicado = new BoleanoViewModel(Dto.Saida.AlertarItemDuplicado, "* Somente NF-e, NFS-e, Orçamento. DAV e DAV-OS");
            EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco = new BoleanoViewModel(Dto.Saida.EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco);
            OrientacaoDanfe = new ComboBoxViewModel(Dto.Saida.OrientacaoDanfe);
            OrientacaoDanfeNfePdv = new ComboBoxViewModel(Dto.Saida.OrientacaoDanfeNfePdv);
            InformacaoCodigoBarras = new ComboBoxViewModel(Dto.Saida.InformacaoCodigoBarras);
            DigitosCodigoInformacaoCodigoBarras = new ComboBoxViewModel(Dto.Saida.DigitosCodigoInformacaoCodigoBarras);
            // Tef and TamanhoBobina are already-existing child view models. They are refreshed in
            // place rather than recreated here, so they must be assigned before this method runs.
            Tef.ProjectedAsViewModel();
            TamanhoBobina.ProjectedAsViewModel();
            SolicitarClienteAberturaDocumentoFiscal = new BoleanoViewModel(Dto.Saida.SolicitarClienteAberturaDocumentoFiscal);
            SolicitarVendedorAberturaDocumentoFiscal = new BoleanoViewModel(Dto.Saida.SolicitarVendedorAberturaDocumentoFiscal);
            ImprimirCarneVendaPrazo = new BoleanoViewModel(Dto.Saida.ImprimirCarneVendaPrazo);
            MensagemPromocionalTextoLivreLinha1 = new TextoViewModel(Dto.Saida.MensagemPromocionalTextoLivreLinha1);
            MensagemPromocionalTextoLivreLinha2 = new TextoViewModel(Dto.Saida.MensagemPromocionalTextoLivreLinha2);
            ObservacaoPadrao = new TextoViewModel(Dto.Saida.ObservacaoPadrao);
            NumeroViasSuprimentoSangria = new InteiroViewModel(Dto.Saida.NumeroViasSuprimentoSangria);
            AbrirPontoDeVendaAoLogar = new BoleanoViewModel(new BoleanoDto { Titulo = "Abrir Ponto de Venda ao logar", Valor = ConfiguracaoClientDto.AbrirPontoDeVendaAoLogar });
            EsconderTecladoTouchScreen = new BoleanoViewModel(new BoleanoDto { Titulo = "Esconder teclados touch screen", Valor = ConfiguracaoClientDto.EsconderTecladoTouchScreen });
            // The backup directory value comes from ObterDiretorioBackup on the client
            // configuration and feeds a directory picker instead of a plain text field.
            DiretorioBackup = new SelecaoDiretorioViewModel(new TextoDto { Titulo = "Diretório de backup da base local", Valor = ConfiguracaoClientDto.ObterDiretorioBackup() });
            AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida = new BoleanoViewModel(Dto.Saida.AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida);
            SolicitarVendedorOuTecnicoAoLancarItem = new BoleanoViewModel(Dto.Saida.SolicitarVendedorOuTecnicoAoLancarItem);
            EnviarEmailBoletoNFeNFCe = new BoleanoViewModel(Dto.Saida.EnviarBoletoNFeNFCe);

            EmiteDocumentoFiscalConjugado = new BoleanoViewModel(Dto.Saida.EmiteDocumentoFiscalConjugado);
            AdicionarTotaisPisCofinsObservacaoNFe = new BoleanoViewModel(Dto.Saida.AdicionarTotaisPisCofinsObservacaoNFe);
            ImprimirItemResumidoEm40Colunas = new BoleanoViewModel(Dto.Saida.ImprimirItemResumidoEm40Colunas);

            ModeloMensagemNotaFiscalEletronica = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemNotaFiscalEletronica, "MensagemWhatsappModeloListaView", true);
            ModeloMensagemCupomFiscalEletronico = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemCupomFiscalEletronico, "MensagemWhatsappModeloListaView", true);
            ModeloMensagemNotaFiscalEletronicaCancelada = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemNotaFiscalEletronicaCancelada, "MensagemWhatsappModeloListaView", true);
            ModeloMensagemCupomFiscalEletronicoCancelado = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemCupomFiscalEletronicoCancelado, "MensagemWhatsappModeloListaView", true);

            // NumeroViasRegistroVenda exists only for MEI companies. The block below is the
            // complementary case, so exactly one of the two groups is created on each call.
            if (DadosSistema.IsMEI)
            {
                NumeroViasRegistroVenda = new InteiroViewModel(Dto.Saida.NumeroViasRegistroVenda);
            }

            // Non-MEI companies get the single-copy contingency option. The internet check for
            // NFC-e also requires DadosSistema.PodeEmitirNFCe.
            if (!DadosSistema.IsMEI)
            {
                ImprimirViaUnicaDanfeNfceContingencia = new BoleanoViewModel(Dto.Saida.ImprimirViaUnicaDanfeNfceContingencia);
                if (DadosSistema.PodeEmitirNFCe)
                {
                    VerificarInternetNFCe = new BoleanoViewModel(Dto.Saida.VerificarInternetNFCe);
                }
            }

            ImprimirItemResumidoEm40Colunas = new BoleanoViewModel(Dto.Saida.ImprimirItemResumidoEm40Colunas);
            MensagemRodapeTicketTroca = new TextoViewModel(Dto.Saida.MensagemRodapeTicketTroca);
            SolicitarImpressao = new BoleanoViewModel(Dto.Saida.SolicitarImpressao);
            SolicitarImpressaoTicketTroca = new BoleanoViewModel(Dto.Saida.SolicitarImpressaoTicketTroca);
            ImprimirValorCreditoTicketTroca = new BoleanoViewModel(Dto.Saida.ImprimirValorCreditoTicketTroca);

            // CT-e sequence, e-mail and message templates share the module 83 gate used for the
            // CT-e defaults above.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(83))
            {
                SequenciaMovimentacaoCTe = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Saida.SequenciaMovimentacaoCTe, "SequenciaMovimentacaoListaView", true);
                SequenciaMovimentacaoCTe.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.ConhecimentoTransporteEletronico);
                ModeloEmailConhecimentoTransporteEletronico = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailConhecimentoTransporteEletronico, "EmailModeloListaView", true);
                ModeloEmailConhecimentoTransporteEletronicoCancelado = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailConhecimentoTransporteEletronicoCancelado, "EmailModeloListaView", true);
                ModeloMensagemConhecimentoTransporteEletronico = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemConhecimentoTransporteEletronico, "MensagemWhatsappModeloListaView", true);
            }

            // MDF-e sequence and templates share the module 84 gate used for the MDF-e weight
            // option.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(84))
            {
                SequenciaMovimentacaoMDFe = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Saida.SequenciaMovimentacaoMDFe, "SequenciaMovimentacaoListaView", true);
                SequenciaMovimentacaoMDFe.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.ManifestoEletronicoDocumentoFiscal);
                ModeloEmailManifestoEletronicoDocumentoFiscal = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailManifestoEletronicoDocumentoFiscal, "EmailModeloListaView", true);
                ModeloMensagemManifestoEletronicoDocumentoFiscal = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemManifestoEletronicoDocumentoFiscal, "MensagemWhatsappModeloListaView", true);
            }

            // The default price table needs a Gerencial/administrator function or additional
            // module 24.
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(24))
            {
                TabelaPrecoPadrao = new SelecaoViewModel<TabelaPrecoDto>(Dto.Saida.TabelaPrecoPadrao, "TabelaPrecoListaView", true);
            }

            DescontarValorIcmsDesonerado = new BoleanoViewModel(Dto.Saida.DescontarValorIcmsDesonerado);

            AlertarUsuarioTrocoAcimaEstipulado = new BoleanoViewModel(Dto.Saida.AlertarUsuarioTrocoAcimaEstipulado);
            // Change amounts are accepted from 0 up to decimal.MaxValue, so any non-negative
            // amount is valid. The same bounds apply to both cashback thresholds below.
            TrocoEstipuladoAlertar = new DecimalSemTituloViewModel(Dto.Saida.TrocoEstipuladoAlertar, 0m, decimal.MaxValue);

            // The stock-adjustment CFOP needs a Gerencial/administrator function or additional
            // module 87.
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) || DadosSistema.ContemModuloAdicional(87))
            {
                CfopPadraoSaidaAjusteMercadoria = new SelecaoViewModel<OperacaoFiscalDto>(Dto.Saida.CfopPadraoSaidaAjusteMercadoria, "OperacaoFiscalListaView", true);
            }

            // The property name differs from the DTO field it wraps,
            // AbrirNotaManualAutomaticamenteAoLancarItem. Changes must follow the DTO field name.
            AbrirNotaManualAutomaticamenteAoInformarCodigoBarras = new BoleanoViewModel(Dto.Saida.AbrirNotaManualAutomaticamenteAoLancarItem);
            ExigirConferenciaPagamentoNotaManual = new BoleanoViewModel(Dto.Saida.ExigirConferenciaPagamentoNotaManual, "* O botão Gravar da nota manual passa a abrir a forma de pagamento; a gravação só é feita com o pagamento aberto");

            PermitirEstoqueNegativo = new BoleanoViewModel(Dto.Saida.PermitirEstoqueNegativo);
            PermitirEstoqueNegativoDocumentoAuxiliarVenda = new BoleanoViewModel(Dto.Saida.PermitirEstoqueNegativoDocumentoAuxiliarVenda);
            ValidarEstoqueAoFaturar = new BoleanoViewModel(Dto.Saida.ValidarEstoqueAoFaturar);

            // Subscribes to changes on the newly created PermitirEstoqueNegativo editor. Each call
            // to this method subscribes on a fresh instance, and the handler reacts when that
            // option is toggled.
            PermitirEstoqueNegativo.PropertyChanged += PermitirEstoqueNegativoOnPropertyChanged;

            QuantidadeLinhasAvancarEntreViasDoTef = new InteiroViewModel(Dto.Saida.QuantidadeLinhasAvancarEntreViasDoTef);

            SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal = new BoleanoViewModel(Dto.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal);
            ValorEstipuladoSolicitarCashbackDocumentoFiscal = new DecimalSemTituloViewModel(Dto.Saida.ValorEstipuladoSolicitarCashbackDocumentoFiscal, 0m, decimal.MaxValue);

            SolicitarUtilizarCashbackAcimaValorEstipuladoNfe = new BoleanoViewModel(Dto.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe);
            ValorEstipuladoSolicitarCashbackNfe = new DecimalSemTituloViewModel(Dto.Saida.ValorEstipuladoSolicitarCashbackNfe, 0m, decimal.MaxValue);

            // Plan-of-accounts and cost-centre editors are refreshed only if they already exist;
            // the null-conditional call skips them silently when they are null. DepartamentoVenda
            // below follows the same rule.
            PlanoContaPontoDeVenda?.ProjectedAsViewModel();
            CentroCustoPontoDeVenda?.ProjectedAsViewModel();

            SolicitarVendedorAoLancarMovimentacaoSaida = new BoleanoViewModel(Dto.Saida.SolicitarVendedorAoLancarMovimentacaoSaida);
            ImprimirItensVendidosFechamentoTurno = new BoleanoViewModel(Dto.Saida.ImprimirItensVendidosFechamentoTurno);
            ImprimirEtiquetaVolumeEmPapelContinuo = new BoleanoViewModel(Dto.Saida.ImprimirEtiquetaVolumeEmPapelContinuo);
            UsarImpresso40ColunasControleEntrega = new BoleanoViewModel(Dto.Saida.UsarImpresso40ColunasControleEntrega);
            ImprimirViaEstabelecimentoCarneVendaPrazo = new BoleanoViewModel(Dto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo, "* Função não suportada para PAF-ECF.");
            DepartamentoVenda?.ProjectedAsViewModel();
            // The two-line note is built by joining strings with a newline, so it shows as two
            // separate footnote lines under the option.
            EnviarBoletoNFeNFCeNoMesmoEmail = new BoleanoViewModel(Dto.Saida.EnviarBoletoNFeNFCeNoMesmoEmail, "* Função não suportada quando a pessoa possui endereço eletrônico de cobrança\n" +
                                                                                                                "** Modelo de e-mail para boletos será ignorado");
            NumeroViasComprovanteCarteiraDigital = new InteiroViewModel(Dto.Saida.NumeroViasComprovanteCarteiraDigital);
            CarregarQuantidadeRegistrosBuscaMovimentacao = new BoleanoViewModel(Dto.Saida.CarregarQuantidadeRegistrosBuscaMovimentacao);
            // Limits how many movement records a search loads to the range 1 to 15 inclusive.
            QuantidadeRegistrosCarregarBuscaMovimentacoes = new InteiroSemTituloViewModel(Dto.Saida.QuantidadeRegistrosCarregarBuscaMovimentacoes, 1, 15);
            ImprimirSaldoDevedorAposVenda = new BoleanoViewModel(Dto.Saida.ImprimirSaldoDevedorAposVenda);
            ImprimirCashbackDisponivelAposVenda = new BoleanoViewModel(Dto.Saida.ImprimirCashbackDisponivelAposVenda);
            MensagemViaEstabelecimento = new TextoViewModel(Dto.Saida.MensagemViaEstabelecimento);
            LimitarUtilizacaoValorCashback = new BoleanoViewModel(Dto.Saida.LimitarUtilizacaoValorCashback);
            // The cashback limit is a percentage, bounded to 0 through 100.
            PercentualLimiteValorUtilizacaoCashBack = new DecimalSemTituloViewModel(Dto.Saida.PercentualLimiteValorUtilizacaoCashBack, 0m, 100m);
            ImprimirDadosDeTributacaoNoItem = new BoleanoViewModel(Dto.Saida.ImprimirDadosDeTributacaoNoItem, "* Função não disponível para impresso padrão PAF-ECF, formato reduzido e 40 colunas\n" +
                                                                                                               "** Somente quando valor do imposto for maior que zero");
            SuprimirTotalNotaDanfeSimplificadoEtiqueta = new BoleanoViewModel(Dto.Saida.SuprimirTotalNotaDanfeSimplificadoEtiqueta);
            SuprimirTotaisReformaTributariaDanfeNfe = new BoleanoViewModel(Dto.Saida.SuprimirTotaisReformaTributariaDanfeNfe);
            FormulaDifal = new ComboBoxViewModel(Dto.Saida.FormulaDifal);
            FormulaCreditoPresumido = new ComboBoxViewModel(Dto.Saida.FormulaCreditoPresumido);

            if (DevExpress.XtraPrinting.Native.Helper.IsEmpty(Dto.Saida.ListaEspeciePagamentoVisivel.Valor))
            {
                // Every species the repository lists as available at the point of sale starts
                // visible, keeping its code and description.
                var listaEspecieVisivel = new EspeciePagamentoValueObjectRepository().EspeciesPagamentosDiponiveisPdv.Select(especie => new EspeciePagamentoVisivel() { Codigo = especie.Codigo, Descricao = especie.Descricao, Visivel = true }).ToList();
                // Three further entries with codes 23, 25 and 26 are appended, also visible, with
                // their descriptions given literally here.
                listaEspecieVisivel.Add(new EspeciePagamentoVisivel() { Codigo = 23, Descricao = "Vale presente", Visivel = true });
                listaEspecieVisivel.Add(new EspeciePagamentoVisivel() { Codigo = 25, Descricao = "Carteira digital - SHIPAY", Visivel = true });
                listaEspecieVisivel.Add(new EspeciePagamentoVisivel() { Codigo = 26, Descricao = "Carteira digital - TEF", Visivel = true });
                Dto.Saida.ListaEspeciePagamentoVisivel.Valor = listaEspecieVisivel;
            }

            ListaEspeciePagamentoVisivel = new ListaEspeciePagamentoVisivelViewModel(Dto.Saida.ListaEspeciePagamentoVisivel);

            TiposLimiteValorCashback = new ComboBoxViewModel(Dto.Saida.TiposLimiteValorCashback);

            ImprimirCodigoBarrasItemDanfeNfe = new BoleanoViewModel(Dto.Saida.ImprimirCodigoBarrasItemDanfeNfe);
            ImprimirStItemDanfeNfe = new BoleanoViewModel(Dto.Saida.ImprimirStItemDanfeNfe);
            ImprimirFcpItemDanfeNfe = new BoleanoViewModel(Dto.Saida.ImprimirFcpItemDanfeNfe);
            // The note limits this option to items whose taxable unit or quantity differs from the
            // commercial one.
            ImprimirUnidadeQuantidadeTributariaItemDanfeNfe = new BoleanoViewModel(Dto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe, "* Quando for diferente da unidade/quantidade comercial");
            ImprimirNumeroEItemPedidoCompraItemDanfeNfe = new BoleanoViewModel(Dto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe);
            ImprimirLocalizacao = new BoleanoViewModel(Dto.Saida.ImprimirLocalizacao);
            OrdenarLocalizacao = new BoleanoViewModel(Dto.Saida.OrdenarLocalizacao);
            // The note ties NCM printing on DAV-OS to the 'Localização' option above: NCM applies
            // there only when location printing is off.
            ImprimirNcm = new BoleanoViewModel(Dto.Saida.ImprimirNcm, "* Válido para DAV-OS apenas se não imprimir 'Localização'");
            MostrarSomenteItensComQuantidadeSaldoPositiva = new BoleanoViewModel(Dto.Saida.MostrarSomenteItensComQuantidadeSaldoPositiva);

            ModeloEmailNotaFiscalEletronicaTransportadora = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailNotaFiscalEletronicaTransportadora, "EmailModeloListaView", true);

            ExibirTotalBrutoNosImpressos = new BoleanoViewModel(Dto.Saida.ExibirTotalBrutoNosImpressos);

            SolicitarCompartilhamentoWhatsApp = new BoleanoViewModel(Dto.Saida.SolicitarCompartilhamentoWhatsApp);

            // The authorised-XML-access list is handled by ListaStringToUpperViewModel, which
            // works on the stored string list in ListaPessoasAutorizadasAcessarXml.
            ListaPessoasAutorizadasAcessarXml = new ListaStringToUpperViewModel(Dto.Saida.ListaPessoasAutorizadasAcessarXml);
        }
    }
}
