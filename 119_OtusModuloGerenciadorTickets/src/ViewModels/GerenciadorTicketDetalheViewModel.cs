/*
 * Edits the type-specific part of a ticket. It builds a selectable list of ticket types and, for
 * the selected one, creates a TipoTicketViewModel subclass bound to the same TicketDto. Each
 * selection change replaces Tipo. Tipo's property changes are relayed as changes of Valid and
 * Pendencies, so bindings on those refresh. Saving first lets Tipo write its fields and then runs
 * the base update, and validity and pendencies come entirely from Tipo.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class GerenciadorTicketDetalheViewModel: ViewModelDtoBase<TicketDto>
    {
        public GerenciadorTicketDetalheViewModel()
        {

        }
        public GerenciadorTicketDetalheViewModel(TicketDto dto) : base(dto)
        {

        }

        public TipoTicketViewModel Tipo
        {
            get { return GetProperty(() => Tipo); }
            set { SetProperty(() => Tipo, value); }
        }

        public Lista<KeyValuePair<string, TipoTicket>> Tipos { get; set; }


        public override void ProjectedAsViewModel()
        {
            // Tipos is rebuilt from HelperEnum.ObterParDeValores on each projection, so it pairs a
            // text with every TipoTicket value the helper returns.
            Tipos = new Lista<KeyValuePair<string, TipoTicket>>();
            foreach (var keyValuePair in HelperEnum.ObterParDeValores<TipoTicket>())
            {
                // Normal and the enum's default value are kept out of the choices.
                if (keyValuePair.Value != TipoTicket.Normal && keyValuePair.Value != default(TipoTicket))
                    Tipos.Adicionar(keyValuePair);
            }

            Tipos.AlterouItemSelecionadoEvent += TiposOnAlterouItemSelecionadoEvent;

            // A ticket stored as Normal cannot be shown in the list, so the first listed type is
            // preselected for it. Any other type is located by value.
            if (Dto.Tipo == TipoTicket.Normal)
                Tipos.PosicionarNoPrimeiro();
            else
                Tipos.Posicionar(x => x.Value == Dto.Tipo);

            // Creates Tipo for whichever item positioning left selected. Later selections reach
            // CriarTipo through the handler subscribed above.
            CriarTipo(Tipos.ItemSelecionado);
        }

        private void TiposOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, TipoTicket> keyValuePair)
        {
            CriarTipo(keyValuePair);
        }

        /// <summary>
        /// Maps the chosen type to its editor. Each editor receives the same Dto, so whatever it
        /// writes lands on the ticket being edited.
        /// </summary>
        private void CriarTipo(KeyValuePair<string, TipoTicket> keyValuePair)
        {
            switch (keyValuePair.Value)
            {
                case TipoTicket.Referenciado:
                    Tipo = new PeriodoEspecificoItemViewModel(Dto);
                    // Choosing Referenciado resets the shared DTO's usage limit to 0 at once,
                    // before any save.
                    Dto.LimiteUtilizacao = 0;
                    break;
                case TipoTicket.PercentualVistaApresentado:
                    Tipo = new DescontoPercentualVendaViewModel(Dto);
                    break;
                case TipoTicket.VinculadoPromocao:
                    Tipo = new VinculadoPromocaoViewModel(Dto);
                    break;
                case TipoTicket.TicketGerador:
                    Tipo = new TicketBaseGeradorViewModel(Dto);
                    break;
            }

            // Hooks the new editor so that its changes re-raise Valid and Pendencies here.
            Tipo.PropertyChanged += TipoOnPropertyChanged;
        }

        private void TipoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valid);
            RaisePropertyChanged(() => Pendencies);
        }

        /// <summary>
        /// An argument that is not a TicketDto is ignored. Otherwise the type editor writes its
        /// fields into the DTO before the base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is TicketDto value))
            {
                return;
            }

            Tipo.AtualizarDto(value);

            base.AtualizarDto(ref value);
        }

        /// <summary>
        /// When no Tipo exists, Pendencies is null and Valid falls back to true.
        /// </summary>
        public override string[] Pendencies => Tipo?.Pendencies;

        public override bool Valid => Tipo?.Valid ?? true;

        /// <summary>
        /// Unsubscribes both handlers after base disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            Tipos.AlterouItemSelecionadoEvent -= TiposOnAlterouItemSelecionadoEvent;
            Tipo.PropertyChanged -= TipoOnPropertyChanged;
        }
    }
}
