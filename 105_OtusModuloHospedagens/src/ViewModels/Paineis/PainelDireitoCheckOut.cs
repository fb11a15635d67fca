/*
 * Drives the right-hand check-out panel for one lodging record (Hospedagem). Preencher loads the
 * record, builds one editable consumption line per product tied to the room's grouping, picks the
 * check-out time and computes totals. Changing a line's consumed quantity re-prices every line and
 * recomputes the totals through a PropertyChanged handler. The finalize command fetches the
 * lodging again from the service and refuses to continue while unbilled items remain. It may then
 * generate a DAV-OS from the room consumption plus the stay service, after which Finalizar sets
 * the awaiting-cleaning status, saves the record, refreshes the left panel and navigates back. The
 * print commands each fetch the lodging again and preview a report in either the 40-column or the
 * full layout, depending on configuration.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Module.Helpers;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Hospedagens.Reports;

#endregion

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    /// <summary>
    /// Implements IPainel so a Seletor can host it. Preencher must run before the totals, the
    /// check-out time setter or the commands are used, because they all read Hospedagem or the
    /// consumption list.
    /// </summary>
    public class PainelDireitoCheckOut : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Right-hand selector that hosts this panel; used to reach PainelDireitoHospedagem for
        /// DAV-OS generation and to go back (Voltar) on close or after check-out.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Left-hand selector; supplies the room groupings read in Preencher and is refreshed after
        /// the check-out is saved.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Service entry point taken once from DadosSistema; every server call goes through Canal
        /// with a contract interface.
        /// </summary>
        private readonly IWService _service;

        /// <summary>
        /// Only wires the commands. Their CanExecute predicates read Hospedagem and report false
        /// while it is null, so nothing but Fechar and GerarDavOs is enabled until Preencher runs.
        /// </summary>
        public PainelDireitoCheckOut(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _service = DadosSistema.GetService();

            FecharCommand = new DelegateCommand(FecharMethod);
            ImprimirExtratoHospedagemCommand = new AsyncCommand(ImprimirExtratoHospedagem, PodeImprimirExtratoHospedagem);
            ImprimirDemonstrativoConsumoCommand = new AsyncCommand(ImprimirDemonstrativoConsumo, PodeImprimirDemonstrativoConsumo);
            ImprimirDemonstrativoConsumoCompletoCommand = new AsyncCommand(ImprimirDemonstrativoConsumoCompleto, PodeImprimirDemonstrativoConsumoCompleto);
            ImprimirResumoCommand = new AsyncCommand(ImprimirResumo, PodeImprimirResumo);
            F7Command = new AsyncCommand(FinalizarHospedagemSetarAguardandoLimpeza, PodeFinalizar);
            GerarDavOsCommand = new AsyncCommand(GerarDavOs, ()=> true);
        }

        /// <summary>
        /// Null is tested first so the null-object check and the Codigo read never touch a missing
        /// record; finalizing is allowed only for a real lodging whose situation code is 3.
        /// </summary>
        private bool PodeFinalizar()
        {
            return Hospedagem != null && HelperObject.IsNot<HospedagemDtoNull>(Hospedagem) &&  Hospedagem.SituacaoHospedagem.Codigo == 3;
        }

        /// <summary>
        /// Set by Preencher; TotalGeral, TotalSerPago and the DataHoraCheckOut callback dereference
        /// it without a null check.
        /// </summary>
        public HospedagemDto Hospedagem
        {
            get { return GetProperty(() => Hospedagem); }
            set { SetProperty(() => Hospedagem, value); }
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public DateTime DataHoraCheckOut
        {
            get { return GetProperty(() => DataHoraCheckOut); }
            set
            {
                // The callback runs when SetProperty stores a new value, so the period text always
                // follows the chosen check-out time and uses Hospedagem.DataInicialHospedagem as
                // the start.
                SetProperty(() => DataHoraCheckOut, value, () =>
                {
                    // With hourly pricing the text shows rounded hours since the start. Otherwise
                    // it counts days between the two calendar dates, ignoring times, and leaves
                    // the text empty when that count is zero or negative.
                    PeriodoHospedagemToText = DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor ? 
                        string.Format("Resumo do período: {0} hora(s).", HelperDate.QuantasHorasEntreDatasArredondado(DataHoraCheckOut, Hospedagem.DataInicialHospedagem)) : 
                        (HelperDate.QuantosDiasEntreDatas(DataHoraCheckOut.Date, Hospedagem.DataInicialHospedagem.Date) > 0 ? string.Format("Resumo do período: {0} dia(s).", HelperDate.QuantosDiasEntreDatas(DataHoraCheckOut.Date, Hospedagem.DataInicialHospedagem.Date)) : string.Empty);
                });
            }
        }

        public string PeriodoHospedagemToText
        {
            get { return GetProperty(() => PeriodoHospedagemToText); }
            set { SetProperty(() => PeriodoHospedagemToText, value); }
        }

        /// <summary>
        /// Sums the non-cancelled lodging items and every room-consumption line. Example: items of
        /// 50 and 20, with the 20 cancelled, plus a minibar line of 2 x 5 = 10 gives 60.
        /// </summary>
        public void TotalizarItensConsumidos()
        {
            TotalItensConsumidos = Hospedagem.Itens.Where(x => !x.Cancelado).Sum(x => x.Total) + ProdutosConsumidosQuartoViewModel.Itens.Sum(x => x.Total);
            
            // TotalGeral and TotalSerPago are computed getters with no stored value, so the view
            // learns of their change only through this explicit notification.
            RaisePropertiesChanged(() => TotalGeral, () => TotalSerPago);
        }

        public decimal TotalItensConsumidos
        {
            get { return GetProperty(() => TotalItensConsumidos); }
            set { SetProperty(() => TotalItensConsumidos, value); }
        }

        /// <summary>
        /// Consumption plus the stay charge; with 60 consumed and TotalDiaria 300 this gives 360.
        /// </summary>
        public decimal TotalGeral
        {
            get { return TotalItensConsumidos + Hospedagem.TotalDiaria; }
        }

        /// <summary>
        /// Subtracts the prepayment with no lower bound: 360 with 100 prepaid gives 260, and a
        /// prepayment above the total gives a negative amount.
        /// </summary>
        public decimal TotalSerPago
        {
            get { return TotalItensConsumidos + Hospedagem.TotalDiaria - Hospedagem.TotalPrePagamento; }
        }
        
        /// <summary>
        /// Rebuilt by each Preencher call; every line is subscribed to ViewModelOnPropertyChanged
        /// through ObterHospedesViewModel.
        /// </summary>
        public Lista<ProdutosConsumidosQuartoViewModel> ProdutosConsumidosQuartoViewModel
        {
            get { return GetProperty(() => ProdutosConsumidosQuartoViewModel); }
            set { SetProperty(() => ProdutosConsumidosQuartoViewModel, value); }
        }

        /// <summary>
        /// Hands the current consumption lines to the hosting PainelDireitoHospedagem, which does
        /// the generation; the second argument is passed as false.
        /// </summary>
        public async Task GerarDavOs()
        {
            await _seletorDireito.Get<PainelDireitoHospedagem>().GerarDavOs(ProdutosConsumidosQuartoViewModel.Itens, false);
        }

        /// <summary>
        /// Runs only after the user confirms. Every check below reads a copy fetched fresh from the
        /// service rather than the panel's Hospedagem.
        /// </summary>
        public async Task FinalizarHospedagemSetarAguardandoLimpeza()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja finalizar a hospedagem?") ==
                MessageBoxResult.Yes)
            {
                // Fresh copy, so items billed or added elsewhere since the panel was filled are
                // taken into account.
                var hospedagemAtualizada =
                    await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));

                //verificar se tem itens sem faturar antes de finalizar (card 566115)
                if (hospedagemAtualizada.Itens.Any())
                {
                    // Any remaining item on the fresh copy stops the check-out with a message, and
                    // nothing is saved.
                    DialogoFactory.MostrarDialogoConfirma("É necessário faturar as comandas pendentes antes de finalizar a hospedagem!");
                    return;
                }

                #region Gerar DAVOS automaticamente (card 566115)

                // A DavOsGerado of 0 means no DAV-OS exists yet; any other value skips generation
                // and goes straight to Finalizar.
                if (hospedagemAtualizada.DavOsGerado == 0)
                {
                    // With automatic generation off, the else branch asks the user and finalizes
                    // only if VerificarPermissao returns non-null for
                    // PermitirRealizarCheckOutSemDav; otherwise it ends silently.
                    if (DadosSistema.ConfiguracaoDto.Geral.GerarDavOsAutomaticamenteAoEfetuarCheckOut.Valor)
                    {
                        // Informational only; the flow continues after the message.
                        if (hospedagemAtualizada.TotalDescontoJaAplicado > 0)
                        {
                            DialogoFactory.MostrarDialogoConfirma(string.Format("Desconto já aplicado através do pré-pagamento R${0}.", hospedagemAtualizada.TotalDescontoJaAplicado.FormatarCampoValor(2,0,false)));
                        }

                        // The stay service becomes the service line of the DAV-OS, so a missing
                        // service or its null-object stops the check-out.
                        if (HelperObject.IsNull(hospedagemAtualizada.Servico) || HelperObject.Is<ProdutoServicoEmpresaDtoNull>(hospedagemAtualizada.Servico))
                        {
                            DialogoFactory.MostrarDialogoConfirma("Serviço não informado!");
                            return;
                        }

                        // Because of the ?. operator, a null guest list yields null, not 0, and
                        // passes this check; only an existing list in which no guest has a
                        // document stops here.
                        if (hospedagemAtualizada.Hospedes?.Count(x => !HelperString.IsNullOrEmpty(x.PessoaDocumento)) == 0)
                        {
                            DialogoFactory.MostrarDialogoConfirma("Adicione uma pessoa com documento para ser responsável pelo DAV-OS.");
                            return;
                        }

                        // Only guests with a document are offered; cancelling the dialog returns
                        // null and aborts with nothing saved.
                        var dialogoComboBox =  DialogoFactory.MostrarDialogoComboBox("Informe qual pessoa será responsável pelo documento:", "Pessoas",hospedagemAtualizada.Hospedes?.Where(x => !HelperString.IsNullOrEmpty(x.PessoaDocumento)), "PessoaNome", true);
                        if (HelperObject.IsNull(dialogoComboBox))
                            return;
                        
                        // The chosen guest is recorded as the person on every item and on the
                        // DAV-OS itself.
                        var pessoaResponsavelDavOs = _service.Canal((IHospedagemModuleService service) => service.ObterPessoa(dialogoComboBox));
                        #region Gerar novo DAV-OS automaticamente
                        // The logged-in company's person record, used as EmpresaMovimentacao on
                        // every item.
                        var pessoa = _service.Canal((IPessoaModuleService service) => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
                        var itensDto = new List<ItemDto>();

                        // Lines with zero quantity produce no item. This is a deferred query, so
                        // it is evaluated again when it is used for ItensConsumidosNoQuarto
                        // further down.
                        var itensConsumidosQuarto = ProdutosConsumidosQuartoViewModel.Itens.Where(x => x.ProdutosConsumidosQuarto.QuantidadeConsumida > 0);

                        if (itensConsumidosQuarto.Any())
                        {
                            foreach (var consumidosQuartoDto in itensConsumidosQuarto)
                            {
                                // Looked up only to obtain the stock Id of the first matching
                                // product record.
                                var produto = _service.Canal((IProdutoServicoModuleService service) => service.ObterProdutoServicoEmpresaPorId(consumidosQuartoDto.ProdutosConsumidosQuarto.ProdutoReferencia));

                                // QuantidadeInformada stays 1 while the consumed amount travels in
                                // Estoque.Quantidade; the unit price comes from the panel line.
                                var item = new ItemDto
                                {
                                    ProdutoServicoEmpresaReferencia = consumidosQuartoDto.ProdutosConsumidosQuarto.ProdutoReferencia,
                                    QuantidadeInformada = 1,
                                    Estoque = new EstoqueDto { Id = produto.FirstOrDefault().ProdutoEmpresa.Estoque.Id, Quantidade = consumidosQuartoDto.ProdutosConsumidosQuarto.QuantidadeConsumida},
                                    EmpresaMovimentacao = pessoa,
                                    PrecoUnitarioInformado = consumidosQuartoDto.PrecoUnitario,
                                    PessoaMovimentacao = pessoaResponsavelDavOs,
                                    TipoMovimentacao = TipoMovimentacao.Saida,
                                    CalculadoPeloSistema = true,
                                    DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia
                                };

                                // Each item is created on the server. A null-object result ends
                                // the whole check-out without a message, after any earlier items
                                // were already created.
                                var itemDto = _service.Canal((IMovimentacaoSaidaModuleService service) => service.CriarItemMovimentacao(item)).Result;
                                if(HelperObject.Is<ItemDtoNull>(itemDto))
                                    return;
                                // Items are numbered from 1 in the order they are added; two
                                // minibar items get 1 and 2, and the service line then gets 3.
                                itemDto.Numero = itensDto.Count + 1;
                                itensDto.Add(itemDto);
                            }
                        }

                        // The prepayment counts as a discount only when the global flag is on and
                        // 0 < prepayment < TotalDiaria. Example: 100 prepaid against 300 gives
                        // 100, while 300 prepaid against 300 gives 0.
                        var valorDesconto = (DadosSistema.UtilizarPrePagoComoDescontoHospedagem && hospedagemAtualizada.TotalPrePagamento > 0 && hospedagemAtualizada.TotalPrePagamento < hospedagemAtualizada.TotalDiaria) ? hospedagemAtualizada.TotalPrePagamento : 0;

                        // Priced as the sum of ValoresDiaria. The typed discount is what remains
                        // after the discount already applied, floored at 0: a discount of 100 with
                        // 40 already applied gives 60, and with 150 already applied gives 0.
                        var servico = new ItemDto
                        {
                            ProdutoServicoEmpresaReferencia = hospedagemAtualizada.Servico.Id,
                            QuantidadeInformada = 1,
                            EmpresaMovimentacao = pessoa,
                            PessoaMovimentacao = pessoaResponsavelDavOs,
                            Quantidade = 1,
                            PrecoUnitarioInformado = hospedagemAtualizada.ValoresDiaria.Sum(x => x.Valor),
                            TipoMovimentacao = TipoMovimentacao.Saida,
                            CalculadoPeloSistema = true,
                            DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                            DescontoDigitado = (valorDesconto- hospedagemAtualizada.TotalDescontoJaAplicado) < 0 ? 0 : (valorDesconto - hospedagemAtualizada.TotalDescontoJaAplicado)
                        };

                        // Recording the applied discount on the lodging lets a later generation
                        // subtract it through TotalDescontoJaAplicado; a zero discount leaves the
                        // stored value unchanged.
                        if (valorDesconto > 0)
                        {
                            hospedagemAtualizada.TotalDescontoJaAplicado = valorDesconto;
                        }

                        var itemServico = _service.Canal((IMovimentacaoSaidaModuleService service) => service.CriarItemMovimentacao(servico)).Result;
                        if (HelperObject.Is<ItemDtoNull>(itemServico))
                            return;
                        itemServico.Numero = itensDto.Count + 1;
                        itensDto.Add(itemServico);

                        // The lodging, the numbered items and the responsible person go to the
                        // server in one call, which returns the DAV-OS with its number and Id.
                        var davos = await _service.Canal((IHospedagemModuleService service) => service.GerarDavOsHospedagem(hospedagemAtualizada, itensDto, pessoaResponsavelDavOs));

                        #endregion Gerar DAV-OS automaticamente

                        #region Atualiza DAV-OS na hospedagem
                        // After this DavOsGerado is non-zero, which is the value the earlier check
                        // reads to skip generation next time.
                        hospedagemAtualizada.DavOsGerado = davos.Numero;
                        hospedagemAtualizada.DavOsReferencia = davos.Id;

                        // The history starts from the list held by the panel's Hospedagem. The new
                        // entry keeps the current situation and has IsCheckOut false, since the
                        // status changes only in Finalizar.
                        var historico = new Lista<HistoricoHospedagemDto>();
                        historico.Adicionar(Hospedagem.HistoricoHospedagem);
                        historico.Adicionar(
                            new HistoricoHospedagemDto
                            {
                                DataHora = DateTime.Now,
                                Usuario = string.Format("{0}", DadosSistema.NomeUsuario),
                                Titulo = string.Format("Gerado DAV-OS número {0} automaticamente pelo check-out", davos.Numero),
                                NovaSituacaoQuarto = new SituacaoHospedagemDto
                                {
                                    Codigo = Hospedagem.SituacaoHospedagem.Codigo,
                                    Descricao = Hospedagem.SituacaoHospedagem.Descricao,
                                    Cor = Hospedagem.SituacaoHospedagem.Cor
                                },
                                IsCheckOut = false
                            });

                        hospedagemAtualizada.HistoricoHospedagem = historico.Itens;
                        // Saves only the lines with a quantity above zero.
                        hospedagemAtualizada.ItensConsumidosNoQuarto = itensConsumidosQuarto.Select(x => x.ProdutosConsumidosQuarto);
                        // Saved before Finalizar so that Finalizar works on the copy returned by
                        // the server, which already carries the DAV-OS link.
                        hospedagemAtualizada = await Otus.Infraestrutura.Models.DadosSistema.GetService().Canal((IHospedagemModuleService x) => x.AtualizarHospedagem(hospedagemAtualizada));

                        #endregion Atualiza DAV-OS na hospedagem

                        // Status change, save and panel refresh happen in Finalizar on the copy
                        // just saved.
                        await Finalizar(hospedagemAtualizada);
                    }
                    else
                    {
                        if (DialogoFactory.MostrarDialogoSimNao("Essa hospedagem não gerou DAV-OS, deseja continuar?") == MessageBoxResult.Yes)
                        {
                            if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<Hospedagem, PermitirRealizarCheckOutSemDav>() != null)
                                await Finalizar(hospedagemAtualizada);
                        }
                    }
                }
                else
                {
                    // A DAV-OS already exists, so no generation or confirmation is needed.
                    await Finalizar(hospedagemAtualizada);
                }

                #endregion Gerar DAVOS automaticamente
            }
        }

        /// <summary>
        /// Appends a history entry marked IsCheckOut true that records the previous status
        /// description and the awaiting-cleaning status. It then sets the situation code and the
        /// final date, saves, and refreshes the left panel using the returned copy.
        /// </summary>
        public async Task Finalizar(HospedagemDto hospedagemAtualizada)
        {
            // The status that every finalized lodging moves to.
            var situacaoQuarto = SituacoesQuartos.ObterPorCodigo((int)EnumHospedagem.AguardandoLimpeza);

            var historico = new Lista<HistoricoHospedagemDto>();
            historico.Adicionar(hospedagemAtualizada.HistoricoHospedagem);
            historico.Adicionar(
                new HistoricoHospedagemDto
                {
                    DataHora = DateTime.Now,
                    Usuario = string.Format("{0}", DadosSistema.NomeUsuario),
                    Titulo = "Alteração de status através do check-out",
                    NovaSituacaoQuarto = new SituacaoHospedagemDto
                    {
                        Codigo = situacaoQuarto.Codigo,
                        Descricao = situacaoQuarto.Descricao,
                        Cor = situacaoQuarto.Cor
                    },
                    SituacaoAntiga = hospedagemAtualizada.SituacaoHospedagem.Descricao,
                    IsCheckOut = true  //card 612120
                });

            hospedagemAtualizada.HistoricoHospedagem = historico.Itens;
            // Only Codigo is changed on the existing situation object; its other fields keep their
            // previous values.
            hospedagemAtualizada.SituacaoHospedagem.Codigo = situacaoQuarto.Codigo;
            // The end date is the panel's check-out time as picked or edited, not the moment of
            // saving.
            hospedagemAtualizada.DataFinalHospedagem = DataHoraCheckOut;
            // Unlike the DAV-OS path, this saves every line, including lines with zero quantity.
            hospedagemAtualizada.ItensConsumidosNoQuarto = ProdutosConsumidosQuartoViewModel.Itens.Select(x => x.ProdutosConsumidosQuarto);
            hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.AtualizarHospedagem(hospedagemAtualizada));

            AtualizarPainelEsquerdo(hospedagemAtualizada);
        }

        /// <summary>
        /// Goes back without saving anything.
        /// </summary>
        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// Called after a successful save with the server's copy. The list search is rerun in both
        /// branches, and the map is patched with that copy only when the map is showing.
        /// </summary>
        public void AtualizarPainelEsquerdo(HospedagemDto hospedagemDto)
        {
            //Verificar se o paienl esquerdo esta carregando o mapa dos quartos
            if(HelperObject.Is<PainelEsquerdoMapaQuartos>(_seletorEsquerdo.Painel))
            {
                //Mostrar o painel de consulta de quartos
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute((int)EnumAtualizarConsultaQuarto.Todos);
                //Atualiar as informações do quarto, edição in loco somente no mapa
                _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().Atualizar(hospedagemDto);
            }
            else
            {
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute((int)EnumAtualizarConsultaQuarto.Todos);
            }

            // Closing this panel is the last step, so the user returns to the previous right panel
            // only after the left side is refreshed.
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// Fetches the lodging before showing the loader. Errors are shown as a message, and the
        /// finally block hides the loader even when the fetch failed before it appeared.
        /// </summary>
        private async Task ImprimirExtratoHospedagem()
        {
            try
            {
                var hospedagemAtualizada =
                    await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));

                LoaderProcessoService.MostrarLoader("Imprimindo extrato da hospedagem...");

                // The configuration flag picks the 40-column report or the full layout; the same
                // choice is made in every print method.
                if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                {
                    var impresso = new ExtratoHospedagem40Colunas(hospedagemAtualizada);
                    impresso.Processar().ShowPreviewDialog();
                }
                else
                {
                    var impresso = new ExtratoHospedagem(hospedagemAtualizada);
                    impresso.Processar().ShowPreviewDialog();
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Needs only a real, non-null lodging; the lodging status does not matter.
        /// </summary>
        private bool PodeImprimirExtratoHospedagem()
        {
            return Hospedagem != null && HelperObject.IsNot<HospedagemDtoNull>(Hospedagem);
        }

        /// <summary>
        /// An empty reference returns the null-object without calling the service, so the reports
        /// always receive a PessoaDto instance.
        /// </summary>
        private PessoaDto ObterPessoa(string pessoaReferencia)
        {
            if (pessoaReferencia.IsEmpty())
            {
                return new PessoaDtoNull();
            }

            return DadosSistema.GetService().Canal((IPessoaModuleService service) => service.ObterPessoaPorId(pessoaReferencia));
        }

        /// <summary>
        /// Entry point that loads the panel. Hospedagem is assigned first because the
        /// DataHoraCheckOut setter and the totals read it.
        /// </summary>
        public void Preencher(HospedagemDto hospedagemDto)
        {
            Hospedagem = hospedagemDto;
            ProdutosConsumidosQuartoViewModel = new Lista<ProdutosConsumidosQuartoViewModel>();

            // Takes the groupings on the left list panel whose linked rooms include this room and
            // flattens their products; a product that appears in two matching groupings yields two
            // lines.
            var produtosServicos = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().AgrupamentosQuartos.Itens.Where(x => x.QuartosVinculados.Contains(hospedagemDto.Quarto)).SelectMany(y => y.Itens);

            if (produtosServicos.Any())
            {
                foreach (var produtoServicoEmpresaDto in produtosServicos)
                {
                    var produtoConsumido = new ProdutosConsumidosQuartoDto
                    {
                        ProdutoCodigo = produtoServicoEmpresaDto.ProdutoServico.CodigoInterno,
                        ProdutoDescricao = produtoServicoEmpresaDto.ProdutoServico.Descricao,
                        ProdutoReferencia = produtoServicoEmpresaDto.Id,
                        QuantidadeConsumida = hospedagemDto?.ItensConsumidosNoQuarto?.FirstOrDefault(
                                x => x.ProdutoReferencia.Equals(produtoServicoEmpresaDto.Id))?.QuantidadeConsumida ?? 0,
                        PrecoUnitario = produtoServicoEmpresaDto.Preco.PrecoVendaVigente
                    };

                    // Each line is added already subscribed to quantity changes.
                    ProdutosConsumidosQuartoViewModel.Adicionar(ObterHospedesViewModel(produtoConsumido));
                }
            }
            // Defaults to the forecast check-out time unless it has passed; with a forecast of
            // 12:00 and a current time of 14:00 it uses 14:00. The setter also fills in
            // PeriodoHospedagemToText.
            DataHoraCheckOut = (Hospedagem.DataPrevisaoCheckOut < DateTime.Now ? DateTime.Now : Hospedagem.DataPrevisaoCheckOut);
            Titulo = string.Format("Realizar check-out do quarto {0}", Hospedagem.Quarto);

            // Fills the totals once; after this they are kept current by the quantity-change
            // handler.
            TotalizarItensConsumidos();
        }

        /// <summary>
        /// The subscription made here is what makes quantity edits on a line update the panel
        /// totals.
        /// </summary>
        private ProdutosConsumidosQuartoViewModel ObterHospedesViewModel(ProdutosConsumidosQuartoDto produtoConsumido)
        {
            var produtosConsumidosQuartoViewModel = new ProdutosConsumidosQuartoViewModel(produtoConsumido);

            produtosConsumidosQuartoViewModel.PropertyChanged += ViewModelOnPropertyChanged;

            return produtosConsumidosQuartoViewModel;
        }

        /// <summary>
        /// Reacts only to QuantidadeConsumida: it recalculates prices on every line, not just the
        /// one that changed, and then recomputes the totals.
        /// </summary>
        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName.Equals("QuantidadeConsumida"))
            {
                ProdutosConsumidosQuartoViewModel.Itens.ForEach(x => x.RecalcularPrecos());

                TotalizarItensConsumidos();
            }
        }

        /// <summary>
        /// Checks only the first guest's Comanda. When it is 0, or the guest list is empty
        /// (FirstOrDefault on int gives 0), the without-client report is printed and the method
        /// returns; otherwise the user picks a comanda.
        /// </summary>
        private async Task ImprimirDemonstrativoConsumo()
        {
            try
            {
                var hospedagemAtualizada =
                    await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));

                if (hospedagemAtualizada.Hospedes.Select(x => x.Comanda).FirstOrDefault() == 0)
                {
                    LoaderProcessoService.MostrarLoader("Imprimindo demonstrativo consumo...");

                    if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                    {
                        new DemonstrativoConsumoSemCliente40Colunas(hospedagemAtualizada).Processar().ShowPreviewDialog();
                    }
                    else
                    {
                        new DemonstrativoConsumoSemCliente(hospedagemAtualizada).Processar().ShowPreviewDialog();
                    }
                    return;
                }

                // Cancelling returns early, and the finally block still hides the loader.
                var dialogoComboBox = DialogoFactory.MostrarDialogoComboBox("Informe de qual comanda você deseja obter o demonstrativo de consumo", "Comandas", hospedagemAtualizada.Hospedes, "Comanda", true);

                if(HelperObject.IsNull(dialogoComboBox))
                    return;

                // The selected guest's person, or the null-object when the guest has no reference,
                // goes into the report together with the chosen comanda.
                var pessoaReservaAntecipado = ObterPessoa(dialogoComboBox.PessoaReferencia);
                LoaderProcessoService.MostrarLoader("Imprimindo demonstrativo consumo...");

                if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                {
                    new DemonstrativoConsumo40Colunas(hospedagemAtualizada, pessoaReservaAntecipado, dialogoComboBox.Comanda).Processar().ShowPreviewDialog();
                }
                else
                {
                    new DemonstrativoConsumo(hospedagemAtualizada, pessoaReservaAntecipado, dialogoComboBox.Comanda).Processar().ShowPreviewDialog();
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Disabled while hourly pricing is configured, whatever the lodging's state.
        /// </summary>
        private bool PodeImprimirDemonstrativoConsumo()
        {
            return Hospedagem != null && HelperObject.IsNot<HospedagemDtoNull>(Hospedagem) && !DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor;
        }

        /// <summary>
        /// Shows the loader before the fetch, unlike the extract; prints every comanda together, so
        /// no selection dialog is shown.
        /// </summary>
        private async Task ImprimirDemonstrativoConsumoCompleto()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo demonstrativo consumo...");
                var hospedagemAtualizada =
                    await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));

                if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                {
                    new DemonstrativoConsumoTodasComandas40Colunas(hospedagemAtualizada).Processar().ShowPreviewDialog();
                }
                else
                {
                    new DemonstrativoConsumoTodasComandas(hospedagemAtualizada).Processar().ShowPreviewDialog();
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Requires at least one guest with a comanda above 0 and daily pricing; Hospedes is read
        /// without a null check.
        /// </summary>
        private bool PodeImprimirDemonstrativoConsumoCompleto()
        {
            if (Hospedagem != null && HelperObject.IsNot<HospedagemDtoNull>(Hospedagem) && Hospedagem.Hospedes.Any(x=> x.Comanda > 0))
                return !DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor;
            return false;
        }

        /// <summary>
        /// Same pattern as the extract: fetch, preview in the configured layout, report errors in a
        /// dialog and hide the loader at the end.
        /// </summary>
        private async Task ImprimirResumo()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo resumo da hospedagem...");

                var hospedagemAtualizada =
                    await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));

                if (DadosSistema.ConfiguracaoDto.Geral.UsarImpresso40ColunasHospedagens.Valor)
                {
                    var impresso = new ResumoHospedagem40Colunas(hospedagemAtualizada);
                    impresso.Processar().ShowPreviewDialog();
                }
                else
                {
                    var impresso = new ResumoHospedagem(hospedagemAtualizada);
                    impresso.Processar().ShowPreviewDialog();
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Same condition as the extract: any real, non-null lodging.
        /// </summary>
        private bool PodeImprimirResumo()
        {
            return Hospedagem != null && HelperObject.IsNot<HospedagemDtoNull>(Hospedagem);
        }

        /// <summary>
        /// The panel keeps no resources between showings, so loading and unloading do nothing.
        /// </summary>
        public void Load()
        {
        }
        public void UnLoad()
        {
        }

        /// <summary>
        /// The panel never blocks navigation back; unsaved quantity edits are simply left behind.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        #region Comandos

        /// <summary>
        /// Assigned once in the constructor. F7Command is bound to the finalize flow, and
        /// GerarDavOsCommand is always executable.
        /// </summary>
        public ICommand FecharCommand { get; set; }
        public ICommand ImprimirExtratoHospedagemCommand { get; set; }
        public ICommand ImprimirDemonstrativoConsumoCommand { get; set; }
        public ICommand ImprimirDemonstrativoConsumoCompletoCommand { get; set; }
        public ICommand ImprimirResumoCommand { get; set; }
        public ICommand F7Command { get; set; }
        public ICommand GerarDavOsCommand { get; set; }

        #endregion Comandos
    }
}
