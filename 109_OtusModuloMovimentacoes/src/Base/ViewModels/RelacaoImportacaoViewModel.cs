/*
 * Shows the items received as navigation parameter "dto" as selectable rows, all selected on
 * arrival, and lets the user save the selection. Saving copies each selected item's stock quantity
 * into its quantities, publishes GravouRelacaoImportacaoEvent and then waits for
 * GravouRelacaoCfopsEvent before closing the view. The pending subscription is kept in _disposable
 * so that Dispose can release it.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Movimentacoes.Events;
using Prism.Regions;
using DelegateCommand = DevExpress.Mvvm.DelegateCommand;
using ICommand = System.Windows.Input.ICommand;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class RelacaoImportacaoViewModel : NavigationBase
    {
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Holds the one-shot subscription to GravouRelacaoCfopsEvent between saving and closing.
        /// </summary>
        private IDisposable _disposable;
        public RelacaoImportacaoViewModel(IEventPublisher eventPublisher) 
            : base("Relação de itens")
        {
            _eventPublisher = eventPublisher;
            ParametroInformado += OnParametroInformado;

            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }

        private void Gravar()
        {
            // A deferred query: the loop below and each consumer of the published event run it
            // again, calling ObterDto for every selected row each time.
            var dto = Itens.Itens.Where(x => x.Selecionado).Select(x => x.ObterDto());
            foreach (var itemDto in dto)
            {
                itemDto.Quantidade = itemDto.Estoque.Quantidade;
                itemDto.QuantidadeInformada = itemDto.Estoque.Quantidade;
            }
            _eventPublisher.Publish(new GravouRelacaoImportacaoEvent(dto));
            // The handler disposes its own subscription before closing, so only the first
            // GravouRelacaoCfopsEvent closes the view.
            _disposable = _eventPublisher.GetEvent<GravouRelacaoCfopsEvent>().Subscribe(x =>
                                                                                        {
                                                                                            _disposable?.Dispose();
                                                                                            _disposable = null;
                                                                                            FecharView();
                                                                                        });
        }

        private bool PodeGravar()
        {
            return HelperObject.IsNotNull(Itens) && Itens.Itens.Any(x => x.Selecionado);
        }

        protected void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var itens = navigationParameters["dto"] as System.Collections.Generic.IEnumerable<ItemDto>;
            // Rows are built only on the first parameter delivery; later navigations keep the
            // existing rows and ignore the new items.
            if (HelperObject.IsNull(Itens))
            {
                Criar(itens);
            }

            // Selects every row through the SelecionarTodos change callback.
            SelecionarTodos = true;
        }

        private void Criar(System.Collections.Generic.IEnumerable<ItemDto> itens)
        {
            Itens = new Lista<ItemImportacaoViewModel>();
            foreach (var item in itens)
            {
                Itens.Adicionar(new ItemImportacaoViewModel(item));
            }
        }

        public Lista<ItemImportacaoViewModel> Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }

        public bool SelecionarTodos
        {
            get => GetProperty(() => SelecionarTodos);
            // The callback runs only when the value actually changes, and sets every row's
            // Selecionado to the new value.
            set => SetProperty(() => SelecionarTodos, value, () =>
                                                                    {
                                                                        foreach (var itemImportacaoViewModel in Itens.Itens)
                                                                        {
                                                                            itemImportacaoViewModel.Selecionado = value;
                                                                        }
                                                                    });
        }

        protected override bool PodeFecharView()
        {
            // Always answers false to the base class's close check.
            return false;
        }

        public System.Windows.Input.ICommand GravarCommand { get; set; }

        public override void Dispose()
        {
            // Releases a still-pending subscription and the ParametroInformado handler before
            // disposing the rows and the base.
            _disposable?.Dispose();
            _disposable = null;
            ParametroInformado -= OnParametroInformado;
            Itens.Dispose();
            Itens = null;
            base.Dispose();
        }
    }
}
