/*
 * Keeps the item list of a fiscal movement: it holds the movement DTO's Itens sequence and an
 * observable Lista<ItemDto> shown to the user in step, and adds, edits, removes, searches, sorts
 * and renumbers items. Work that needs a server or the tax calculator goes through callbacks
 * passed to the constructor: product search, item creation, per-item calculation and
 * whole-movement recalculation through ObterMovimentacaoCalculada, which most bulk tax changes
 * call as their last step. Editing runs on an item sheet built over a deep clone of the item;
 * GravarItem writes the result back and DisposeFichaItem closes the sheet. Subscriptions to person
 * and government-sale change events reprocess taxes on the listed items and are released in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reactive;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using NClone;
using Prism.Events;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria;
using Otus.Modulo.Movimentacoes.Events;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    /// <summary>
    /// Derived classes must implement CriarInclusaoItemViewModel, which ProjectedAsViewModel calls
    /// before the visible list exists. ListaAlteradaEvent fires whenever Dto.Itens is replaced
    /// through AlterarItensDto and again at the end of each removal; CancelouItemDavEvent fires
    /// with the item at the end of RemoverItem once the permission check has passed.
    /// </summary>
    public abstract class ItensMovimentacaoViewModel : ViewModelDtoBase<MovimentacaoDto>, IViewModelMovimentacaoReferenciada, IItensViewModel
    {
        /// <summary>
        /// Searches a product/service by text and hands the result to the continuation; only passed
        /// on to the item sheet factory here.
        /// </summary>
        protected readonly Action<string, Action<ProdutoServicoEmpresaDto>> PesquisarProdutoServico;
        /// <summary>
        /// Recalculates one item and hands the calculated copy to the continuation; passed on to
        /// the item sheet so edits are recalculated there.
        /// </summary>
        protected readonly Action<ItemDto, Action<ItemDto>> ObterItemCalculado;
        /// <summary>
        /// Recalculates the whole movement; called after bulk changes to fiscal operation, tax
        /// records or government-sale flags so totals and taxes match the items again.
        /// </summary>
        protected readonly Action ObterMovimentacaoCalculada;
        /// <summary>
        /// Stock navigation callback taking a selection parameter and a continuation, kept for
        /// derived classes.
        /// </summary>
        protected readonly Action<ISelecaoCommandParameter, Action> NavegarEstoque;
        /// <summary>
        /// Not set by the constructor; VerificarDescontoConvenio invokes it when a convention
        /// discount exceeds an item's limit, so it must be assigned before that path runs.
        /// </summary>
        protected Func<AutorizacaoDto> PermitirVenderAcimaDoLimiteDeDesconto;
        /// <summary>
        /// Builds the complete item from a draft and the three tax records, then calls the
        /// continuation; AdicionarItem does all numbering and list work inside that continuation,
        /// so nothing is added unless the callback calls back.
        /// </summary>
        private readonly Action<ItemDto, Action<ItemDto>, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto> _criarItem;
        /// <summary>
        /// Tracks special conditions of items; reloaded from the list in ProjectedAsViewModel and
        /// consulted on every add and removal.
        /// </summary>
        private readonly CondicaoEspecialService _condicaoEspecialService;
        /// <summary>
        /// Token of the person-change subscription; Dispose releases it and sets it to null.
        /// </summary>
        private IDisposable _disposable;
        /// <summary>
        /// Token of the government-sale subscription, released in Dispose together with the other
        /// one.
        /// </summary>
        private IDisposable _disposableVendaGovernamental;

        /// <summary>
        /// Called first in ProjectedAsViewModel, before Itens is created, to set
        /// InclusaoItemViewModel.
        /// </summary>
        protected abstract void CriarInclusaoItemViewModel();

        public event EventHandler ListaAlteradaEvent;
        public event EventHandler<ItemDto> CancelouItemDavEvent;

        /// <summary>
        /// The subscriptions start here, so reprocessing can be triggered before
        /// ProjectedAsViewModel has created Itens; both handlers return early on TemItens and on a
        /// null Itens.
        /// </summary>
        protected ItensMovimentacaoViewModel(MovimentacaoDto movimentacaoDto,
                                             Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
                                             Action<ItemDto, Action<ItemDto>, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto> criarItem,
                                             Action<ItemDto, Action<ItemDto>> obterItemCalculado,
                                             Action<ISelecaoCommandParameter, Action> navegarEstoque,
                                             Action obterMovimentacaoCalculada)
            : base(movimentacaoDto)
        {
            PesquisarProdutoServico = pesquisarProdutoServico;
            ObterItemCalculado = obterItemCalculado;
            NavegarEstoque = navegarEstoque;
            ObterMovimentacaoCalculada = obterMovimentacaoCalculada;
            _criarItem = criarItem;

            PesquisarCommand = new DelegateCommand(PesquisarItens, PodePesquisarItens);
            LimparCommand = new DelegateCommand(LimparPesquisa);
            // Editing and removal are disabled for items already flagged Cancelado.
            AtualizarCommand = new DelegateCommand<ItemDto>((itemDto) => EditarItem(itemDto), x => !x.Cancelado);
            RemoverCommand = new DelegateCommand<ItemDto>((itemDto) => RemoverItem(itemDto), x => !x.Cancelado);
            CancelarCommand = new DelegateCommand(CancelarItem);
            GravarCommand = new DelegateCommand(GravarItem, PodeGravarItem);
            OrdenarItensCommand = new DelegateCommand(OrdenarItens);

            _condicaoEspecialService = new CondicaoEspecialService();
            AtualizarItemPeloNumeroCommand = new DelegateCommand(EditarItemPeloNumero);

            // Each published person change recomputes state taxes of the items for the new person.
            _disposable = DadosSistema.GetEventPublisher().GetEvent<AlterouPessoaEvent>().Subscribe(@event =>
            {
                ReprocessarTributacaoEstadualItens(@event.PessoaDto);
            });

            // Each government-sale change rewrites the flag and the reduction percentage on every
            // listed item.
            _disposableVendaGovernamental = DadosSistema.GetEventPublisher().GetEvent<AlterouVendaGovernamentalEvent>().Subscribe(@event =>
            {
                ReprocessarVendaGovernamental(@event.VendaOrgaoGovernamental, @event.PercentualReducaoAliquota);
            });
        }

        /// <summary>
        /// Can-execute for GravarCommand. Saving is blocked only when the sheet's IBS/CBS
        /// percentage view is the fully reduced or the fully suspended variant, its selected
        /// classification shows the regular percentage, and its regular-rate view reports itself
        /// invalid. A missing sheet, data view or percentage view, or any other view type, allows
        /// saving.
        /// </summary>
        private bool PodeGravarItem()
        {
            IPercentualReformaTributariaViewModel percentualReformaTributariaViewModel = FichaItemViewModel?.DadosCbsIbsViewModel?.PercentualViewModel
                                                                                                            ?.ViewModel;

            if (!HelperObject.IsNotNull(percentualReformaTributariaViewModel))
                return true;

            if (HelperObject.Is<PercentualAliquotaReduzidaIntegralmenteViewModel>(percentualReformaTributariaViewModel))
            {
                PercentualAliquotaReduzidaIntegralmenteViewModel viewModel =
                    HelperObject.To<PercentualAliquotaReduzidaIntegralmenteViewModel>(percentualReformaTributariaViewModel);

                // When the selected classification shows the regular rate, a null regular-rate
                // view falls through ?? to true, so only an existing invalid view blocks.
                return viewModel.Classificacoes.ItemSelecionado.ExibirPercentualRegular
                           ? viewModel.TributadoRegularViewModel?.Valid ?? true
                           : true;
            }

            if (HelperObject.Is<PercentualSuspensaoIntegralmenteViewModel>(percentualReformaTributariaViewModel))
            {
                PercentualSuspensaoIntegralmenteViewModel viewModel =
                    HelperObject.To<PercentualSuspensaoIntegralmenteViewModel>(percentualReformaTributariaViewModel);

                // Same rule as the reduced case, applied to the suspension view.
                return viewModel.Classificacoes.ItemSelecionado.ExibirPercentualRegular
                           ? viewModel.TributadoRegularViewModel?.Valid ?? true
                           : true;
            }

            return true;
        }

        #region Propriedades

        /// <summary>
        /// Filled by derived classes in CriarInclusaoItemViewModel.
        /// </summary>
        public InclusaoItemViewModel InclusaoItemViewModel
        {
            get { return GetProperty(() => InclusaoItemViewModel); }
            set { SetProperty(() => InclusaoItemViewModel, value); }
        }

        /// <summary>
        /// Not null only while an item is being edited; during that time TemItens reads false,
        /// which also fails its validation.
        /// </summary>
        public FichaItemViewModelBase FichaItemViewModel
        {
            get { return GetProperty(() => FichaItemViewModel); }
            set { SetProperty(() => FichaItemViewModel, value); }
        }

        /// <summary>
        /// Bound list of items; after a search it may hold only a subset of Dto.Itens, which is why
        /// totals and counts read Dto.Itens instead.
        /// </summary>
        public Lista<ItemDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        /// <summary>
        /// Raw search text; PesquisarItens normalises it before matching.
        /// </summary>
        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        /// <summary>
        /// Recomputed on every read from non-cancelled items only; e.g. items of 100 and 50 with
        /// the 50 cancelled give 100. Bindings learn of changes only through AtualizarTotais.
        /// </summary>
        public decimal TotalBruto
        {
            get
            {
                return
                    Dto.Itens
                        .Where(x => x.Cancelado == false)
                        .Sum(x => x.TotalBruto);
            }
        }

        /// <summary>
        /// Same rule as TotalBruto applied to each item's net total.
        /// </summary>
        public decimal TotalLiquido
        {
            get
            {
                return
                    Dto.Itens
                        .Where(x => x.Cancelado == false)
                        .Sum(x => x.TotalLiquido);
            }
        }

        /// <summary>
        /// Delegated to the DTO, so it follows whatever Dto.Itens holds rather than the visible
        /// list.
        /// </summary>
        public decimal SomaDasQuantidadesDosItensNaoCancelados
        {
            get { return Dto.SomaDasQuantidadesDosItensNaoCancelados; }
        }

        public decimal QuantidadeDeItensNaoCancelados
        {
            get { return Dto.QuantidadeDeItensNaoCancelados; }
        }

        /// <summary>
        /// True when the movement has at least one item, or is a return (Devolucao) even with none,
        /// and no item sheet is open. The validation attribute turns false into the message shown.
        /// </summary>
        [CustomValidation(typeof(ItensMovimentacaoViewModel), nameof(ValidarItens), ErrorMessage = "Não existem itens na lista.")]
        public bool TemItens => (Dto.Tipo == TipoMovimentacao.Devolucao || Dto.Itens.Any()) && FichaItemViewModel == null;

        /// <summary>
        /// Segmentation is offered only for sale quotes and only when the exit configuration
        /// enables it.
        /// </summary>
        public bool MostrarSegmentacao
        {
            get
            {
                return Dto.Tipo == TipoMovimentacao.OrcamentoVenda &&
                       DadosSistema.ConfiguracaoDto.Saida.UtilizarFuncionalidadeSegmentacaoItensOrcamento.Valor;
            }
        }

        /// <summary>
        /// Checks only goods, never services, and nothing at all when the NF-e purpose code is 2;
        /// among those it takes items whose stock is not normal or whose type is fuel, skipping
        /// items cancelled by return. Each taken item needs a stock quantity above zero; with none
        /// taken, All yields true.
        /// </summary>
        [CustomValidation(typeof(ItensMovimentacaoViewModel), nameof(ValidarItens), ErrorMessage = "Verifique as quantidades dos produtos do tipo 'Combustível' ou que contém 'Grade, Lote ou Serial' na lista.")]
        public bool TemQuantidadesPreenchidas
        {
            get
            {
                return
                    Dto.Itens
                        .Where(x => (x.ProdutoServico.Tipo != TipoProdutoServico.Servico && Dto.FinalidadeEmissaoNfe.Codigo != 2) && (!x.Estoque.IsNormal || x.ProdutoServico.Tipo == TipoProdutoServico.Combustivel) && x.CanceladoPorDevolucao == false)
                        .All(x => x.Estoque.Quantidade > decimal.Zero);
            }
        }

        #endregion


        /// <summary>
        /// Shared validator for both flagged properties: false returns a failure with empty text,
        /// leaving the wording to each attribute's ErrorMessage; true passes.
        /// </summary>
        public static ValidationResult ValidarItens(object value, ValidationContext context)
        {
            if (!(bool)value)
                return new ValidationResult(string.Empty);

            return ValidationResult.Success;
        }

        /// <summary>
        /// The totals and flags have no backing store, so after any change to Dto.Itens or
        /// FichaItemViewModel this must be called for bindings to read them again.
        /// </summary>
        protected void AtualizarTotais()
        {
            RaisePropertyChanged(() => TotalBruto);
            RaisePropertyChanged(() => TotalLiquido);
            RaisePropertyChanged(() => TemItens);
            RaisePropertyChanged(() => TemQuantidadesPreenchidas);
            RaisePropertyChanged(() => SomaDasQuantidadesDosItensNaoCancelados);
            RaisePropertyChanged(() => QuantidadeDeItensNaoCancelados);
        }

        /// <summary>
        /// Removes diacritics from the search text and lower-cases it, then refills the visible
        /// list with every item whose ToText contains it. An empty text keeps every item and moves
        /// to the last one; a real search moves to the first match.
        /// </summary>
        private void PesquisarItens()
        {
            string informacao = HelperString.RemoveDiacritics(HelperString.ToStringEmptyWhenNull(InformacaoPesquisa)).ToLower();

            Itens.Limpar();
            Itens.Adicionar(Dto.Itens.Where(x => x.ToText.StartsWith(informacao)
                                                 || x.ToText.Contains(informacao)));

            if (string.IsNullOrWhiteSpace(informacao))
                Itens.PosicionarNoUltimo();
            else
                Itens.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Search is enabled only while the movement has items.
        /// </summary>
        private bool PodePesquisarItens()
        {
            return Dto.Itens.Any();
        }

        /// <summary>
        /// Clearing the text and searching again restores the full list positioned on the last
        /// item.
        /// </summary>
        private void LimparPesquisa()
        {
            InformacaoPesquisa = string.Empty;
            PesquisarItens();
        }

        /// <summary>
        /// Order matters: the special condition and the convention discount are applied to the
        /// draft before the duplicate check, and numbering and list updates happen only inside the
        /// creation callback once the item is built with its tax records.
        /// </summary>
        protected void AdicionarItem(ItemDto itemDto, TributacaoEstadualDto tributacaoEstadual, TributacaoFederalDto tributacaoFederal, TributacaoIbsCbsDto tributacaoIbsCbs)
        {
            _condicaoEspecialService.VerificarCondicaoEspecial(itemDto);

            VerificarDescontoConvenio(itemDto);

            // For types other than Remessa, Embalagem and Sedex, with the duplicate alert
            // configured, a product reference already in the visible list asks for confirmation;
            // any answer but Yes abandons the add.
            if (Dto.Tipo != TipoMovimentacao.Remessa &&
                                Dto.Tipo != TipoMovimentacao.Embalagem &&
                                Dto.Tipo != TipoMovimentacao.Sedex &&
                                DadosSistema.ConfiguracaoDto.Saida.AlertarItemDuplicado.Valor &&
                                Itens.Itens.Any(x => x.ProdutoServicoEmpresaReferencia == itemDto.ProdutoServicoEmpresaReferencia) &&
                                DialogoFactory.MostrarDialogoSimNao("Este item já foi lançado. Deseja adicioná-lo novamente à lista?") != MessageBoxResult.Yes)
                return;

            _criarItem.Invoke(itemDto, item =>
            {
                // Numbers are 1-based and follow the count of Dto.Itens: with three items the new
                // one becomes 4.
                item.Numero = Dto.Itens.Count() + 1;

                // Replaces Dto.Itens with a new sequence including the item; AlterarItensDto sorts
                // it by Numero and raises ListaAlteradaEvent.
                AlterarItensDto(new List<ItemDto>(Dto.Itens) { item });

                Itens.Adicionar(item);
                Itens.PosicionarNoUltimo();

                AtualizarTotais();

                RecuperarFoco();

                // Recalculates the movement when the service reports that the new item changes a
                // special condition across the non-cancelled items.
                if (_condicaoEspecialService.VerificarCondicaoEspecial(itemDto, Itens.Itens.Where(x => x.Cancelado == false)))
                    ObterMovimentacaoCalculada();

                // Also recalculates when HelperObject.IsExactlyObject reports any of the three tax
                // records as its plain DTO type.
                if (HelperObject.IsExactlyObject<TributacaoEstadualDto>(tributacaoEstadual) ||
                    HelperObject.IsExactlyObject<TributacaoFederalDto>(tributacaoFederal) ||
                    HelperObject.IsExactlyObject<TributacaoIbsCbsDto>(tributacaoIbsCbs))
                    ObterMovimentacaoCalculada();
            }, tributacaoEstadual, tributacaoFederal, tributacaoIbsCbs);
        }

        /// <summary>
        /// Acts only when items exist, the new operation is not the Null variant and the user
        /// confirms. Items locked against fiscal operation change keep their operation unless the
        /// new one does not move stock; their descriptions are listed together in one message. A
        /// full recalculation follows in every confirmed case.
        /// </summary>
        protected void AlterouOperacaoFiscal(OperacaoFiscalDto operacaoFiscal)
        {
            if (!TemItens)
                return;

            if (HelperObject.Is<OperacaoFiscalDtoNull>(operacaoFiscal))
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Alterar a CFOP dos itens já lançados?") != MessageBoxResult.Yes)
                return;

            List<string> produtoServicosQueNaoSofreramAlteracao = new List<string>();
            foreach (ItemDto item in Itens.Itens)
            {
                if (item.BloquearAlteracaoOperacaoFiscal == false || operacaoFiscal.MovimentaEstoque == false)
                    item.OperacaoFiscal = operacaoFiscal;
                else
                    produtoServicosQueNaoSofreramAlteracao.Add(item.ProdutoServico.Descricao);
            }

            if (produtoServicosQueNaoSofreramAlteracao.Any())
                DialogoFactory.MostrarDialogoConfirma(
                    $"Os seguintes itens não sofreram alteração pois foram lançados com operação fiscal que não movimentou estoque ou possuem estoque do tipo Serial, Lote ou Grade:" +
                    $"{Environment.NewLine}{string.Join(Environment.NewLine, produtoServicosQueNaoSofreramAlteracao)}");

            ObterMovimentacaoCalculada();
        }

        /// <summary>
        /// Guards run in order: a purchase-return nature with NF-e purpose code 4, a movement made
        /// only of services, a Null person, no items, no visible list. Then one service call
        /// returns state tax records keyed by product reference for every listed item's product id.
        /// </summary>
        protected void ReprocessarTributacaoEstadualItens(PessoaDto pessoaDto)
        {
            if (Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.NotaFiscalCupomDevolucaoCompra
                || Dto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.NotaFiscalEletronicaDevolucaoCompra)
            {
                if (Dto.FinalidadeEmissaoNfe.Codigo.Equals(4))
                    return;
            }

            // All on an empty sequence is true, so a movement with no items also returns here.
            if (Dto.Itens.All(x => x.ProdutoServico.IsServico))
                return;

            if (HelperObject.IsExactlyObject<PessoaDtoNull>(pessoaDto))
                return;

            if (!TemItens)
                return;

            if (HelperObject.IsNull(Itens))
                return;

            Dictionary<string, TributacaoEstadualDto> keyProdutoServicoEstadualDtoKeyValuePair =
                DadosSistema.GetService().Canal<IProdutoServicoModuleService, Dictionary<string, TributacaoEstadualDto>>(
                    service => service.ObterProdutoServicoEmpresaPorIdProdutoServicoComTributacoesEstaduaisPreenchidas(
                        Itens.Itens.Select(x => x.ProdutoServico.Id).ToArray()));

            // An empty answer leaves every item untouched and shows no message.
            if (!keyProdutoServicoEstadualDtoKeyValuePair.Any())
                return;

            DialogoFactory.MostrarDialogoConfirma("A tributação estadual dos itens será recalculada");

            // The movement indicators are recomputed from the person first, because the loop below
            // copies them onto each item and the rate choice reads them.
            AtualizarIndicadorOperacao(pessoaDto);
            AtualizarIndicadorPresencaComprador(pessoaDto);
            foreach (ItemDto item in Itens.Itens)
            {
                item.PessoaMovimentacao = pessoaDto;
                item.IndicadorOperacaoMovimentacao = Dto.IndicadorOperacao;
                item.IndicadorPresencaCompradorMovimentacao = Dto.IndicadorPresencaComprador;
            }


            List<string> mensagens = new List<string>();
            // Services are skipped. Failures are caught per item so one missing rate does not stop
            // the others; messages are collected and shown without duplicates after the
            // recalculation.
            foreach (ItemDto item in Itens.Itens.Where(x => x.ProdutoServico.IsServico == false))
            {
                try
                {
                    // FirstOrDefault on a dictionary yields a default pair with a null Value when
                    // no key matches, so such items are skipped.
                    TributacaoEstadualDto tributacaoEstadualDto =
                        keyProdutoServicoEstadualDtoKeyValuePair.FirstOrDefault(x => x.Key == item.ProdutoServicoEmpresaReferencia)
                                                                .Value;

                    if (HelperObject.IsNull(tributacaoEstadualDto))
                        continue;

                    item.CalculadoPeloSistema = true;

                    PercentualDto percentualDto;
                    // When both indicator codes are 1 and the person's classification is neither 7
                    // nor 8, the rate comes from the company's UF through
                    // ObterPercentualNaoContribuinte; otherwise from the person's UF and
                    // classification.
                    if (Dto.IndicadorPresencaComprador.Codigo == 1 && Dto.IndicadorOperacao.Codigo == 1&& pessoaDto.Classificacao.Codigo != 7 && pessoaDto.Classificacao.Codigo != 8)
                        percentualDto = ObterPercentualNaoContribuinte(Dto.Empresa, true, tributacaoEstadualDto);
                    else
                        percentualDto = ObterPercentual(pessoaDto, true, tributacaoEstadualDto);

                    item.Percentual = percentualDto;

                    // A percentage whose fiscal operation is the Null variant leaves the item's
                    // current operation in place.
                    if (HelperObject.Is<OperacaoFiscalDtoNull>(percentualDto.OperacaoFiscal))
                        continue;

                    // Same lock rule as AlterouOperacaoFiscal: locked items change only when the
                    // new operation does not move stock.
                    if (item.BloquearAlteracaoOperacaoFiscal == false || percentualDto.OperacaoFiscal.MovimentaEstoque == false)
                        item.OperacaoFiscal = percentualDto.OperacaoFiscal;
                }
                catch (Exception ex)
                {
                    mensagens.Add($"{ex.Message}");
                }
            }

            ObterMovimentacaoCalculada();

            if (mensagens.Any())
                DialogoFactory.MostrarDialogoConfirma(
                    $"{HelperString.LinhasParaTexto(mensagens.DistinctBy(x => x).ToArray())}");
        }

        /// <summary>
        /// Sets the flag and reduction on every listed item, forcing the reduction to 0 when the
        /// flag is off (off with 12 gives 0), then rebuilds each item through
        /// Morfar().ProjectedAsDto() and copies its number onto the rebuilt copy.
        /// </summary>
        protected void ReprocessarVendaGovernamental(bool vendaOrgaoGovernamental, decimal percentualReducaoAliquota)
        {
            if (!TemItens)
                return;

            if (HelperObject.IsNull(Itens))
                return;

            List<ItemDto> itensDto = new List<ItemDto>();
            foreach (ItemDto item in Itens.Itens)
            {
                try
                {
                    item.CalculadoPeloSistema = true;

                    item.VendaOrgaoGovernamental = vendaOrgaoGovernamental;
                    item.PercentualReducaoAliquota = vendaOrgaoGovernamental ? percentualReducaoAliquota : 0M;

                    ItemDto itemDto = item.Morfar().ProjectedAsDto();
                    itemDto.Numero = item.Numero;

                    itensDto.Add(itemDto);
                }
                catch (Exception)
                { }
            }

            Itens.Limpar();
            // The rebuilt copies replace the visible entries in one pass without raising
            // CollectionChanged, and the movement is recalculated afterwards.
            Itens.AdicionarSemEventoCollectionChanged(itensDto, true);

            ObterMovimentacaoCalculada();
        }

        /// <summary>
        /// First matching rule wins: an e-commerce emitter gives code 2, a non-presential-other
        /// emitter gives 9, a person whose UF abbreviation differs from the company's gives 9,
        /// otherwise the presential operation. A missing address reads as null, so one missing and
        /// one present UF count as different, and both missing count as equal.
        /// </summary>
        private void AtualizarIndicadorPresencaComprador(PessoaDto pessoaDto)
        {
            if (Dto.Empresa.Juridica?.Emitente?.IsEcommerce ?? false)
                Dto.IndicadorPresencaComprador = IndicadoresPresencaComprador.ObterPorCodigo(2).ProjectedAsDto();

            else if (Dto.Empresa.Juridica?.Emitente?.NaoPresencialOutros ?? false)
                Dto.IndicadorPresencaComprador = IndicadoresPresencaComprador.ObterPorCodigo(9).ProjectedAsDto();

            else if (pessoaDto.EnderecoPrincipal?.Municipio?.UF?.Sigla != Dto.Empresa.EnderecoPrincipal?.Municipio?.UF?.Sigla)
                Dto.IndicadorPresencaComprador = IndicadoresPresencaComprador.ObterPorCodigo(9).ProjectedAsDto();
            else
                Dto.IndicadorPresencaComprador = IndicadoresPresencaComprador.ObterOperacaoPresencial().ProjectedAsDto();
        }

        /// <summary>
        /// The person's own indicator wins when it has a description. Otherwise, when
        /// HelperObject.IsExactlyObject does not report Estrangeiro as EstrangeiroDto and the
        /// classification code is 6, 7 or 8, the final-consumer indicator is used; else the normal
        /// one.
        /// </summary>
        private void AtualizarIndicadorOperacao(PessoaDto pessoaDto)
        {
            if (!HelperString.IsNullOrEmpty(pessoaDto.IndicadorOperacao.Descricao))
                Dto.IndicadorOperacao = pessoaDto.IndicadorOperacao;
            else if (!HelperObject.IsExactlyObject<EstrangeiroDto>(pessoaDto.Estrangeiro) &&
                     (pessoaDto.Classificacao.Codigo == 6 || pessoaDto.Classificacao.Codigo == 7 || pessoaDto.Classificacao.Codigo == 8))
                Dto.IndicadorOperacao = IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().ProjectedAsDto();
            else
                Dto.IndicadorOperacao = IndicadoresOperacaoConsumidorFinal.ObterNormal().ProjectedAsDto();
        }

        /// <summary>
        /// Same guard and confirmation pattern as the state version, using the movement's person. A
        /// lookup exception is not caught here, so it leaves earlier items already updated and
        /// skips the recalculation.
        /// </summary>
        protected void AlterouTributacaoIbsCbs(TributacaoIbsCbsDto tributacaoIbsCbs)
        {
            if (!TemItens)
                return;

            if (HelperObject.Is<TributacaoIbsCbsDtoNull>(tributacaoIbsCbs))
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Alterar a tributação Ibs/Cbs dos itens já lançados?") != MessageBoxResult.Yes)
                return;

            foreach (ItemDto item in Itens.Itens)
            {
                item.CalculadoPeloSistema = true;
                item.PercentualReformaTributaria = ObterPercentualReformaTributaria(Dto.Pessoa, true, tributacaoIbsCbs);
            }

            ObterMovimentacaoCalculada();
        }

        /// <summary>
        /// An address abroad uses the fixed code 9999999, otherwise the UF's IBGE code, to pick the
        /// UF entry; no entry throws naming the UF. The classification then picks the column, and a
        /// null or Null-variant column throws naming the classification when calculadoPeloSistema
        /// is true; when false it is returned as is.
        /// </summary>
        public PercentualReformaTributariaDto ObterPercentualReformaTributaria(PessoaDto pessoaDto, bool calculadoPeloSistema, TributacaoIbsCbsDto tributacaoIbsCbs)
        {
            int codigoIbge = pessoaDto.EnderecoPrincipal.IsExterior ? 9999999 : pessoaDto.EnderecoPrincipal.Municipio.UF.CodigoIbge;

            UFTributacaoReformaTributariaDto ufTributacaoDto =
                tributacaoIbsCbs.UfTributacoes.FirstOrDefault(x => x.UF.CodigoIbge == codigoIbge);

            if (HelperObject.IsNull(ufTributacaoDto) || HelperObject.IsExactlyObject<UFTributacaoDtoNull>(ufTributacaoDto))
                throw new Exception($"Tributação IBS/CBS para {pessoaDto.EnderecoPrincipal.Municipio.UF.Sigla} não cadastrada.");

            PercentualReformaTributariaDto auxiliarTributario = ObterPercentualReformaTributaria(pessoaDto.Classificacao, ufTributacaoDto);

            if (HelperObject.IsNull(auxiliarTributario) || HelperObject.IsExactlyObject<PercentualDtoNull>(auxiliarTributario))
                if (calculadoPeloSistema)
                    throw new Exception($"Tributação IBS/CBS para '{pessoaDto.Classificacao.Descricao}' não cadastrada.");

            if ((HelperObject.IsNull(auxiliarTributario) || HelperObject.IsExactlyObject<PercentualDtoNull>(auxiliarTributario)) &&
                (HelperObject.IsNull(ufTributacaoDto) || HelperObject.IsExactlyObject<UFTributacaoDtoNull>(ufTributacaoDto)))
                if (calculadoPeloSistema)
                    throw new Exception($"Tributação IBS/CBS para '{pessoaDto.Classificacao.Descricao}' na UF {pessoaDto.EnderecoPrincipal.Municipio.UF.Sigla} não cadastrada.");

            return auxiliarTributario;
        }

        /// <summary>
        /// Same pattern as AlterouTributacaoIbsCbs but for the state percentage; a lookup exception
        /// likewise stops the loop before the recalculation.
        /// </summary>
        protected void AlterouTributacaoEstadual(TributacaoEstadualDto tributacaoEstadual)
        {
            if (!TemItens)
                return;

            if (HelperObject.Is<TributacaoEstadualDtoNull>(tributacaoEstadual))
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Alterar a tributação estadual dos itens já lançados?") != MessageBoxResult.Yes)
                return;

            foreach (ItemDto item in Itens.Itens)
            {
                item.CalculadoPeloSistema = true;
                item.Percentual = ObterPercentual(Dto.Pessoa, true, tributacaoEstadual);
            }

            ObterMovimentacaoCalculada();
        }

        /// <summary>
        /// Picks the UF entry from the company's address, using the abroad code the same way as
        /// ObterPercentual, then passes a NaoContribuinte classification projected to a DTO to the
        /// switch overload, so the column follows that classification's code.
        /// </summary>
        public PercentualDto ObterPercentualNaoContribuinte(PessoaDto empresaDto, bool calculadoPeloSistema, TributacaoEstadualDto tributacaoEstadual)
        {
            int codigoIbge = empresaDto.EnderecoPrincipal.IsExterior ? 9999999 : empresaDto.EnderecoPrincipal.Municipio.UF.CodigoIbge;

            UFTributacaoDto ufTributacaoDto = tributacaoEstadual.UfTributacoes.FirstOrDefault(x => x.UF.CodigoIbge == codigoIbge);

            return ObterPercentual(new NaoContribuinte().ProjectedAsDto(),ufTributacaoDto);
        }

        /// <summary>
        /// Example: a person whose UF's IBGE code matches an entry and whose classification code is
        /// 5 gets that entry's ContribuinteSimplesNacional. No matching entry throws naming the UF;
        /// a missing column throws only when calculadoPeloSistema is true.
        /// </summary>
        public PercentualDto ObterPercentual(PessoaDto pessoaDto, bool calculadoPeloSistema, TributacaoEstadualDto tributacaoEstadual)
        {
            int codigoIbge = pessoaDto.EnderecoPrincipal.IsExterior ? 9999999 : pessoaDto.EnderecoPrincipal.Municipio.UF.CodigoIbge;

            UFTributacaoDto ufTributacaoDto =
                tributacaoEstadual.UfTributacoes.FirstOrDefault(x => x.UF.CodigoIbge == codigoIbge);

            if (HelperObject.IsNull(ufTributacaoDto) || HelperObject.IsExactlyObject<UFTributacaoDtoNull>(ufTributacaoDto))
                throw new Exception($"Tributação estadual para {pessoaDto.EnderecoPrincipal.Municipio.UF.Sigla} não cadastrada.");

            PercentualDto auxiliarTributario = ObterPercentual(pessoaDto.Classificacao, ufTributacaoDto);

            if (HelperObject.IsNull(auxiliarTributario) || HelperObject.IsExactlyObject<PercentualDtoNull>(auxiliarTributario))
                if (calculadoPeloSistema)
                    throw new Exception($"Tributação estadual para '{pessoaDto.Classificacao.Descricao}' não cadastrada.");

            if ((HelperObject.IsNull(auxiliarTributario) || HelperObject.IsExactlyObject<PercentualDtoNull>(auxiliarTributario)) && 
                (HelperObject.IsNull(ufTributacaoDto) || HelperObject.IsExactlyObject<UFTributacaoDtoNull>(ufTributacaoDto)))
                if (calculadoPeloSistema)
                    throw new Exception($"Tributação estadual para '{pessoaDto.Classificacao.Descricao}' na UF {pessoaDto.EnderecoPrincipal.Municipio.UF.Sigla} não cadastrada.");

            return auxiliarTributario;
        }

        /// <summary>
        /// Codes 1 to 5, 7 and 8 select their own columns; 6 and any other code fall to
        /// NaoContribuinte.
        /// </summary>
        public PercentualDto ObterPercentual(ClassificacaoDto classificacao, UFTributacaoDto ufTributacaoDto)
        {
            switch (classificacao.Codigo)
            {
                case 1:
                    return ufTributacaoDto.Contribuinte;
                case 2:
                    return ufTributacaoDto.Industria;
                case 3:
                    return ufTributacaoDto.IndustriaSimplesNacional;
                case 4:
                    return ufTributacaoDto.Publico;
                case 5:
                    return ufTributacaoDto.ContribuinteSimplesNacional;
                case 7:
                    return ufTributacaoDto.ProdutorRuralPessoaFisica;
                case 8:
                    return ufTributacaoDto.ProdutorRuralPessoaJuridica;
                default:
                    return ufTributacaoDto.NaoContribuinte;
            }
        }

        /// <summary>
        /// Mirrors the state switch for IBS/CBS records: 6 and unknown codes also fall to
        /// NaoContribuinte.
        /// </summary>
        public PercentualReformaTributariaDto ObterPercentualReformaTributaria(MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes.ClassificacaoDto classificacao, UFTributacaoReformaTributariaDto ufTributacaoDto)
        {
            switch (classificacao.Codigo)
            {
                case 1:
                    return ufTributacaoDto.Contribuinte;
                case 2:
                    return ufTributacaoDto.Industria;
                case 3:
                    return ufTributacaoDto.IndustriaSimplesNacional;
                case 4:
                    return ufTributacaoDto.Publico;
                case 5:
                    return ufTributacaoDto.ContribuinteSimplesNacional;
                case 7:
                    return ufTributacaoDto.ProdutorRuralPessoaFisica;
                case 8:
                    return ufTributacaoDto.ProdutorRuralPessoaJuridica;
                default:
                    return ufTributacaoDto.NaoContribuinte;
            }
        }

        /// <summary>
        /// Same guard and confirmation pattern; for each item Dto.Saida chooses the exit or the
        /// entry IPI, PIS and COFINS records.
        /// </summary>
        protected void AlterouTributacaoFederal(TributacaoFederalDto tributacaoFederal)
        {
            if (!TemItens)
                return;

            if (HelperObject.Is<TributacaoFederalDtoNull>(tributacaoFederal))
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Alterar a tributação federal dos itens já lançados?") != MessageBoxResult.Yes)
                return;

            foreach (ItemDto item in Itens.Itens)
            {
                item.CalculadoPeloSistema = true;
                item.Ipi = Dto.Saida ? tributacaoFederal.TributacaoIpi.IPISaida : tributacaoFederal.TributacaoIpi.IPIEntrada;
                item.Pis = Dto.Saida ? tributacaoFederal.TributacaoPisCofins.PISSaida : tributacaoFederal.TributacaoPisCofins.PISEntrada;
                item.Cofins = Dto.Saida ? tributacaoFederal.TributacaoPisCofins.COFINSSaida : tributacaoFederal.TributacaoPisCofins.COFINSEntrada;
            }

            ObterMovimentacaoCalculada();
        }

        /// <summary>
        /// Export details are filled first, then numbering continues from the current count: with 2
        /// items, three new ones get 3, 4 and 5. Both lists are updated and totals raised.
        /// </summary>
        protected void AdicionarItens(IEnumerable<ItemDto> itens)
        {
            PreencherDadosExportacaoDeAcordoComItemAnterior(itens);

            List<ItemDto> itensDto = new List<ItemDto>(Dto.Itens);

            foreach (ItemDto itemDto in itens)
            {
                itemDto.Numero = itensDto.Count + 1;
                itensDto.Add(itemDto);
            }

            AlterarItensDto(itensDto);

            Itens.Adicionar(itens);
            Itens.PosicionarNoUltimo();
            AtualizarTotais();
        }

        /// <summary>
        /// Runs only when some existing item has export details. Each incoming item gets copies of
        /// the first such item's details with its own informed quantity, replacing any details it
        /// already had.
        /// </summary>
        private void PreencherDadosExportacaoDeAcordoComItemAnterior(IEnumerable<ItemDto> itensDto)
        {
            if (Dto?.Itens?.Any(x => x.DetalhesExportacao.Any()) != true)
                return;

            foreach (ItemDto itemDto in itensDto)
            {
                IEnumerable<DetalheExportacaoDto> detalheExportacaoDtos =
                    Dto.Itens.FirstOrDefault(x => x.DetalhesExportacao.Any())?.DetalhesExportacao;

                if (HelperObject.IsNotNull(detalheExportacaoDtos) && detalheExportacaoDtos.Any())
                    itemDto.DetalhesExportacao = detalheExportacaoDtos.Select(
                            d =>
                                new DetalheExportacaoDto
                                {
                                    ChaveAcessoNfeExportacao = HelperString.ToStringEmptyWhenNull(d.ChaveAcessoNfeExportacao),
                                    NumeroDrawback = d.NumeroDrawback,
                                    NumeroRegistroExportacao = d.NumeroRegistroExportacao,
                                    QuantidadeExportacao = itemDto.QuantidadeInformada
                                })
                        .ToListEmptyWhenNull();
            }
        }

        /// <summary>
        /// Selects the item and opens the sheet on a deep clone made with NClone, so edits stay off
        /// the listed item until GravarItem; failures are shown through HelperException instead of
        /// being thrown.
        /// </summary>
        private void EditarItem(ItemDto itemDto)
        {
            try
            {
                Itens.ItemSelecionado = itemDto;

                ItemDto cloneItemDto = Clone.ObjectGraph(itemDto);

                FichaItemViewModel = CriarFichaItemViewModel(cloneItemDto).Criar();
                FichaItemViewModel.ProjectedAsViewModel();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Virtual so derived classes can configure the sheet factory differently; the default
        /// passes the clone, the movement and both callbacks.
        /// </summary>
        protected virtual FichaItemFactory CriarFichaItemViewModel(ItemDto itemDtoEdicao)
        {
            return FluentFactory<FichaItemFactory>.Init().SetarItemDto(itemDtoEdicao).SetarMovimentacaoDto(Dto).SetarObterItemCalculado(ObterItemCalculado).SetarObterProdutoServicoEmpresa(PesquisarProdutoServico);
        }

        /// <summary>
        /// Starts a fresh ItemDto carrying the movement-context and tax settings from the sheet and
        /// lets the sheet fill the rest by reference. The result replaces the entry with the same
        /// Numero: the others form lista, the edited item is appended and AlterarItensDto re-sorts
        /// by Numero.
        /// </summary>
        private void GravarItem()
        {
            ItemDto fichaItemDto = FichaItemViewModel.Dto;
            ItemDto templateItemDto = new ItemDto()
            {
                PessoaMovimentacao = fichaItemDto.PessoaMovimentacao,
                EmpresaMovimentacao = fichaItemDto.EmpresaMovimentacao,
                IndicadorOperacaoMovimentacao = fichaItemDto.IndicadorOperacaoMovimentacao,
                IndicadorPresencaCompradorMovimentacao = fichaItemDto.IndicadorPresencaCompradorMovimentacao,
                NaturezaOperacaoMovimentacao = fichaItemDto.NaturezaOperacaoMovimentacao,
                TipoMovimentacao = fichaItemDto.TipoMovimentacao,
                CondicaoEspecial = fichaItemDto.CondicaoEspecial,
                Percentual = fichaItemDto.Percentual,
                BloquearAlteracaoOperacaoFiscal = fichaItemDto.BloquearAlteracaoOperacaoFiscal,
                CodigoEspecificadorSubstituicaoTributaria = fichaItemDto.CodigoEspecificadorSubstituicaoTributaria
            };

            FichaItemViewModel.AtualizarDto(ref templateItemDto);

            var lista = Dto.Itens
                .Where(x => x.Numero != templateItemDto.Numero)
                .ToListEmptyWhenNull();

            // For grade stock, every other item of the same product reference receives the edited
            // item's LinhasColunas, keeping all lines of that product on the same grade rows and
            // columns.
            if (HelperObject.Is<EstoqueGradeDto>(templateItemDto.Estoque))
                foreach (ItemDto item in lista.Where(x => HelperObject.Is<EstoqueGradeDto>(x.Estoque) && x.ProdutoServicoEmpresaReferencia.Equals(templateItemDto.ProdutoServicoEmpresaReferencia)))
                {
                    HelperObject.To<EstoqueGradeDto>(item.Estoque).LinhasColunas = HelperObject.To<EstoqueGradeDto>(templateItemDto.Estoque).LinhasColunas;
                }

            if (templateItemDto.DetalhesExportacao.Any())
            {
                // Replication touches only items that have no export details, each copy taking
                // that item's informed quantity.
                if (DialogoFactory.MostrarDialogoSimNao("Deseja replicar as informações de exportação deste item para os demais que ainda não as possuem?") == MessageBoxResult.Yes)
                {
                    foreach (ItemDto item in lista)
                    {
                        if (!item.DetalhesExportacao.Any())
                            item.DetalhesExportacao = templateItemDto.DetalhesExportacao.Select(
                                    d =>
                                        new DetalheExportacaoDto
                                        {
                                            ChaveAcessoNfeExportacao = HelperString.ToStringEmptyWhenNull(d.ChaveAcessoNfeExportacao),
                                            NumeroDrawback = d.NumeroDrawback,
                                            NumeroRegistroExportacao = d.NumeroRegistroExportacao,
                                            QuantidadeExportacao = item.QuantidadeInformada
                                        })
                                .ToListEmptyWhenNull();
                    }
                }
            }

            AlterarItensDto(new List<ItemDto>(lista) { templateItemDto });

            // The index is read before removal so the edited item returns to the same position in
            // the visible list.
            int indice = Itens.Indice(Itens.ItemSelecionado);

            Itens.Remover(Itens.ItemSelecionado);
            Itens.Inserir(templateItemDto, indice);
            Itens.Posicionar(x => x.Numero == templateItemDto.Numero);

            AtualizarTotais();
            // The sheet is closed last; clearing it lets TemItens become true again.
            DisposeFichaItem();
        }

        private void CancelarItem()
        {
            DisposeFichaItem();
        }

        /// <summary>
        /// Expects a sheet to be open; called by both GravarItem and CancelarItem.
        /// </summary>
        private void DisposeFichaItem()
        {
            FichaItemViewModel.Dispose();
            FichaItemViewModel = null;
        }

        /// <summary>
        /// Skips cancelled items. For types other than Remessa, Embalagem and Sedex the user needs
        /// the cancel-item permission, and a null result aborts silently. In DAV movements under
        /// PAF or the keep-removed setting, items are only flagged Cancelado and stay listed;
        /// otherwise they leave both lists.
        /// </summary>
        private void RemoverItem(ItemDto itemDto)
        {
            if (itemDto.Cancelado)
                return;

            if (Dto.Tipo != TipoMovimentacao.Remessa &&
                Dto.Tipo != TipoMovimentacao.Embalagem &&
                Dto.Tipo != TipoMovimentacao.Sedex &&
                DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirCancelarItemDocumentoFiscal>() is null)
                return;

            if (HelperObject.IsNot<CondicaoEspecialDtoNull>(itemDto.CondicaoEspecial))
            {
                // An item with a special condition valid now, from the start date at midnight
                // through the end of the final day, takes this branch and, after confirmation,
                // removes every item of the same product reference.
                if (DateTime.Now >= Itens.ItemSelecionado.CondicaoEspecial.DataVigenciaInicial.Date &&
                    DateTime.Now <= Itens.ItemSelecionado.CondicaoEspecial.DataVigenciaFinal.ToFinalDia())
                {
                    string tipoRemocaoItens = Dto.Dav && (DadosSistema.IsPaf || DadosSistema.ManterItemRemovidoDav) ? "cancelados" : "excluídos";
                    if (DialogoFactory.MostrarDialogoSimNao($"Todos os itens já lançados com o mesmo Produto/Serviço serão {tipoRemocaoItens} por possuírem condição especial no cadastro. Confirmar?") == MessageBoxResult.Yes)
                    {
                        _condicaoEspecialService.RemoverItemDasCondicoesEspeciais(itemDto);

                        List<ItemDto> itensParaRemover = Itens.Itens.Where(x => x.ProdutoServicoEmpresaReferencia == itemDto.ProdutoServicoEmpresaReferencia).ToList();

                        if (Dto.Dav && (DadosSistema.IsPaf || DadosSistema.ManterItemRemovidoDav))
                        {
                            foreach (ItemDto item in itensParaRemover)
                            {
                                item.Cancelado = true;
                            }
                        }
                        else
                        {
                            foreach (ItemDto item in itensParaRemover)
                            {
                                Itens.Remover(item);
                            }

                            AlterarItensDto(new List<ItemDto>(
                                Dto.Itens.Where(x => x.ProdutoServicoEmpresaReferencia != itemDto.ProdutoServicoEmpresaReferencia)));
                        }
                    }

                    // These steps run even when the user declines, so numbering, totals and events
                    // are refreshed either way.
                    OnCancelouItemDavEvent(itemDto);
                    NumerarItens();
                    AtualizarTotais();
                    OnListaAlteradaEvent();
                    return;
                }
            }

            if (Dto.Dav && (DadosSistema.IsPaf || DadosSistema.ManterItemRemovidoDav))
            {
                itemDto.Cancelado = true;
            }
            else
            {
                // Cancelado is set before removal too, so CancelouItemDavEvent handlers see the
                // item as cancelled in both modes.
                itemDto.Cancelado = true;
                Itens.ItemSelecionado = itemDto;

                // Removal from Dto.Itens matches by Numero, which is why numbers must stay unique
                // until NarumerarItens runs below.
                AlterarItensDto(new List<ItemDto>(Dto.Itens.Where(x => x.Numero != itemDto.Numero)));

                Itens.Remover(itemDto);
            }

            OnCancelouItemDavEvent(itemDto);
            NumerarItens();
            AtualizarTotais();
            OnListaAlteradaEvent();
        }

        /// <summary>
        /// Renumbers Dto.Itens from 1 in its current order and rebuilds the visible list from it,
        /// which also drops any active search filter. E.g. removing item 2 of 1, 2, 3 leaves 1, 2;
        /// in DAV cancel mode the flagged item stays and keeps a number.
        /// </summary>
        public void NumerarItens()
        {
            int numero = 1;
            foreach (ItemDto item in Dto.Itens)
            {
                item.Numero = numero++;
            }

            Itens.Limpar();
            Itens.Adicionar(Dto.Itens);
            Itens.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Every replacement of the movement's items goes through here so they stay ordered by
        /// Numero and listeners hear of it.
        /// </summary>
        protected void AlterarItensDto(IEnumerable<ItemDto> itensDto)
        {
            Dto.Itens = itensDto.OrderBy(a => a.Numero);

            OnListaAlteradaEvent();

            RaisePropertyChanged(() => Itens);
        }

        /// <summary>
        /// Sorts the visible list by product description, copies that order into Dto.Itens and
        /// renumbers, so numbers then follow alphabetical order.
        /// </summary>
        private void OrdenarItens()
        {
            Itens.Ordenar(x => x.ProdutoServico.Descricao);
            Dto.Itens = new List<ItemDto>(Itens.Itens);
            RaisePropertyChanged(() => Itens);

            NumerarItens();
        }

        /// <summary>
        /// Prompts for an integer with the selected item's number as default; a number with no
        /// matching item, or a cancelled item, ends without editing.
        /// </summary>
        private void EditarItemPeloNumero()
        {
            if (!Itens.Itens.Any())
                return;

            string numeroItem = null;

            DialogoFactory.MostrarDialogoEntradaString(ref numeroItem, "Edição de item", "Informe o número do item que deseja editar", null,
                campoSomenteInteiro: true, parametro: Itens.ItemSelecionado.Numero.ToString());

            if (!Itens.Existe(x => x.Numero.Equals(HelperString.ToInt(numeroItem))))
                return;

            Itens.Posicionar(x => x.Numero.Equals(HelperString.ToInt(numeroItem)));

            if (Itens.ItemSelecionado.Cancelado)
                return;

            EditarItem(Itens.ItemSelecionado);
        }

        /// <summary>
        /// Order: the inclusion view model first, then the visible list built from Dto.Itens, the
        /// totals notification, and finally the special conditions reloaded from that list.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            CriarInclusaoItemViewModel();

            Itens = new Lista<ItemDto>();
            Itens.Adicionar(Dto.Itens);

            AtualizarTotais();

            _condicaoEspecialService.RecarregarListaCondicoesEspeciais(Itens);
        }

        /// <summary>
        /// Percent conventions only: discount = percent / 100 × unit price × quantity, added to
        /// DescontoDigitado; e.g. 10% on 3 units at 20.00 adds 6.00. When the item has a positive
        /// limit below the percent, the user is asked; Yes plus an authorization whose Direito is
        /// not DireitoDtoNull keeps the discount and sets Autorizacoes, any other outcome subtracts
        /// the amount back.
        /// </summary>
        private void VerificarDescontoConvenio(ItemDto item)
        {
            if (Dto.Convenio.Juridica.Convenio.TipoDesconto == TipoDescontoConvenio.Valor)
                return;

            decimal descontoConvenio = Dto.Convenio.Juridica.Convenio.Desconto;

            if (descontoConvenio <= 0)
                return;

            decimal descontoAplicado = (descontoConvenio / 100) * item.PrecoUnitarioInformado * item.QuantidadeInformada;

            item.DescontoDigitado += descontoAplicado;
            if (item.LimiteDesconto > 0 && descontoConvenio > item.LimiteDesconto)
            {
                if (DialogoFactory.MostrarDialogoSimNao("Desconto do convênio ultrapassa o limite de desconto do item. Continuar?").Equals(MessageBoxResult.Yes))
                {
                    AutorizacaoDto autorizacao = PermitirVenderAcimaDoLimiteDeDesconto();

                    if (HelperObject.IsNotNull(autorizacao) && autorizacao.Direito.GetType() != typeof(MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.DireitoDtoNull))
                    {
                        item.Autorizacoes = new List<AutorizacaoDto>
                        {
                            autorizacao
                        };

                        return;
                    }
                }

                item.DescontoDigitado -= descontoAplicado;
            }
        }

        #region IViewModelMovimentacaoReferenciada

        /// <summary>
        /// Replaces all items with those of the referenced movement; AdicionarItens then numbers
        /// them from 1.
        /// </summary>
        public void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            LimparItens();
            AdicionarItens(dto.Itens);
        }

        /// <summary>
        /// The visible list is emptied first and that empty sequence is handed to AlterarItensDto,
        /// so Dto.Itens also ends empty.
        /// </summary>
        private void LimparItens()
        {
            Itens.Limpar();
            AlterarItensDto(Itens.Itens);
        }
        #endregion

        /// <summary>
        /// Totaliza a movimentação, 
        /// limpando a pesquisa e totalizando os itens
        /// </summary>
        public void Totalizar()
        {
            // Clearing the search rebuilds the visible list with every item before the totals are
            // raised.
            LimparPesquisa();
            AtualizarTotais();
        }

        #region Command

        /// <summary>
        /// Search commands are get-only; the remaining commands have public setters and can be
        /// replaced after construction.
        /// </summary>
        public ICommand PesquisarCommand { get; }
        public ICommand LimparCommand { get; }
        public ICommand AtualizarCommand { get; set; }
        public ICommand AtualizarItemPeloNumeroCommand { get; set; }
        public ICommand RemoverCommand { get; set; }
        public ICommand CancelarCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand OrdenarItensCommand { get; set; }

        #endregion

        /// <summary>
        /// Raised by AlterarItensDto and at the end of each removal.
        /// </summary>
        protected void OnListaAlteradaEvent()
        {
            ListaAlteradaEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Virtual so derived classes can react to removals; passes the removed or cancelled item.
        /// </summary>
        protected virtual void OnCancelouItemDavEvent(ItemDto itemCancelado)
        {
            CancelouItemDavEvent?.Invoke(this, itemCancelado);
        }

        /// <summary>
        /// Releases both subscriptions before base disposal so the publisher no longer calls into
        /// this instance; the null assignments make a second call skip them.
        /// </summary>
        public override void Dispose()
        {
            _disposable?.Dispose();
            _disposable = null;
            _disposableVendaGovernamental?.Dispose();
            _disposableVendaGovernamental = null;
            base.Dispose();
        }
    }
}
