/*
 * Shows a list of account movements received on navigation and lets the user review, delete,
 * select and save them. Each movement becomes an ItemLancamentoViewModel that shares one set of
 * active chart-of-accounts and cost-center lookups fetched through _service. The list is built
 * only on the first navigation that carries a non-empty "Lancamentos" parameter. An
 * ItemExtratoAtualizadoEvent subscription pushes installment updates into the matching item.
 * Credit, debit and balance totals are computed from the items on demand. Dispose releases the
 * subscription and unhooks the navigation handler.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.MovimentosConta.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class LancamentosArquivoOfxListaViewModel : NavigationBase
    {
        /// <summary>
        /// Used both for the lookup queries while building the list and for saving the selected
        /// movements.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Subscription handle returned by eventPublisher.GetEvent; it is kept so that Dispose can
        /// end the subscription.
        /// </summary>
        private IDisposable _disposable;

        public LancamentosArquivoOfxListaViewModel(IWService service, IEventPublisher eventPublisher) 
            : base("")
        {
            _service = service;
            GravarCommand = new DelegateCommand(Gravar);
            ExcluirCommand = new DelegateCommand<object>(Excluir);

            ParametroInformado += OnParametroInformado;

            // Matches an event to the first item whose Documento equals the event's
            // ItemExtrato.Documento and replaces its installments. If no item matches, the event
            // is ignored.
            _disposable = eventPublisher.GetEvent<ItemExtratoAtualizadoEvent>(@event =>
            {
                var lancamento = Lancamentos.Itens.FirstOrDefault(x => x.Documento == @event.ItemExtrato.Documento);
                if (lancamento.IsNull())
                {
                    return;
                }

                lancamento.SetarParcelasParaQuitar(@event.ItemExtrato.Parcelas);
            });

            // The can-execute check keeps this command disabled until the list exists and has at
            // least one item.
            SelecionarTodosCommand = new DelegateCommand(SelecionarTodos, PodeSelecionarTodos);
        }

        /// <summary>
        /// The Lancamentos.IsNull() check means a later navigation with another list does not
        /// rebuild or duplicate items. A missing, wrongly typed or empty parameter leaves the view
        /// unchanged.
        /// </summary>
        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var lancamentos = navigationParameters["Lancamentos"] as IEnumerable<MovimentoContaDto>;
            if (lancamentos.IsNotNull() && lancamentos.Any() && Lancamentos.IsNull())
            {
                ProcessarResumoImportacaoArquivoOfx(lancamentos);
            }
        }

        private void ProcessarResumoImportacaoArquivoOfx(IEnumerable<MovimentoContaDto> lancamentos)
        {
            // The list is created before any item is made, because
            // CriarItemResumoImportacaoArquivoOfx adds to it.
            Lancamentos = new Lista<ItemLancamentoViewModel>();

            // Both lookups run once with an empty search text, and .Result waits for each one. The
            // same two collections are then handed to every item instead of being queried per
            // movement.
            var planosConta = _service.Canal<
                MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo.IPlanoContaModuleService,
                    Task<IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PlanosConta.PlanoContaDto>>>(
                        service => service.PesquisarAtivosAsync(string.Empty)).Result;

            var centroCustos = _service.Canal<
                MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo.ICentroCustoModuleService,
                    Task<IEnumerable<MelriRa.Application.Main.Dto.Financeiros.CentrosCusto.CentroCustoDto>>>(
                        service => service.PesquisarAtivosAsync(string.Empty)).Result;

            foreach (var lancamento in lancamentos)
            {
                CriarItemResumoImportacaoArquivoOfx(lancamento, planosConta, centroCustos);
            }

            // The totals have no backing fields, so the bindings are told to re-read them only
            // after every item has been added.
            RaisePropertyChanged(() => TotalCreditos);
            RaisePropertyChanged(() => TotalDebitos);
            RaisePropertyChanged(() => Saldo);

            Lancamentos.PosicionarNoPrimeiro();

            // The header comes from the first movement's account only. For example, description
            // "Caixa", account 1234 and digit 5 give "Caixa - 1234-5".
            Conta = string.Format("{0} - {1}-{2}", lancamentos.FirstOrDefault().Conta.Descricao,
                lancamentos.FirstOrDefault().Conta.Agencia.NumeroConta,
                lancamentos.FirstOrDefault().Conta.Agencia.DigitoConta);
        }

        private void CriarItemResumoImportacaoArquivoOfx(MovimentoContaDto lancamento, 
            IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PlanosConta.PlanoContaDto> planosConta,
                IEnumerable<MelriRa.Application.Main.Dto.Financeiros.CentrosCusto.CentroCustoDto> centrosCusto)
        {
            // ProjectedAsViewModel and AssinarEventos are called on the new item before it is
            // added to the list.
            var @do = new ItemLancamentoViewModel(lancamento, planosConta, centrosCusto);

            @do.ProjectedAsViewModel();
            @do.AssinarEventos();

            Lancamentos.Adicionar(@do);
        }

        public Lista<ItemLancamentoViewModel> Lancamentos
        {
            get => GetProperty(() => Lancamentos);
            set => SetProperty(() => Lancamentos, value);
        }

        public string Conta
        {
            get => GetProperty(() => Conta);
            set => SetProperty(() => Conta, value);
        }

        /// <summary>
        /// Returns zero when the list has not been built. Otherwise it sums Valor over the items
        /// whose CreditoDebito equals the Credito value cast to int. For example, credits of 100
        /// and 50 give 150.
        /// </summary>
        public decimal TotalCreditos
        {
            get
            {
                if (Lancamentos == null)
                {
                    return decimal.Zero;
                }

                return Lancamentos.Itens?.Where(x => x.CreditoDebito == (int)ECreditoDebito.Credito)
                    .Sum(x => x.Valor) ?? decimal.Zero;
            }
        }

        public decimal TotalDebitos
        {
            get
            {
                if (Lancamentos == null)
                {
                    return decimal.Zero;
                }

                return Lancamentos.Itens?.Where(x => x.CreditoDebito == (int)ECreditoDebito.Debito)
                    .Sum(x => x.Valor) ?? decimal.Zero;
            }
        }

        /// <summary>
        /// With credits of 150 and debits of 80, this gives 70. A negative result means debits
        /// exceed credits.
        /// </summary>
        public decimal Saldo => TotalCreditos - TotalDebitos;

        /// <summary>
        /// Items with a transient Dto count here, and all other items count in Atualizados, so the
        /// two together cover every item. Both are zero before the list exists.
        /// </summary>
        public int Adicionados => Lancamentos?.Itens?.Count(x => x.Dto.IsTransient()) ?? 0;

        public int Atualizados => Lancamentos?.Itens?.Count(x => !x.Dto.IsTransient()) ?? 0;

        private void Gravar()
        {
            // Only items marked Selecionado are converted back to DTOs with ObterDto.
            var dtos = Lancamentos.Itens.Where(x => x.Selecionado).Select(x => x.ObterDto()).ToListEmptyWhenNull();
            if (dtos.Count == 0)
            {
                // With nothing selected, the user is shown a hint and the view stays open.
                DialogoFactory.MostrarDialogoConfirma("Nenhum item revisado. \nClique em 'Revisado' caso queira selecionar todos.",
                    false, HorizontalAlignment.Center);
                return;
            }

            // Sends the selected DTOs through the module service, then closes the view.
            _service.Canal<IMovimentoContaModuleService, Task<IEnumerable<MovimentoContaDto>>>(
                async service => await service.SalvarMovimentosContaExtrato(dtos));

            FecharView();
        }

        /// <summary>
        /// The command parameter must be an ItemLancamentoViewModel; anything else is ignored. The
        /// item is removed only when the user answers Yes.
        /// </summary>
        private void Excluir(object item)
        {
            var lancamento = item as ItemLancamentoViewModel;
            if (lancamento == null)
            {
                return;
            }

            if (DialogoFactory
                    .MostrarDialogoSimNao($"Confirma exclusão do lançamento?{Environment.NewLine}{lancamento.Descricao}") ==
                MessageBoxResult.Yes)
            {
                Lancamentos.Remover(lancamento);
            }

            // The totals are notified after the dialog, whichever answer the user gave.
            RaisePropertyChanged(() => TotalDebitos);
            RaisePropertyChanged(() => TotalCreditos);
            RaisePropertyChanged(() => Saldo);
        }

        private void SelecionarTodos()
        {
            // All() is also true when there are no transient items, so a list with none takes this
            // branch. For example, with three transient items all selected, the user is asked to
            // confirm, and then Selecionar is called on each selected transient item.
            // Non-transient items are not touched in this branch.
            if (Lancamentos.Itens.Where(y => y.IsTransient).All(x => x.Selecionado))
            {
                if (DialogoFactory
                        .MostrarDialogoSimNao("Deseja desmarcar todos os lançamentos?") !=
                    MessageBoxResult.Yes)
                {
                    return;
                }

                foreach (var @do in Lancamentos.Itens.Where(y => y.IsTransient))
                {
                    if (@do.Selecionado)
                    {
                        @do.Selecionar();
                    }
                }

                return;
            }

            // In this branch at least one transient item is unselected. Selecionar is called on
            // every unselected item, transient or not.
            foreach (var @do in Lancamentos.Itens)
            {
                if (@do.Selecionado)
                {
                    continue;
                }

                @do.Selecionar();
            }
        }

        private bool PodeSelecionarTodos()
        {
            return Lancamentos.IsNotNull() && Lancamentos.Itens.Any();
        }

        public ICommand GravarCommand { get; set; }

        public ICommand ExcluirCommand { get; set; }

        public ICommand SelecionarTodosCommand { get; set; }

        public override void Dispose()
        {
            // Setting the field to null makes a second Dispose call skip the subscription. The
            // handler is unhooked before the base class is disposed.
            _disposable?.Dispose();
            _disposable = null;

            ParametroInformado -= OnParametroInformado;
            base.Dispose();
        }
    }
}
