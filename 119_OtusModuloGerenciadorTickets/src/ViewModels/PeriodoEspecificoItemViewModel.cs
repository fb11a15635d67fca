/*
 * Edits a ticket that applies to items within a specific period by delegating to a child
 * ItemTicketViewModel. The constructor creates the child, subscribes to changes on its Produtos
 * and loads it from the TicketDto. Valid and Pendencies come from the child, combined with the
 * base pendencies. AtualizarDto stores the child's condition in the DTO detail. Dispose must be
 * called to detach the subscription.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class PeriodoEspecificoItemViewModel : TipoTicketViewModel
    {
        public PeriodoEspecificoItemViewModel(TicketDto ticketDto)
            : base(ticketDto.TipoToText)
        {
            Dto = ticketDto;
            Item = new ItemTicketViewModel();
            // Subscribed before ProjectedAsViewModel runs, so Produtos changes made while loading
            // are already forwarded as Valid changes.
            Item.Produtos.PropertyChanged += ItemOnPropertyChanged;
            ProjectedAsViewModel();
        }

        private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valid);
        }

        public ItemTicketViewModel Item
        {
            get
            {
                return GetProperty(() => Item);
            }
            set
            {
                SetProperty(() => Item, value);
            }
        }

        public TicketDto Dto { get; set; }

        public override void AtualizarDto(TicketDto ticketDto)
        {
            ticketDto.Tipo = TipoTicket.PeriodoEspecificoItem;
            ticketDto.Detalhe.Condicao = Item.ObterCondicao();
        }

        public void ProjectedAsViewModel()
        {
            Item.ProjectedAsViewModel(Dto);
        }

        /// <summary>
        /// A missing Item counts as valid.
        /// </summary>
        public override bool Valid => Item?.Valid ?? true;

        public override string[] Pendencies
        {
            get
            {
                // Base pendencies come first, then the item's. For example, one base message and
                // two item messages give three.
                var result = base.Pendencies.ToList();
                result.AddRange(Item.Pendencies);
                return result.ToArray();
            }
        }

        public override void Dispose()
        {
            // Detaching releases the reference that Produtos holds to this view model through the
            // handler.
            Item.Produtos.PropertyChanged -= ItemOnPropertyChanged;
            base.Dispose();
        }
    }
}
