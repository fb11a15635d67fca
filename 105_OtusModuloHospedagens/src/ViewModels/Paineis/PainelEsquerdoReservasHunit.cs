/*
 * Loads pending Hunit reservations from a remote service one page at a time, shows them newest
 * first, and keeps the right-side panel filled with the selected reservation. A reload can come
 * from the refresh command, from a search, or from a Vaga notification that arrives while the left
 * selector holds this panel. The id of the last chosen reservation survives each reload, so the
 * same row can be selected again. Closing steps both selectors back.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.Hunit;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Otus.Infraestrutura.Models;

    public class PainelEsquerdoReservasHunit : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Sent as the page number with every query. It starts at 1, and only subclasses can change
        /// it.
        /// </summary>
        public short Pagina { get; protected set; } = 1;
        private Lista<ReservaHunitDto> _reservas;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private readonly IWService _service;
        /// <summary>
        /// Set when the user picks a row, or when the list is moved to its first item. Each reload
        /// uses it to select that row again.
        /// </summary>
        private string _idReservaPosicionada;

        public PainelEsquerdoReservasHunit(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, IEventPublisher eventPublisher)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Reservas = new Lista<ReservaHunitDto>();

            FecharCommand = new DelegateCommand(FecharMethod);
            AtualizarReservasCommand = new AsyncCommand(AtualizarReservasHunit);
            PesquisarCommand = new AsyncCommand(Pesquisar);

            // Messages are handled on the main thread. Only Vaga messages act, and only while the
            // left selector holds exactly this panel type. After the reload, the remembered row is
            // selected again and the list view gets focus back after DormirAsync with 100.
            eventPublisher.GetEvent<MensagemResponse>().Subscribe(response =>
            {
                ThreadPrincipal.Executar(async () =>
                {
                if (response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.Vaga &&
                    HelperObject.IsExactlyObject<PainelEsquerdoReservasHunit>(_seletorEsquerdo))
                {
                    await AtualizarReservasHunit();

                    if (!HelperString.IsNullOrEmpty(_idReservaPosicionada))
                        Reservas.Posicionar(x => x.Id.Equals(_idReservaPosicionada));

                        DormirAsync(100, (o) => FocoNoListView = true);
                    }
                });
            });
        }

        public bool FocoNoListView
        {
            get { return GetProperty(() => FocoNoListView); }
            set { SetProperty(() => FocoNoListView, value); }
        }

        public Lista<ReservaHunitDto> Reservas
        {
            get { return GetProperty(() => Reservas); }
            set { SetProperty(() => Reservas, value); }
        }

        public bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            set { SetProperty(() => Habilitado, value); }
        }

        public string TextoPesquisa
        {
            get { return GetProperty(() => TextoPesquisa); }
            set { SetProperty(() => TextoPesquisa, value); }
        }

        /// <summary>
        /// Any failure of the reload is swallowed. The search box is then cleared and focus
        /// restored in every case, so a failed search leaves an empty box and no error.
        /// </summary>
        public async Task Pesquisar()
        {
            try
            {
                await AtualizarReservasHunit();
            }
            catch (Exception)
            {
            }
            finally
            {
                TextoPesquisa = string.Empty;
                RecuperarFoco();
            }
        }

        public async Task AtualizarReservasHunit()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");

                // A null search text goes out as an empty string, together with the current page
                // and the fixed page size of 50.
                var pesquisa = new PesquisaDto { Informacao = new TextoNumericoDto { Texto = HelperString.ToStringEmptyWhenNull(TextoPesquisa) }, Pagina = Pagina, Tamanho = NumeroRegistrosPorPagina};
                var itens = await _service.Canal<IHunitModuleService, Task<IEnumerable<ReservaHunitDto>>>(a => a.ObterReservasPendentesHunit(pesquisa));

                // Each reload puts a new list instance in place, so the selection handler is
                // attached to that instance further down.
                Reservas = new Lista<ReservaHunitDto>();
                Reservas.Adicionar(itens.OrderByDescending(x => x.CreateDateTime));

                // If a reservation is remembered, it is selected again. The right panel then gets
                // whatever ends up selected, or null when that reservation is no longer in the
                // result.
                if (HelperObject.IsNotNull(_idReservaPosicionada))
                {
                    Reservas?.Posicionar(x => x.Id.Equals(_idReservaPosicionada));
                    _seletorDireito.Get<PainelDireitoHunit>().Preencher(HelperObject.IsNull(Reservas.ItemSelecionado) ? null : Reservas?.ItemSelecionado);
                }
                else if (Reservas?.PossuiItemSelecionado ?? false)
                {
                    // This branch runs only when the new list already reports a selected item. The
                    // list moves to its first item and that item's id is remembered.
                    Reservas?.PosicionarNoPrimeiro();
                    _seletorDireito.Get<PainelDireitoHunit>().Preencher(Reservas.ItemSelecionado);
                    _idReservaPosicionada = Reservas.ItemSelecionado.Id;
                }

                // The handler is attached after the positioning above. Because of that, the code's
                // own selection does not run ReservasOnAlterouItemSelecionadoEvent.
                Reservas.AlterouItemSelecionadoEvent += ReservasOnAlterouItemSelecionadoEvent;
                _reservas = new Lista<ReservaHunitDto>();
                _reservas.Adicionar(Reservas.Itens);
            }
            catch (Exception e)
            {
                // The error is written to the console and then rethrown, and the finally block
                // still runs.
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                // Runs whether the reload succeeds or fails. Focus returns to the list, the
                // PainelDireitoHospedagem panel is cleared, and the loader is hidden on the main
                // thread.
                DormirAsync(100, (o) => FocoNoListView = true);
                _seletorDireito.Get<PainelDireitoHospedagem>().Preencher(null);
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        /// <summary>
        /// When the user picks a row, the right selector switches to PainelDireitoHunit and shows
        /// that reservation. Its id is kept for the next reload.
        /// </summary>
        private void ReservasOnAlterouItemSelecionadoEvent(object sender, ReservaHunitDto reservation)
        {
            _seletorDireito.Selecionar<PainelDireitoHunit>();
            _seletorDireito.Get<PainelDireitoHunit>().Preencher(reservation);
            _idReservaPosicionada = reservation.Id;
        }

        public void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            // True only while the right selector's current panel is of type T.
            Habilitado = HelperObject.Is<T>(seletorDireito.Painel);
        }

        public short NumeroRegistrosPorPagina => 50;
        public string TituloPesquisa => "[Ctrl+F] Pesquisar";
        public string ToolTipPesquisa => $"Aqui você pode pesquisar por:\nIdentificador da reserva ou nome do hóspede.";
        public ICommand AtualizarReservasCommand { get; protected set; }
        public ICommand PesquisarCommand { get; protected set; }
        public ICommand FecharCommand { get; protected set; }

        public bool PodeVoltar()
        {
            return true;
        }

        /// <summary>
        /// Unwinds both selectors completely, the left one first.
        /// </summary>
        public void FecharMethod()
        {
            _seletorEsquerdo.VoltarTudo();
            _seletorDireito.VoltarTudo();
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
        }
    }
}
