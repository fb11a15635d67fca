/*
 * Shows one reservation received from the HUNIT portal and lets the user turn it into stays,
 * confirm a modification or cancel the stays it produced. Preencher loads a ReservaHunitDto and
 * derives the room list, payment list and payment-type label from it, while the can-execute checks
 * of the three async commands read the reservation's Status. Each action first requires the login,
 * hotel code and password settings in ConfiguracaoDto.Geral, calls a remote service through
 * _service.Canal, then awaits a refresh of the left panel's reservation list and clears this panel
 * when that list comes back empty. Closing steps back through the right-hand selector.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
    using MelriRa.Application.Main.Dto.Cadastros.Hunit;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using static Otus.Infraestrutura.Models.DadosSistema;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class PainelDireitoHunit : UpdateViewBindableBase, IPainel
    {
        #region Campos

        /// <summary>
        /// The right selector is used only to step back when closing; the left selector is used to
        /// reach PainelEsquerdoReservasHunit so its list can be refreshed after each action.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private readonly IWService _service;

        #endregion

        #region Construtor

        public PainelDireitoHunit(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo,
            IWService service)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Informações da reserva";
            FecharCommand = new DelegateCommand(FecharMethod);
            // Each async command pairs an action with a status check, so a reservation whose
            // Status is "NEW" enables only GerarHospedagemCommand, because the check lowercases
            // before comparing.
            GerarHospedagemCommand = new AsyncCommand(GerarHospedagem, PodeConfirmar);
            ModificarHospedagemCommand = new AsyncCommand(ModificarReserva, PodeModificar);
            CancelarHospedagemCommand = new AsyncCommand(CancelarReserva, PodeCancelar);
        }

        #endregion

        #region Propriedades Gerais

        public Lista<RoomDto> Quartos
        {
            get => GetProperty(() => Quartos);
            set => SetProperty(() => Quartos, value);
        }

        public Lista<PaymentDto> Pagamentos
        {
            get => GetProperty(() => Pagamentos);
            set => SetProperty(() => Pagamentos, value);
        }

        public string TipoPagamento
        {
            get => GetProperty(() => TipoPagamento);
            set => SetProperty(() => TipoPagamento, value);
        }

        #endregion

        #region Metodos Gerais

        public bool PodeConfirmar()
        {
            // A null Reserva or Status makes the comparison null, and null == true is false, so
            // the command stays disabled instead of throwing.
            return Reserva?.Status?.ToLower().Equals("new") == true;
        }

        public bool PodeModificar()
        {
            return Reserva?.Status?.ToLower().Equals("modify") == true;
        }

        public bool PodeCancelar()
        {
            return Reserva?.Status?.ToLower().Equals("cancel") == true;
        }

        private async Task GerarHospedagem()
        {
            // If any of the three settings is empty, the user is told where to configure them and
            // nothing is sent to the service.
            if (HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.LoginHunit.Valor) ||
                HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.CodigoHotelHunit.Valor) ||
                HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.SenhaHunit.Valor))
            {
                DialogoFactory.MostrarDialogoConfirma("Credenciais não informadas!\nPara configurar acesse Auxiliares > Configurações > Geral > Hospedagens", alinhamentoTexto: HorizontalAlignment.Center);
                return;
            }
            try
            {
                // The dialog starts from the default check-in and check-out times; a null result
                // means the user dismissed it, so no stay is generated.
                HoraMinutoDataContext tempoAlterado = DialogoFactory.MostrarDialogoHoraMinutoHoraMinuto("Informe os horários para check-in e check-out:",
                    "Horários", "Check-in ",
                    "Check-out ",
                    HorarioPadraoCheckInHunit,
                    HorarioPadraoCheckOut);
                if (HelperObject.IsNull(tempoAlterado))
                    return;
                 // The service returns one HospedagemDto for each generated stay, and the numbers
                 // and rooms in the message come from these.
                 var reservaGerada = await _service.Canal<IHunitModuleService, Task<IEnumerable<HospedagemDto>>>(a => a.GerarHospedagemHunit(Reserva, tempoAlterado.DataHora1, tempoAlterado.DataHora2));

               // The refresh is awaited before the message so the left list already shows the
               // change while the dialog is open.
               await  _seletorEsquerdo.Get<PainelEsquerdoReservasHunit>().AtualizarReservasHunit();
                // Counting the projection gives the number of returned stays: with stays 12 and 13
                // the message lists "12,13" and both rooms, and with a single stay it uses the
                // first entry's number and room.
                DialogoFactory.MostrarDialogoConfirma(reservaGerada.Select(x => x.NumeroSequenciaNumeracao).Count() > 1
                    ? $"Reservas número: {string.Join(",", reservaGerada.Select(x => x.NumeroSequenciaNumeracao))} geradas nos quartos {string.Join(",", reservaGerada.Select(x => x.Quarto))}."
                    : $"Reserva número: {reservaGerada.FirstOrDefault().NumeroSequenciaNumeracao} gerada para o quarto {reservaGerada.FirstOrDefault().Quarto}.",
                    alinhamentoTexto: HorizontalAlignment.Center);
            }
            catch (Exception ex)
            {
                // Any failure from the dialog, the service or the refresh is shown here, and the
                // return skips the empty-list check below.
                HelperException.ShowLastException(ex);
                return;
            }
            // When the refreshed left list has no reservations left, this panel is cleared so it
            // stops showing the reservation just processed.
            if (!_seletorEsquerdo.Get<PainelEsquerdoReservasHunit>().Reservas.Itens.Any())
            {
                LimparCampos();
            }
        }

        private async Task ModificarReserva()
        {
            try
            {
                if (HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.LoginHunit.Valor) ||
                HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.CodigoHotelHunit.Valor) ||
                HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.SenhaHunit.Valor))
                {
                    DialogoFactory.MostrarDialogoConfirma("Credenciais não informadas!\nPara configurar acesse Auxiliares > Configurações > Geral > Hospedagens", alinhamentoTexto: HorizontalAlignment.Center);
                    return;
                }

                // Unlike generation, no time dialog is shown; the reservation is passed to
                // ConfirmarModificacao unchanged.
                var reserva = await _service.Canal<IHunitModuleService, Task<IEnumerable<HospedagemDto>>>(service => service.ConfirmarModificacao(Reserva));
                await _seletorEsquerdo.Get<PainelEsquerdoReservasHunit>().AtualizarReservasHunit();

                DialogoFactory.MostrarDialogoConfirma(reserva.Select(x => x.NumeroSequenciaNumeracao).Count() > 1
                    ? $"Reservas número: {string.Join(",", reserva.Select(x => x.NumeroSequenciaNumeracao))} geradas/atualizadas nos quartos {string.Join(",", reserva.Select(x => x.Quarto))}."
                    : $"Reserva número: {reserva.FirstOrDefault().NumeroSequenciaNumeracao} geradas/atualizadas para o quarto {reserva.FirstOrDefault().Quarto}.",
                    alinhamentoTexto: HorizontalAlignment.Center);

                if (!_seletorEsquerdo.Get<PainelEsquerdoReservasHunit>().Reservas.Itens.Any())
                {
                    LimparCampos();
                }
            }

            catch (Exception ex)
            {

                // Here the credential check sits inside the try, and failures are shown only as
                // their message text in a confirm dialog.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, alinhamentoTexto: HorizontalAlignment.Center);
            }
        }

        private async Task CancelarReserva()
        {
            if (HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.LoginHunit.Valor) ||
                  HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.CodigoHotelHunit.Valor) ||
                  HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.SenhaHunit.Valor))
            {
                DialogoFactory.MostrarDialogoConfirma("Credenciais não informadas!\nPara configurar acesse Auxiliares > Configurações > Geral > Hospedagens",
                    alinhamentoTexto: HorizontalAlignment.Center);
                return;
            }
            // Collects the sequence number of each stay as it is cancelled, for the final message.
            var numeroReservasCanceladas = new List<int>();
            // Looks up the stays already created from this reservation by IdReserva; an empty
            // result means there is nothing to cancel.
            IEnumerable<HospedagemDto> dto = await
                 _service.Canal<IHospedagemModuleService, Task<IEnumerable<HospedagemDto>>>(a => a.ObterHospedagensReservaHunit(Reserva.IdReserva));

            if (!dto.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Reserva não encontrada, verifique se a reserva original não está pendente.",
                   alinhamentoTexto: HorizontalAlignment.Center);
                return;
            }
            foreach (var hospedagemDto in dto)
            {
                var situacaoQuarto = SituacoesQuartos.ObterPorCodigo((int)MelriRa.Infrastructure.Crosscutting.Enum.SituacaoQuarto.Cancelado);
                // The new history keeps the stay's existing entries and appends one "Cancelado"
                // entry holding the user, the previous situation description and the portal's
                // cancellation date.
                var estadoGravar = new Lista<HistoricoHospedagemDto>();
                estadoGravar.Adicionar(hospedagemDto.HistoricoHospedagem);
                estadoGravar.Adicionar(new HistoricoHospedagemDto()
                {
                    DataHora = DateTime.Now,
                    Usuario = $"{NomeUsuario}",
                    Titulo = "Cancelado",
                    NovaSituacaoQuarto = new SituacaoHospedagemDto()
                    {
                        Codigo = situacaoQuarto.Codigo,
                        Descricao = situacaoQuarto.Descricao,
                        Cor = situacaoQuarto.Cor
                    },
                    SituacaoAntiga = hospedagemDto.SituacaoHospedagem.Descricao,
                    Observacao = $"Cancelamento efetuado pelo portal HUNIT em: {HelperDate.FormatarData(Reserva.CancellationDateTime)}",
                    IsCheckOut = false,
                });
                // Both the history and the situation code are set on the DTO before saving, so one
                // update carries the cancellation.
                hospedagemDto.HistoricoHospedagem = estadoGravar.Itens;
                hospedagemDto.SituacaoHospedagem.Codigo = situacaoQuarto.Codigo;

                // Each stay is saved first, then InativarReserva is called with the same
                // IdReserva, once per stay in the loop.
                await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AtualizarHospedagem(hospedagemDto));

                await _service.Canal<IHunitModuleService, Task>(service => service.InativarReserva(Reserva.IdReserva));

                // A stay's number is recorded only after both service calls for it have returned.
                numeroReservasCanceladas.Add(hospedagemDto.NumeroSequenciaNumeracao);
            }
            await _seletorEsquerdo.Get<PainelEsquerdoReservasHunit>().AtualizarReservasHunit();
            // Two or more cancelled stays give "Reservas número: 12,13 canceladas."; a single stay
            // gives the singular text with its number.
            DialogoFactory.MostrarDialogoConfirma(numeroReservasCanceladas.Count > 1
                ? $"Reservas número: {string.Join(",", numeroReservasCanceladas)} canceladas."
                : $"Reserva número: {numeroReservasCanceladas.FirstOrDefault()} cancelada.", alinhamentoTexto: HorizontalAlignment.Center);
            if (!_seletorEsquerdo.Get<PainelEsquerdoReservasHunit>().Reservas.Itens.Any())
            {
                LimparCampos();
            }
        }

        public void FecharMethod()
        {
            // Returns the right-hand area to whatever the selector held before this panel.
            _seletorDireito.Voltar();
        }

        #endregion

        #region Propriedades e Metodos do Painel

        public ReservaHunitDto Reserva
        {
            get => GetProperty(() => Reserva);
            set => SetProperty(() => Reserva, value);
        }

        /// <summary>
        /// Each entry in Rooms holds its own Room collection, and SelectMany flattens them into one
        /// list; the payment label is computed last because it reads the Reserva just set.
        /// </summary>
        public void Preencher(ReservaHunitDto reserva)
        {
            Reserva = reserva;
            Quartos = new Lista<RoomDto>();
            Quartos.Adicionar(Reserva?.Rooms?.SelectMany(x => x.Room));
            Pagamentos = new Lista<PaymentDto>();
            Pagamentos.Adicionar(Reserva?.Payment);
            TipoPagamento = VerificarTipoPagamento();
        }

        public void LimparCampos()
        {
            // Sets an empty reservation and new empty lists, so bindings see fresh objects and the
            // label becomes an empty string.
            Reserva = new ReservaHunitDto();
            Quartos = new Lista<RoomDto>();
            Pagamentos = new Lista<PaymentDto>();
            TipoPagamento = string.Empty;
        }

        /// <summary>
        /// Maps the numeric PaymentType to its enum description; a null Reserva, a null PaymentType
        /// or any value without a case falls to the Unknown description.
        /// </summary>
        public string VerificarTipoPagamento()
        {
            switch (Reserva?.PaymentType)
            {
                case (int)TipoPagamentoReservaHunit.GuestReservationFees: return HelperEnum.RetornarDescricao(TipoPagamentoReservaHunit.GuestReservationFees);
                case (int)TipoPagamentoReservaHunit.GuestExpenses: return HelperEnum.RetornarDescricao(TipoPagamentoReservaHunit.GuestExpenses);
                case (int)TipoPagamentoReservaHunit.ModificationOfAPreviousReservation: return HelperEnum.RetornarDescricao(TipoPagamentoReservaHunit.ModificationOfAPreviousReservation);
                case (int)TipoPagamentoReservaHunit.CommunicationFees: return HelperEnum.RetornarDescricao(TipoPagamentoReservaHunit.CommunicationFees);
                case (int)TipoPagamentoReservaHunit.CancellationFee: return HelperEnum.RetornarDescricao(TipoPagamentoReservaHunit.CancellationFee);
                case (int)TipoPagamentoReservaHunit.ChangeOfHolder: return HelperEnum.RetornarDescricao(TipoPagamentoReservaHunit.ChangeOfHolder);
                default: return HelperEnum.RetornarDescricao(TipoPagamentoReservaHunit.Unknown);
            }
        }

        public string Titulo
        {
            get => GetProperty(() => Titulo);
            set => SetProperty(() => Titulo, value);
        }

        /// <summary>
        /// Load and UnLoad do nothing here; data arrives only through Preencher.
        /// </summary>
        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        /// <summary>
        /// Always true, so the selector may always leave this panel.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        public ICommand FecharCommand { get; set; }
        public ICommand GerarHospedagemCommand { get; set; }
        public ICommand ModificarHospedagemCommand { get; set; }
        public ICommand CancelarHospedagemCommand { get; set; }

        #endregion
    }
}
