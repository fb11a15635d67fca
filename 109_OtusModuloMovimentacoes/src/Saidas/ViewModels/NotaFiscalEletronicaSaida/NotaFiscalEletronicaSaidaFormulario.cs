/*
 * Runs the form for an outgoing electronic invoice movement. It builds the tab set around the
 * shared movement `Dto`, reacts to property changes on the principal view model, and imports
 * selected movements into the current one. Control enters the import path through callbacks handed
 * to the general-information view model. An administrator selecting only non-delivery
 * `VendaNormal` movements is sent to a partial-import view; any other selection is merged by a
 * service call whose result is pushed into the tabs. For devolution notes, the import chains two
 * navigations, a relation-import view and then a CFOP relation view. Each one is answered through
 * a one-shot event subscription kept in a field and also released in `Dispose`.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Main.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.View.Controls;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Modulo.Movimentacoes.Events;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Interfaces;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
    /// <summary>
    /// The three type arguments pick the view models the base form uses for the document itself,
    /// for its product/service totalization and for its volume/vehicle transport data.
    /// </summary>
    public class NotaFiscalEletronicaSaidaFormulario : MovimentacaoSaidaTransporteFormulario<
        NotaFiscalEletronicaSaidaViewModel,
        DocumentoFiscalTotalizacaoProdutoServicoViewModel,
        TransporteVolumesVeiculoViewModel     >
    {
        /// <summary>
        /// Takes navigation parameters and a view name. It opens the partial-import,
        /// relation-import and CFOP relation views.
        /// </summary>
        private readonly Action<NavigationParameters, string> _navegarView;
        /// <summary>
        /// Source of the `GravouRelacaoImportacaoEvent` and `GravouRelacaoCfopsEvent` that answer
        /// the views opened through `_navegarView`.
        /// </summary>
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Not readonly because `AdicionarAbas` assigns it during construction. It must exist
        /// before `OnObterMovimentacaoCalculada` runs, since the override refreshes it.
        /// </summary>
        private ObservacaoDocumentoFiscalViewModel _dadosAdicionais;
        private readonly InformacoesGeraisNotaFiscalEletronicaViewModel _informacoesGeraisViewModel;
        /// <summary>
        /// Keeps the price-type dialog to one appearance per form instance. Nothing resets it, so
        /// later switches between natures never ask again.
        /// </summary>
        private bool _solicitouTipoPreco;
        /// <summary>
        /// Each handle is disposed inside its own handler, so the subscription fires once.
        /// `Dispose` also releases it in case the form closes while the related view is still open.
        /// </summary>
        private IDisposable _disposableGravouRelacaoCfopsEvent;
        private IDisposable _disposableGravouRelacaoImportacaoEvent;

        /// <summary>
        /// Builds the general-information view model first, because `AdicionarAbas` wraps it in a
        /// tab. Then it creates the tabs, checks imported products on the incoming DTO, and fills
        /// the additional-data view from `Dto`.
        /// </summary>
        public NotaFiscalEletronicaSaidaFormulario(MovimentacaoDto dto,
            IWService service,
            IAutenticacaoService autenticacaoService,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ISelecaoCommandParameter, Action> navegarEstoque,
            Action<NavigationParameters, string> navegarView,
            IEventPublisher eventPublisher,
            NavigationBase navigationBase)
            : base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navigationBase)
        {
            _navegarView = navegarView;
            _eventPublisher = eventPublisher;
            // Hands over three callbacks. `ReferenciarMovimentacoes` performs the import,
            // `ValidarMovimentacoesSelecionadasParaReferenciar` screens a selection, and `Validar`
            // toggles reference validation on the tabs.
            _informacoesGeraisViewModel = new InformacoesGeraisNotaFiscalEletronicaViewModel(Dto,
                ReferenciarMovimentacoes,
                ValidarMovimentacoesSelecionadasParaReferenciar,
                validar: Validar);

            // Getter-only, so it keeps the payment view model present at construction time.
            Pagamento = PagamentoViewModel;
            AdicionarAbas();
            ItensImportacao.VerificarProdutosImportados(dto);
            _dadosAdicionais.UpdateModel(Dto);
        }

        /// <summary>
        /// Fixes the initial tab order: header, general info, items, totals, payment, additional
        /// data, pickup and agricultural data. The delivery and export tabs are inserted later, on
        /// demand.
        /// </summary>
        private void AdicionarAbas()
        {
            // Assigned before the tabs and before `OnObterMovimentacaoCalculada`, whose override
            // calls `UpdateModel` on this field.
            _dadosAdicionais = new ObservacaoDocumentoFiscalViewModel(Dto);
            AdicionarProjetarAbas(new CabecalhoAbaViewModel(PrincipalViewModel),
                new InformacoesGeraisAbaViewModel(_informacoesGeraisViewModel),
                new ItensAbaViewModel(ItensViewModel),
                new TotalizacaoAbaViewModel(TotalizacaoViewModel),
                new PagamentoAbaViewModel(PagamentoViewModel),
                new DadosAdicionaisAbaViewModel(_dadosAdicionais),
                new NotaFiscalEletronicaSaidaRetiradaAbaViewModel(new NotaFiscalEletronicaSaidaRetiradaViewModel(Dto.DadosRetirada)),
                new DadosAgropecuariosAbaViewModel(new NotaFiscalEletronicaAgropecuarioViewModel(Dto.DadosAgropecuarios)));

            OnObterMovimentacaoCalculada();
        }

        public PagamentoViewModel Pagamento { get; }

        /// <summary>
        /// On a person change, any existing delivery tab is disposed and removed, so at most one
        /// exists. A new one is built only when the person has a delivery address.
        /// </summary>
        public override void PrincipalViewModelOnAlterouPessoaEvent(object sender, PessoaDto pessoaDto)
        {
            base.PrincipalViewModelOnAlterouPessoaEvent(sender, pessoaDto);
            var aba = Abas.FirstOrDefault(x => x is NotaFiscalEletronicaSaidaEntregaAbaViewModel);

            if (aba != null)
            {
                aba.Dispose();
                RemoverAba(aba);
            }

            // A person whose delivery address is the null-object type gets a null-object
            // `DadosEntrega` on the movement, and no delivery tab is added.
            if (pessoaDto.EnderecoEntrega.Is<EnderecoDtoNull>())
            {
                Dto.DadosEntrega = new DadosEntregaDtoNull();
                return;
            }

            var dadosEntregaAbaViewModel =
                new NotaFiscalEletronicaSaidaEntregaAbaViewModel(
                    new NotaFiscalEletronicaSaidaEntregaViewModel(Dto.DadosEntrega, pessoaDto));
            // Projected before insertion, as the export tab is.
            dadosEntregaAbaViewModel.ViewModel.ProjectedAsViewModel();
            InserirAba(dadosEntregaAbaViewModel);
        }

        /// <summary>
        /// Refreshes the additional-data view after each recalculation so it reflects the
        /// recalculated `Dto`.
        /// </summary>
        public override void OnObterMovimentacaoCalculada()
        {
            base.OnObterMovimentacaoCalculada();
            _dadosAdicionais.UpdateModel(Dto);
        }

        /// <summary>
        /// Handles three properties. A nature-of-operation change toggles the export tab and sets
        /// the price type. A finality change retotals payment and updates reference validation. A
        /// person-detail change refreshes two indicators on the general-info view model.
        /// </summary>
        protected override void PrincipalViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.PrincipalViewModelOnPropertyChanged(sender, propertyChangedEventArgs);

            if (propertyChangedEventArgs.PropertyName.Equals(nameof(PrincipalViewModel.NaturezasOperacao)))
            {
                // Only the export base nature keeps an export tab. Any other nature removes it.
                if (Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.Exportacao)
                {
                    AdicionarAbaExportacao();
                }
                else
                {
                    RemoverAbaExportacao();
                }

                // The transfer and inspection-style base natures listed here are the ones where
                // manually entered items need a chosen price type. Every other nature uses
                // `Venda`.
                if (Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.FiscalizacaoDoMinisterioDaFazenda ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.TransferenciaFilialOuMatriz ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.TransferenciaEntreFiliais ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.TransferenciaEntreMatrizes ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.TransferenciaDeCargaAVenda ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.TransferenciaDeCilindro ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.TransferenciaNFAvulsaFisica ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.TransferenciaNFAvulsaReparo ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.TransferenciaNFAvulsaRetorno ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.TransferenciaSimplesRemessa ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.TransferenciaSimplesVasilhame ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.TransferenciaDeDependencia
                    || Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.TransferenciaSimplesSimbolico ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.TransferenciaDeEmpresa ||
                    Dto.NaturezaOperacao.TipoBaseNaturezaOperacao ==
                    TipoBaseNaturezaOperacao.FiscalizacaoTransferenciaEntreParcerias)
                {
                    // After the first answer, later changes to another listed nature keep whatever
                    // `TipoPreco` currently holds.
                    if(_solicitouTipoPreco) return;

                    // Offers every `TipoPrecoTransferencia` value as a key/value pair. The dialog
                    // displays the `Key` member.
                    var listaTipos = HelperEnum.ObterParDeValores<TipoPrecoTransferencia>();

                    var par = DialogoFactory.MostrarDialogoComboBox("Qual preço utilizar nos itens lançados manualmente?",
                        "Preço dos itens",
                        listaTipos,
                        nameof(KeyValuePair<string,TipoPrecoTransferencia>.Key));
                    // An `Indefinido` answer is stored as `Transferencia`. Any other answer is
                    // stored unchanged.
                    Dto.TipoPreco = par.Value == TipoPrecoTransferencia.Indefinido ? TipoPrecoTransferencia.Transferencia : par.Value;
                    _solicitouTipoPreco = true;
                }
                else
                {
                    Dto.TipoPreco = TipoPrecoTransferencia.Venda;
                }
            }
            else if (propertyChangedEventArgs.PropertyName.Equals(nameof(PrincipalViewModel.FinalidadesEmissao)))
            {
                // Null-conditional because the payment view model may not exist when this event
                // fires.
                PagamentoViewModel?.Totalizar();

                // Reference validation is required only when the finality is devolution or
                // complementary and no fiscal documents are referenced yet. For example, a
                // devolution with zero referenced documents gives true, while the same devolution
                // with one referenced document, or a normal note, gives false.
                foreach (var abaViewModelBase in Abas.Where(a => a.ViewModel.Is<MovimentacoesReferenciadaViewModel>()))
                {
                    abaViewModelBase.ViewModel.To<MovimentacoesReferenciadaViewModel>()
                        .SetarValidarMovimentaçõesReferenciadas((Dto.FinalidadeEmissaoNfe.Codigo == (int)FinalidadeEmissaoMovimentacaoSaida.NotaFiscalDevolucao
                                                                 || Dto.FinalidadeEmissaoNfe.Codigo == (int)FinalidadeEmissaoMovimentacaoSaida.NotaFiscalComplementar)
                                                                && !Dto.DocumentosFiscaisReferenciados.Any());
                }
                // Returns here, so the person-detail branch cannot also run for this event.
                _informacoesGeraisViewModel.PrincipalViewModelOnAlterouFinalidadeEmissao();
                return;
            }
            else if (propertyChangedEventArgs.PropertyName.Equals(nameof(PrincipalViewModel.PessoaDetalheViewModel)))
            {
                // Null-conditional because the base constructor may raise property changes before
                // `_informacoesGeraisViewModel` is assigned.
                _informacoesGeraisViewModel?.AtualizarIndicadorOperacao();
                _informacoesGeraisViewModel?.AtualizarIndicadorPresencaComprador();
            }
        }

        /// <summary>
        /// Removes any existing export tab first, so repeated selection of an export nature never
        /// stacks duplicate tabs.
        /// </summary>
        private void AdicionarAbaExportacao()
        {
            RemoverAbaExportacao();
            var viewModel =
                new NotaFiscalEletronicaSaidaExportacaoAbaViewModel(new NotaFiscalEletronicaSaidaExportacaoViewModel(Dto));
            viewModel.ViewModel.ProjectedAsViewModel();
            InserirAba(viewModel);
        }

        private void RemoverAbaExportacao()
        {
            RemoverAba(Abas.FirstOrDefault(x => x is NotaFiscalEletronicaSaidaExportacaoAbaViewModel));
        }

        #region Importação

        /// <summary>
        /// An administrator whose selection is entirely non-delivery `VendaNormal` goes to the
        /// partial-import view. Because `All` is true on an empty sequence, an empty selection by
        /// an administrator also takes that path. The catch only sees exceptions raised before each
        /// import method's first await, because both are async void.
        /// </summary>
        private void ReferenciarMovimentacoes(IEnumerable<MovimentacaoBaseDto> movimentacoes)
        {
            try
            {
                if (DadosSistema.IsAdministrador && movimentacoes.All(x => x.Tipo == TipoMovimentacao.VendaNormal) &&
                    movimentacoes.All(x => x.IsDelivery == false))
                {
                    ImportarDav(movimentacoes);
                }
                else
                {
                    ImportarMovimentacoes(movimentacoes);
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        private async void ImportarDav(IEnumerable<MovimentacaoBaseDto> movimentacoes)
        {
            // Serializes the form on a worker thread. The partial-import view then receives that
            // snapshot and a callback that applies what it imports.
            var dto = await Task.Run(() => ToDto<MovimentacaoDto>());
            _navegarView.Invoke(new NavigationParameters
            {
                { "MovimentacoesSelecionadas", movimentacoes },
                { "MovimentacaoDto", dto },
                { "AdicionarMovimentacaoImportada", new Action<MovimentacaoDto>(AdicionarMovimentacaoImportada) }
            }, "ImportacaoParcialFichaView");
        }

        private async void ImportarMovimentacoes(IEnumerable<MovimentacaoBaseDto> movimentacoes)
        {
            // The loader stays visible until the service call finishes. It is hidden in the
            // continuation whether or not the call faulted.
            LoaderProcessoService.MostrarLoader("Importando movimentações");

            // Sends the current form DTO and the ids of the selected movements. The service
            // returns a merged `MovimentacaoDto`.
            await Service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(
                    service => service.ImportarMovimentacoesParaDto(
                        ToDto<MovimentacaoDto>(), movimentacoes.Select(x => x.Id).ToArray()))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();
                    // A faulted call only shows the exception. Otherwise the result is applied on
                    // the UI thread, because it touches the tabs.
                    if (task.IsFaulted)
                        HelperException.ShowLastException(task.Exception);
                    else
                        ThreadPrincipal.Executar(() =>
                        {
                            var importado = task.Result;
                            // A non-empty `Texto` on the result is shown to the user before the
                            // items are applied.
                            if (!string.IsNullOrEmpty(importado.Texto))
                                DialogoFactory.MostrarDialogoConfirma(importado.Texto);

                            try
                            {
                                // Takes the returned items beyond the count the form currently
                                // holds, computed before the import is applied. For example, a
                                // form with 3 items and a result with 5 yields the last 2 as new.
                                var newItens = importado.Itens.Skip(ToDto<MovimentacaoDto>().Itens.Count()).ToList();
                                AdicionarMovimentacaoImportada(importado);

                                ProcessarItens(importado, newItens);
                            }
                            catch (Exception ex)
                            {
                                HelperException.ShowLastException(ex);
                            }
                        });
                });
        }

        /// <summary>
        /// Pushes the imported DTO to every tab whose view model implements
        /// `IViewModelMovimentacaoReferenciada`. The partial-import view also calls this as its
        /// callback.
        /// </summary>
        private void AdicionarMovimentacaoImportada(MovimentacaoDto dto)
        {
            foreach (var abaViewModelBase in Abas
                .Where(a => a.ViewModel.Is<IViewModelMovimentacaoReferenciada>())
                .ToListEmptyWhenNull())
            {
                abaViewModelBase.ViewModel
                    .To<IViewModelMovimentacaoReferenciada>()
                    .SetarInformacoesMovimentacoesReferenciada(dto);
            }
        }

        private void ProcessarItens(MovimentacaoDto dto, IEnumerable<ItemDto> itensImportados)
        {
            // Only devolution notes route the new items through the relation-import view. Other
            // finalities just re-check the imported products.
            if (Dto.FinalidadeEmissaoNfe.Codigo == (int)FinalidadeEmissaoMovimentacaoSaida.NotaFiscalDevolucao)
            {
                _navegarView.Invoke(new NavigationParameters
                {
                    { "ID", Guid.NewGuid().ToString() },
                    { "Icone", new IconeTransferencia() },
                    { "dto", itensImportados }
                }, "RelacaoImportacaoView");
                // Subscribed after navigating. The handler disposes its own subscription first, so
                // a later publish of the same event is ignored.
                _disposableGravouRelacaoImportacaoEvent = _eventPublisher.GetEvent<GravouRelacaoImportacaoEvent>()
                    .Subscribe(@event =>
                    {
                        _disposableGravouRelacaoImportacaoEvent?.Dispose();
                        _disposableGravouRelacaoImportacaoEvent = null;
                        var original = dto.Itens.ToList();
                        var itensModificados = itensImportados.ToList();
                        var qtdItensIgnorar = itensModificados.Count;
                        // Keeps the items that preceded the import and replaces the imported tail
                        // with the items the view returned. For example, 5 items with 2 imported
                        // keep the first 3, then append the event's items.
                        dto.Itens = original.Take(original.Count - qtdItensIgnorar)
                            .Concat(@event.Itens)
                            .ToList();
                        // Only the items tab receives the rebuilt DTO here. Every step is
                        // null-conditional, so a missing items tab is skipped.
                        Abas.FirstOrDefault(a => a.ViewModel.Is<ItensMovimentacaoViewModel>())?.ViewModel
                            ?.To<ItensMovimentacaoViewModel>()
                            ?.SetarInformacoesMovimentacoesReferenciada(dto);
                        // CFOP mapping starts after the kept items, so only the returned items are
                        // grouped.
                        RelacionarCfops(dto, original.Count - qtdItensIgnorar);
                        ItensImportacao.VerificarProdutosImportados(dto);
                    });
            }
            else
            {
                ItensImportacao.VerificarProdutosImportados(dto);
            }
        }

        private void RelacionarCfops(MovimentacaoDto dto, int quantidadeItensIgnorarMapearCfop)
        {
            // Without view permission, the list is empty and no CFOP gets a correspondent.
            // Otherwise it blocks on page 1 of active relations with a page size of
            // `Int16.MaxValue` (32767).
            var relacaoCfopDevolucaoDtos = !DadosSistema.VerificarPermissao<RelacaoCfopDevolucao, Visualizar>()
          ? new List<RelacaoCfopDevolucaoDto>()
          : DadosSistema
             .GetService()
             .Canal<IRelacaoCfopDevolucaoModuleService, Task<PaginaEntityDto>>(
              service => service.PesquisarAtivosAsync(string.Empty, 1, Int16.MaxValue))
             .Result.Lista.OfType<RelacaoCfopDevolucaoDto>();

            // Groups the new items by CFOP code, using the tuple's value equality as the key.
            // Items with codes 10, 10 and 20 give two `ItemRelacaoCfop` entries.
            var itensRelacaoCfop = dto.Itens.Skip(quantidadeItensIgnorarMapearCfop)
                .Select(i => i.OperacaoFiscal)
                .GroupBy(op => new Tuple<int>(op.Cfop.Codigo), (key, group) => new ItemRelacaoCfop(key.Item1));

            var relacoesCfop = new List<ItemRelacaoCfop>();

            foreach (var itemRelacaoCfop in itensRelacaoCfop)
            {
                // Uses the destination fiscal operation of the first relation whose origin CFOP
                // matches. It is null when none matches.
                var operacaoFiscal = relacaoCfopDevolucaoDtos?.FirstOrDefault(x =>
                        x.OperacaoFiscalOrigem.Cfop.Codigo.Equals(itemRelacaoCfop.CodigoCfop))
                    ?.OperacaoFiscalDestino;
                itemRelacaoCfop.SetarOperacaoFiscalCorrespondente(operacaoFiscal);

                relacoesCfop.Add(itemRelacaoCfop);
            }

            _navegarView.Invoke(new NavigationParameters
            {
                { "ID", Guid.NewGuid().ToString() },
                { "Icone", new IconeCfop() },
                { "dto", relacoesCfop }
            }, "RelacaoCfopView");
            // Waits for the CFOP relation view to save. `AtualizarCfopItens` disposes this
            // subscription on its first call.
            _disposableGravouRelacaoCfopsEvent = _eventPublisher.GetEvent<GravouRelacaoCfopsEvent>()
                .Subscribe(@event => { AtualizarCfopItens(@event.RelacoesCfop); });
        }

        /// <summary>
        /// Applies each saved relation to every item in the form's `Dto` whose CFOP code matches,
        /// not just to the imported ones. It then recalculates the movement and regenerates payment
        /// as a single installment.
        /// </summary>
        private void AtualizarCfopItens(IEnumerable<RelacaoCfop> relacoesCfop)
        {
            _disposableGravouRelacaoCfopsEvent?.Dispose();
            _disposableGravouRelacaoCfopsEvent = null;

            foreach (RelacaoCfop relacaoCfop in relacoesCfop)
            {
                foreach (ItemDto movimentacaoItem in Dto.Itens.Where(
                             i => i.OperacaoFiscal.Cfop.Codigo == relacaoCfop.CodigoCfop))
                {
                    movimentacaoItem.OperacaoFiscal = relacaoCfop.OperacaoFiscalCorrespondente;
                }
            }

            ObterMovimentacaoCalculada();
            // The argument 1 requests one installment.
            PagamentoViewModel.GerarParcelasPorNumeroDeParcelasCommand.Execute(1);
        }

        /// <summary>
        /// Callback from the general-info view model. It sets the same reference-validation flag on
        /// every referenced-movements tab.
        /// </summary>
        private void Validar(bool validar)
        {
            foreach (var abaViewModelBase in Abas.Where(a => a.ViewModel.Is<MovimentacoesReferenciadaViewModel>()))
            {
                abaViewModelBase.ViewModel.To<MovimentacoesReferenciadaViewModel>()
                    .SetarValidarMovimentaçõesReferenciadas(validar);
            }
        }

        /// <summary>
        /// Throws if any selected movement matches none of the accepted cases. Those cases are: a
        /// note or front-store billing type that is `Concluido`, a sale type whose `PodeFaturarDav`
        /// is true, or a pre-sale whose `PodeFaturarPreVenda` is true. Any other type is always
        /// rejected. For example, a `Venda` with `PodeFaturarDav` false blocks the whole selection.
        /// </summary>
        private void ValidarMovimentacoesSelecionadasParaReferenciar(IEnumerable<MovimentacaoBaseDto> movimentacoesReferenciadas)
        {
            if (movimentacoesReferenciadas.Any(x =>
                    (x.Tipo != TipoMovimentacao.NotaFiscal ||
                     x.Tipo == TipoMovimentacao.NotaFiscal && x.Situacao.Codigo != (int)SituacaoMovimentacao.Concluido)
                    && (x.Tipo != TipoMovimentacao.FaturamentoFrenteLoja ||
                        x.Tipo == TipoMovimentacao.FaturamentoFrenteLoja && x.Situacao.Codigo != (int)SituacaoMovimentacao.Concluido)
                    && (x.Tipo != TipoMovimentacao.FaturamentoFrenteLojaVenda ||
                        x.Tipo == TipoMovimentacao.FaturamentoFrenteLojaVenda && x.Situacao.Codigo != (int)SituacaoMovimentacao.Concluido)
                    && (x.Tipo != TipoMovimentacao.FaturamentoFrenteLojaConsumidorFinal ||
                        x.Tipo == TipoMovimentacao.FaturamentoFrenteLojaConsumidorFinal && x.Situacao.Codigo != (int)SituacaoMovimentacao.Concluido)
                    && (x.Tipo != TipoMovimentacao.FaturamentoFrenteLojaVendaOutros ||
                        x.Tipo == TipoMovimentacao.FaturamentoFrenteLojaVendaOutros && x.Situacao.Codigo != (int)SituacaoMovimentacao.Concluido)
                    && (x.Tipo != TipoMovimentacao.FaturamentoFrenteLojaVendaFutura ||
                        x.Tipo == TipoMovimentacao.FaturamentoFrenteLojaVendaFutura && x.Situacao.Codigo != (int)SituacaoMovimentacao.Concluido)
                    && (x.Tipo != TipoMovimentacao.VendaNormal ||
                        x.Tipo == TipoMovimentacao.VendaNormal && x.PodeFaturarDav == false)
                    && (x.Tipo != TipoMovimentacao.VendaNormalOrdemDeServico ||
                        x.Tipo == TipoMovimentacao.VendaNormalOrdemDeServico && x.PodeFaturarDav == false)
                    && (x.Tipo != TipoMovimentacao.Venda ||
                        x.Tipo == TipoMovimentacao.Venda && x.PodeFaturarDav == false)
                    && (x.Tipo != TipoMovimentacao.PreVenda ||
                        x.Tipo == TipoMovimentacao.PreVenda && x.PodeFaturarPreVenda == false)))
            {
                throw new Exception(
                    $"Somente movimentações de origem Nota Fiscal com situação concluído, Cupom Fiscal com situação concluído, Cupom Fiscal Eletrônico com situação concluído, DAV, DAV-OS com situação pendente e Pré-Venda podem ser importadas.");
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases any subscription still waiting on a relation view before the base form disposes
        /// its own state.
        /// </summary>
        public override void Dispose()
        {
            _disposableGravouRelacaoCfopsEvent?.Dispose();

            _disposableGravouRelacaoCfopsEvent = null;

            _disposableGravouRelacaoImportacaoEvent?.Dispose();

            _disposableGravouRelacaoImportacaoEvent = null;

            base.Dispose();
        }

        #endregion
    }
}
