/*
 * Navigation view model for editing CFOP relations. The list arrives as the navigation parameter
 * "dto" and is wrapped once into item view models. Saving maps them back to RelacaoCfop values,
 * closes the view and publishes GravouRelacaoCfopsEvent for listeners.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System.Windows.Input;
using Otus.Modulo.Movimentacoes.Events;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class RelacaoCfopViewModel : NavigationBase
    {
        private readonly IEventPublisher _eventPublisher;

        public RelacaoCfopViewModel(IEventPublisher eventPublisher)
            : base("Relação de CFOPs")
        {
            _eventPublisher = eventPublisher;
            ParametroInformado += OnParametroInformado;
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }

        private void Gravar()
        {
            // The projection becomes a list before the view closes, so the event carries its own
            // list rather than a lazy query over Relacoes, which Dispose later sets to null.
            var relacoesCfopPublicar = Relacoes.Itens.Select(i => new RelacaoCfop(
                i.CodigoCfop,
                i.OperacaoFiscalCorrespondente)).ToListEmptyWhenNull();
            FecharView();
            _eventPublisher.Publish(new GravouRelacaoCfopsEvent(relacoesCfopPublicar));
        }

        private bool PodeGravar()
        {
            // Saving stays disabled until the list exists. An empty list counts as valid, since
            // All returns true when there are no items.
            if (Relacoes.IsNotNull())
                return Relacoes.Itens.All(x => x.Valid);
            return false;
        }

        protected void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var param = navigationParameters["dto"];
            var itemRelacaoCfops = param as IEnumerable<ItemRelacaoCfop>;
            // The list is built only on the first parameter delivery, so later navigations keep
            // the edits already made.
            if (Relacoes.IsNull() )
                Criar(itemRelacaoCfops);
        }

        private void Criar(IEnumerable<ItemRelacaoCfop> itemRelacaoCfops)
        {
            Relacoes = new Lista<ItemRelacaoCfopViewModel>();
            foreach (var itemRelacaoCfop in itemRelacaoCfops)
            {
                Relacoes.Adicionar(new ItemRelacaoCfopViewModel(itemRelacaoCfop.CodigoCfop,
                    itemRelacaoCfop.OperacaoFiscalCorrespondente));
            }
        }

        public Lista<ItemRelacaoCfopViewModel> Relacoes
        {
            get { return GetProperty(() => Relacoes); }
            set { SetProperty(() => Relacoes, value); }
        }

        protected override bool PodeFecharView()
        {
            return false;
        }

        public ICommand GravarCommand { get; set; }

        public override void Dispose()
        {
            // Detaches the handler so that, once Relacoes is null, a later parameter cannot
            // rebuild the list on a disposed view model.
            ParametroInformado -= OnParametroInformado;
            Relacoes.Dispose();
            Relacoes = null;
            base.Dispose();
        }
    }
}
