/*
 * Backs a left-hand panel that lists hotel rooms filtered by occupancy situation and by room
 * grouping. The constructor loads the active groupings from the service and builds the situation
 * list. It also wires the room list's selection to the right-hand hospedagem panel. A search flows
 * from Pesquisar through PreencherQuartosItemSelecionado to one of the Preencher* methods, which
 * call AtualizarMapaQuartos to query the service and have Preencher sort the results into eight
 * per-situation lists. Each Preencher* then copies one or more of those lists into Quartos and
 * calls Posicionar to restore the selection and recompute the totals tooltip. Mapa and
 * ReservasHunit switch the panels shown by the two injected selectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Hospedagens.Models;
using Otus.Modulo.Hospedagens.ViewModels.MapaQuartos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using static Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class PainelEsquerdoListaQuartos : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Page number sent as PesquisaDto.Pagina; Pesquisar resets it to 1 before every search.
        /// </summary>
        public short Pagina { get; protected set; } = 1;

        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Room to reselect after Quartos is rebuilt. Pesquisar captures it before refilling,
        /// SetarQuartoPosicionado sets it, and Posicionar reads it.
        /// </summary>
        private QuartoViewModel _quartoPosicionado;
        /// <summary>
        /// Working copy of Quartos that Pesquisar uses while filtering by grouping, because Quartos
        /// itself is cleared during that filter.
        /// </summary>
        private readonly Lista<QuartoViewModel> _quartos;

        /// <summary>
        /// The eight per-situation buckets are emptied and refilled by Preencher on every
        /// AtualizarMapaQuartos call and then read by the Preencher* methods. Livres is derived
        /// from the groupings rather than taken from the service.
        /// </summary>
        public Lista<QuartoViewModel> Livres { get; set; } = new Lista<QuartoViewModel>();
        public Lista<QuartoViewModel> PreReservado { get; set; } = new Lista<QuartoViewModel>();
        public Lista<QuartoViewModel> Reservado { get; set; } = new Lista<QuartoViewModel>();
        public Lista<QuartoViewModel> AguardandoLimpeza { get; set; } = new Lista<QuartoViewModel>();
        public Lista<QuartoViewModel> Limpeza { get; set; } = new Lista<QuartoViewModel>();
        public Lista<QuartoViewModel> Manutencao { get; set; } = new Lista<QuartoViewModel>();
        public Lista<QuartoViewModel> AguardandoManutencao { get; set; } = new Lista<QuartoViewModel>();
        public Lista<QuartoViewModel> Ocupado { get; set; } = new Lista<QuartoViewModel>();

        /// <summary>
        /// The groupings are fetched first because Preencher resolves each room's description from
        /// AgrupamentosQuartos and derives the free rooms from their QuartosVinculados.
        /// </summary>
        public PainelEsquerdoListaQuartos(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _service = service;
            _seletorEsquerdo = seletorEsquerdo;
            _seletorDireito = seletorDireito;
            _quartos = new Lista<QuartoViewModel>();

            AgrupamentosQuartos = new Lista<AgrupamentoQuartoDto>();
            AgrupamentosQuartos.Adicionar(service.Canal<IAgrupamentoQuartoModuleService, IEnumerable<AgrupamentoQuartoDto>>
                (x => x.ObterAgrupamentosAtivos()));

            // Pseudo-grouping appended after the real ones. Pesquisar skips the grouping filter
            // when it is selected, and lookups by room number hit real groupings before reaching
            // it.
            AgrupamentosQuartos.Adicionar(new AgrupamentoQuartoDto { Id = "Todos", Descricao = "Todos" });

            Quartos = new Lista<QuartoViewModel>();
            // Every change of the selected room is pushed to the right-hand
            // PainelDireitoHospedagem, so the detail panel follows the list.
            Quartos.WhenAlterouItemSelecionado.Subscribe(itemSelecionado =>
            {
                _seletorDireito.Get<PainelDireitoHospedagem>().Preencher(itemSelecionado);
            });

            // The two late-check pseudo-situations come first, followed by the standard
            // situations. The entries whose Codigo is 7 or 5 are then removed so they cannot be
            // chosen here.
            SituacaoHospedagem = new Lista<SituacaoQuarto>();
            SituacaoHospedagem.Adicionar(new CheckInAtrasado());
            SituacaoHospedagem.Adicionar(new CheckOutAtrasado());
            SituacaoHospedagem.Adicionar(SituacoesQuartos.Dados);
            SituacaoHospedagem.Remover(SituacaoHospedagem.Itens.FirstOrDefault(x => x.Codigo.Equals(7)));
            SituacaoHospedagem.Remover(SituacaoHospedagem.Itens.FirstOrDefault(x => x.Codigo.Equals(5)));

            // Must run after SituacaoHospedagem is filled, since it positions within that list.
            PosicionarConfiguracaoSituacaoPadrao();

            // Ctrl+Q is gated by PodeAbrirMapa, while the search command is always executable.
            CtrlQCommand = new DelegateCommand(Mapa, PodeAbrirMapa);
            CtrlHCommand = new DelegateCommand(ReservasHunit, PodeVisualizarReservasHunit);
            PesquisarCommand = new AsyncCommand(Pesquisar, () => true);


        }

        /// <summary>
        /// Selects the situation whose Descricao equals the configured default. When no default is
        /// configured, the last item left in the list after the removals is selected instead.
        /// </summary>
        public void PosicionarConfiguracaoSituacaoPadrao()
        {
            if (!ConfiguracaoDto.Geral.SituacaoPadraoMapaQuartos.Valor.IsEmpty())
                SituacaoHospedagem.Posicionar(x => x.Descricao.Equals(ConfiguracaoDto.Geral.SituacaoPadraoMapaQuartos.Valor));
            else
                SituacaoHospedagem.PosicionarNoUltimo();
        }

        /// <summary>
        /// Keeps the map from opening while AtualizarMapaQuartos is still running, because that
        /// method holds PesquisandoQuartos true for the whole request.
        /// </summary>
        public bool PodeAbrirMapa()
        {
            return !PesquisandoQuartos;
        }

        public Lista<SituacaoQuarto> SituacaoHospedagem
        {
            get { return GetProperty(() => SituacaoHospedagem); }
            set { SetProperty(() => SituacaoHospedagem, value); }
        }

        public Lista<QuartoViewModel> Quartos
        {
            get { return GetProperty(() => Quartos); }
            set { SetProperty(() => Quartos, value); }
        }

        public string ToolTipTotais
        {
            get { return GetProperty(() => ToolTipTotais); }
            set { SetProperty(() => ToolTipTotais, value); }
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

        public short NumeroRegistrosPorPagina
        {
            get { return 50; }
        }

        public Lista<AgrupamentoQuartoDto> AgrupamentosQuartos { get; set; }

        /// <summary>
        /// Ctrl+H is enabled when at least one of the login, password or hotel code settings is
        /// filled in.
        /// </summary>
        public bool PodeVisualizarReservasHunit()
        {
            return
                !ConfiguracaoDto.Geral.LoginHunit.Valor.IsNullOrEmpty()
                || !ConfiguracaoDto.Geral.SenhaHunit.Valor.IsNullOrEmpty()
                 || !ConfiguracaoDto.Geral.CodigoHotelHunit.Valor.IsNullOrEmpty();
        }

        /// <summary>
        /// Awaits the reservations refresh before switching both selectors, so the reservations
        /// panels appear with data already loaded.
        /// </summary>
        public async void ReservasHunit()
        {
            await _seletorEsquerdo.Get<PainelEsquerdoReservasHunit>().AtualizarReservasHunit();
            _seletorEsquerdo.Selecionar<PainelEsquerdoReservasHunit>();
            _seletorDireito.Selecionar<PainelDireitoHunit>();
        }

        /// <summary>
        /// Runs a full search: fills Quartos for the selected situation, optionally drops free
        /// rooms, then narrows the list to the selected grouping.
        /// </summary>
        public async Task Pesquisar()
        {
            try
            {
                Pagina = 1;
                // Remembered before the list is replaced, so Posicionar can reselect the same room
                // by Id afterwards.
                _quartoPosicionado = Quartos?.ItemSelecionado;

                await PreencherQuartosItemSelecionado(SituacaoHospedagem.ItemSelecionado.Codigo);

                // Free rooms are built from the groupings and not from the service results, so
                // they ignore the search text. With a text search under the all-situations filter,
                // removing them leaves only rooms the service matched.
                if (SituacaoHospedagem.ItemSelecionado.Codigo.Equals(SituacaoQuarto.Todos) && !TextoPesquisa.IsNullOrEmpty())
                {
                    foreach (QuartoViewModel item in Livres.Itens)
                        Quartos.Remover(item);
                }

                // A return inside the try still runs the finally block, so the search text is
                // cleared and focus is restored here too.
                if (AgrupamentosQuartos.ItemSelecionado.Id.Equals("Todos"))
                    return;

                // The current list is copied first because Quartos is cleared next and refilled
                // from this copy.
                _quartos.Limpar();
                _quartos.Adicionar(Quartos.Itens);

                Quartos.Limpar();

                // The result follows the grouping's QuartosVinculados order, and every view model
                // of a matching number is kept. For example, with groups {102,101} and Quartos
                // 101,102,201, the result is 102 then 101.
                foreach (int grupo in AgrupamentosQuartos.ItemSelecionado.QuartosVinculados)
                    Quartos.Adicionar(_quartos.Itens.Where(x => x.Numero.Equals(grupo)));

            }
            catch (Exception)
            {


            }
            finally
            {
                // The search text is cleared after every search, successful or not, so the next
                // search runs unfiltered unless new text is typed.
                TextoPesquisa = string.Empty;
                RecuperarFoco();
            }
        }

        /// <summary>
        /// Maps a situation code to its filler. Livres and Vistoriado share the free-room filler,
        /// and any code not listed, such as the all-situations entry, falls to PreencherTodos.
        /// </summary>
        public async Task PreencherQuartosItemSelecionado(int situacaoSelecionada)
        {
            switch (situacaoSelecionada)
            {
                case SituacaoQuarto.Livres: await PreencherQuartosLivres(); break;
                case SituacaoQuarto.Vistoriado: await PreencherQuartosLivres(); break;
                case SituacaoQuarto.PreReserva: await PreencherQuartosPreReseservados(); break;
                case SituacaoQuarto.Reservado: await PreencherQuartosReservados(); break;
                case SituacaoQuarto.Ocupado: await PreencherQuartosOcupados(); break;
                case SituacaoQuarto.AguardandoLimpeza: await PreencherQuartosAguardandoLimpeza(); break;
                case SituacaoQuarto.Limpeza: await PreencherQuartosLimpeza(); break;
                case SituacaoQuarto.Manutencao: await PreencherQuartosManutencao(); break;
                case SituacaoQuarto.AguardandoManutencao: await PreencherQuartosAguardandoManutencao(); break;
                case SituacaoQuarto.CheckInAtrasado: await PreencherQuartosCheckInAtrasado(); break;
                case SituacaoQuarto.CheckOutAtrasado: await PreencherQuartosCheckOutAtrasado(); break;
                default: await PreencherTodos(); break;
            }
        }

        /// <summary>
        /// Reloads every room, selects the all-situations entry so the list matches the map, then
        /// projects rooms and groupings onto the map panel before showing it.
        /// </summary>
        public async void Mapa()
        {
            await PreencherTodos();

            SituacaoHospedagem.Posicionar(x => x.Codigo.Equals(SituacaoQuarto.Todos));
            _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().ProjetarQuartos(Quartos.Itens, AgrupamentosQuartos.Itens);
            _seletorEsquerdo.Selecionar<PainelEsquerdoMapaQuartos>();
        }

        /// <summary>
        /// Habilitado becomes true only when the right selector's current panel is of type T.
        /// </summary>
        public void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            Habilitado = seletorDireito.Painel.Is<T>();
        }

        /// <summary>
        /// Shows the loader and raises PesquisandoQuartos (which disables Ctrl+Q), then queries
        /// active hospedagens for the situation code using the current search text and page. If the
        /// call throws, Preencher is skipped, the error is shown, and the buckets keep whatever
        /// they held. The finally block always hides the loader and clears the flag.
        /// </summary>
        public async Task AtualizarMapaQuartos(int situacaoQuarto)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");

                PesquisandoQuartos = true;

                var pesquisa = new PesquisaDto
                {
                    Informacao = new TextoNumericoDto { Texto = TextoPesquisa.ToStringEmptyWhenNull() },
                    Pagina = Pagina
                };

                var result = await _service.Canal<IHospedagemModuleService, Task<IEnumerable<HospedagemDto>>>
                    (x => x.ObterHospedagensAtivas(pesquisa, situacaoQuarto));

                Preencher(result);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                PesquisandoQuartos = false;
            }
        }

        public bool PesquisandoQuartos
        {
            get { return GetProperty(() => PesquisandoQuartos); }
            set { SetProperty(() => PesquisandoQuartos, value); }
        }

        /// <summary>
        /// Rebuilds all eight buckets from a service result; each hospedagem becomes one view model
        /// in the bucket for its situation code.
        /// </summary>
        private void Preencher(IEnumerable<HospedagemDto> result)
        {
            LimparTodosQuartos();

            foreach (var hospedagemDto in result)
            {
                int numeroQuartoDto = hospedagemDto.Quarto.ToInt();
                // The description comes from the first grouping listing this room number; because
                // the pseudo-grouping was appended last, real groupings win.
                string tipoQuarto = AgrupamentosQuartos.Itens.FirstOrDefault(x => x.QuartosVinculados.Contains(numeroQuartoDto)).Descricao;


                // Only six codes are matched explicitly. Every other code, including the occupied
                // one, produces a QuartoOcupadoViewModel.
                switch (hospedagemDto.SituacaoHospedagem.Codigo)
                {
                    case SituacaoQuarto.PreReserva:
                        PreReservado.Adicionar(new QuartoPreReservadoViewModel(numeroQuartoDto, tipoQuarto, hospedagemDto));
                        break;

                    case SituacaoQuarto.Reservado:
                        Reservado.Adicionar(new QuartoReservadoViewModel(numeroQuartoDto, tipoQuarto, hospedagemDto));
                        break;

                    case SituacaoQuarto.AguardandoLimpeza:
                        AguardandoLimpeza.Adicionar(new QuartoAguardandoLimpezaViewModel(numeroQuartoDto, tipoQuarto, hospedagemDto));
                        break;

                    case SituacaoQuarto.Limpeza:
                        Limpeza.Adicionar(new QuartoLimpezaViewModel(numeroQuartoDto, tipoQuarto, hospedagemDto));
                        break;

                    case SituacaoQuarto.Manutencao:
                        Manutencao.Adicionar(new QuartoManutencaoViewModel(numeroQuartoDto, tipoQuarto, hospedagemDto));
                        break;

                    case SituacaoQuarto.AguardandoManutencao:
                        AguardandoManutencao.Adicionar(new QuartoAguardandoManutencaoViewModel(numeroQuartoDto, tipoQuarto, hospedagemDto));
                        break;

                    default:
                        Ocupado.Adicionar(new QuartoOcupadoViewModel(numeroQuartoDto, tipoQuarto, hospedagemDto));
                        break;
                }
            }

            List<int> idsOcupados = Ocupado.Itens.Select(x => x.Numero).ToListEmptyWhenNull();

            List<int> idsAguardandoLimpeza = AguardandoLimpeza.Itens.Select(x => x.Numero).ToListEmptyWhenNull();

            List<int> idsAguardandoManutencao = AguardandoManutencao.Itens.Select(x => x.Numero).ToListEmptyWhenNull();

            List<int> idsLimpeza = Limpeza.Itens.Select(x => x.Numero).ToListEmptyWhenNull();

            List<int> idsManutencao = Manutencao.Itens.Select(x => x.Numero).ToListEmptyWhenNull();

            // Only occupied, cleaning and maintenance rooms count as taken. Pre-reserved and
            // reserved rooms are not subtracted, so such a room can also appear in Livres.
            IEnumerable<int> idsComHospedes = idsOcupados.Concat(idsAguardandoLimpeza).Concat(idsLimpeza).Concat(idsAguardandoManutencao).Concat(idsManutencao);

            // Every room number listed by any grouping forms the universe of rooms from which the
            // free ones are derived.
            List<int> todosOsQuartos = AgrupamentosQuartos.Itens.SelectMany(x => x.QuartosVinculados).ToList();

            // Except yields distinct numbers, so a room listed in two groupings appears once. For
            // example, groupings {101,102,103} with 101 occupied and 102 reserved yield free rooms
            // 102 and 103, each carrying a HospedagemDtoNull.
            Livres.Adicionar(todosOsQuartos.Except(idsComHospedes).Select(x => new QuartoLivreViewModel(x,
                AgrupamentosQuartos.Itens.FirstOrDefault(y => y.QuartosVinculados.Contains(x)).Descricao, new HospedagemDtoNull())));
        }

        /// <summary>
        /// Null-conditional calls guard against a bucket having been replaced with null through its
        /// public setter.
        /// </summary>
        public void LimparTodosQuartos()
        {
            Livres?.Limpar();
            PreReservado?.Limpar();
            Reservado?.Limpar();
            AguardandoLimpeza?.Limpar();
            Limpeza?.Limpar();
            Ocupado?.Limpar();
            Manutencao?.Limpar();
            AguardandoManutencao?.Limpar();
        }

        /// <summary>
        /// Looks up the room by its Id. If no match is found, the field becomes null and Posicionar
        /// falls back to its second branch.
        /// </summary>
        public void SetarQuartoPosicionado(string hospedagemReferencia)
        {
            _quartoPosicionado = Quartos?.Itens.FirstOrDefault(x => x.Id.Equals(hospedagemReferencia));
            Posicionar();
        }

        /// <summary>
        /// Restores the selection and recomputes ToolTipTotais after Quartos has been rebuilt.
        /// </summary>
        public void Posicionar()
        {
            if (_quartoPosicionado.IsNotNull())
            {
                // Matching is done by Id rather than by reference, because every rebuild creates
                // new view model instances.
                Quartos?.Posicionar(x => x.Id.Equals(_quartoPosicionado.Id));
                RecuperarFoco();
            }
            else if (Quartos?.PossuiItemSelecionado ?? false)
            {
                Quartos?.PosicionarNoPrimeiro();
                RecuperarFoco();
            }

            // The total counts distinct room numbers, while the other lines count view models. For
            // example, room 101 with two hospedagens plus free room 102 gives a total of 2.
            ToolTipTotais = $"Total de quartos: {Quartos.Itens.Select(x => x.Numero).Distinct().Count()}\n" +
                            $"Check-in atrasado: {Quartos.Itens.Count(x => x.CheckInAtrasado)} \n" +
                            $"Check-out atrasado: {Quartos.Itens.Count(x => x.CheckoutAtrasado)} \n" +
                            $"Entra hoje: {Quartos.Itens.Count(x => x.EntraHoje)} \n" +
                            $"Sai hoje: {Quartos.Itens.Count(x => x.SaiHoje)}";


        }

        /// <summary>
        /// Requests every situation, concatenates all eight buckets, and sorts the combined list by
        /// room number.
        /// </summary>
        public async Task PreencherTodos()
        {
            await AtualizarMapaQuartos(SituacaoQuarto.Todos);

            Quartos.Limpar();
            Quartos.Adicionar(Livres.Itens);
            Quartos.Adicionar(PreReservado.Itens);
            Quartos.Adicionar(Reservado.Itens);
            Quartos.Adicionar(Ocupado.Itens);
            Quartos.Adicionar(AguardandoLimpeza.Itens);
            Quartos.Adicionar(Limpeza.Itens);
            Quartos.Adicionar(Manutencao.Itens);
            Quartos.Adicionar(AguardandoManutencao.Itens);


            // The sorted sequence is materialized before Quartos is cleared; a lazy OrderBy over
            // Quartos would otherwise enumerate the emptied list. OrderBy is stable, so rooms
            // sharing a number keep bucket order, with free rooms first.
            var data = new List<QuartoViewModel>(Quartos.Itens.OrderBy(x => x.Numero));

            Quartos.Limpar();
            Quartos.Adicionar(data);

            Posicionar();
        }

        /// <summary>
        /// Requests all situations rather than only free rooms, because Livres is computed by
        /// subtracting every taken room. A narrower query would leave the other buckets incomplete
        /// and mark those rooms as free.
        /// </summary>
        public async Task PreencherQuartosLivres()
        {
            await AtualizarMapaQuartos(SituacaoQuarto.Todos);

            Quartos.Limpar();
            Quartos.Adicionar(Livres.Itens.OrderBy(x => x.Numero));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        /// <summary>
        /// Only the requested situation is fetched, so the other buckets afterwards reflect just
        /// what the service returned for that code.
        /// </summary>
        public async Task PreencherQuartosReservados()
        {
            await AtualizarMapaQuartos(SituacaoQuarto.Reservado);

            Quartos.Limpar();
            Quartos.Adicionar(Reservado.Itens.OrderBy(x => x.Numero));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        public async Task PreencherQuartosAguardandoLimpeza()
        {
            await AtualizarMapaQuartos(SituacaoQuarto.AguardandoLimpeza);

            Quartos.Limpar();
            Quartos.Adicionar(AguardandoLimpeza.Itens.OrderBy(x => x.Numero));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        public async Task PreencherQuartosLimpeza()
        {
            await AtualizarMapaQuartos(SituacaoQuarto.Limpeza);

            Quartos.Limpar();
            Quartos.Adicionar(Limpeza.Itens.OrderBy(x => x.Numero));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        public async Task PreencherQuartosManutencao()
        {
            await AtualizarMapaQuartos(SituacaoQuarto.Manutencao);

            Quartos.Limpar();
            Quartos.Adicionar(Manutencao.Itens.OrderBy(x => x.Numero));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        public async Task PreencherQuartosPreReseservados()
        {
            await AtualizarMapaQuartos(SituacaoQuarto.PreReserva);

            Quartos.Limpar();
            Quartos.Adicionar(PreReservado.Itens.OrderBy(x => x.Numero));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        public async Task PreencherQuartosOcupados()
        {
            await AtualizarMapaQuartos(SituacaoQuarto.Ocupado);

            Quartos.Limpar();
            Quartos.Adicionar(Ocupado.Itens.OrderBy(x => x.Numero));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        public async Task PreencherQuartosAguardandoManutencao()
        {
            await AtualizarMapaQuartos(SituacaoQuarto.AguardandoManutencao);

            Quartos.Limpar();
            Quartos.Adicionar(AguardandoManutencao.Itens.OrderBy(x => x.Numero));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        /// <summary>
        /// Reloads everything, then keeps late check-ins from the occupied, pre-reserved and
        /// reserved buckets only, sorted together by number.
        /// </summary>
        public async Task PreencherQuartosCheckInAtrasado()
        {
            await PreencherTodos();

            Quartos.Limpar();
            Quartos.Adicionar(Ocupado.Itens.Where(x => x.CheckInAtrasado));
            Quartos.Adicionar(PreReservado.Itens.Where(x => x.CheckInAtrasado));
            Quartos.Adicionar(Reservado.Itens.Where(x => x.CheckInAtrasado));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        /// <summary>
        /// Reloads everything, then keeps late check-outs from the occupied, pre-reserved and
        /// reserved buckets; the final Ordenar sorts across all three.
        /// </summary>
        public async Task PreencherQuartosCheckOutAtrasado()
        {
            await PreencherTodos();

            Quartos.Limpar();
            Quartos.Adicionar(Ocupado.Itens.Where(x => x.CheckoutAtrasado).OrderBy(x => x.Numero));
            Quartos.Adicionar(PreReservado.Itens.Where(x => x.CheckoutAtrasado).OrderBy(x => x.Numero));
            Quartos.Adicionar(Reservado.Itens.Where(x => x.CheckoutAtrasado).OrderBy(x => x.Numero));
            Quartos.Ordenar(x => x.Numero);

            Posicionar();
        }

        /// <summary>
        /// Replaces, on the main thread, the list item whose Hospedagem.Id matches with a view
        /// model of the type for its new situation, using the same routing as Preencher, then
        /// selects it. The buckets are left untouched until the next AtualizarMapaQuartos, and the
        /// item stays in Quartos even if it no longer fits the selected filter.
        /// </summary>
        public void AtualizarHospedagem(HospedagemDto hospedagemDto)
        {
            ThreadPrincipal.Executar(() =>
            {
                switch (hospedagemDto.SituacaoHospedagem.Codigo)
                {
                    case SituacaoQuarto.PreReserva:
                        Quartos.Substituir(x => x.Hospedagem.Id.Equals(hospedagemDto.Id),
                            new QuartoPreReservadoViewModel(hospedagemDto.Quarto,
                                AgrupamentosQuartos.Itens.FirstOrDefault(y => y.QuartosVinculados.Contains(hospedagemDto.Quarto)).Descricao,
                                hospedagemDto));
                        break;
                    case SituacaoQuarto.Reservado:
                        Quartos.Substituir(x => x.Hospedagem.Id.Equals(hospedagemDto.Id),
                            new QuartoReservadoViewModel(hospedagemDto.Quarto,
                                AgrupamentosQuartos.Itens.FirstOrDefault(y => y.QuartosVinculados.Contains(hospedagemDto.Quarto)).Descricao, 
                                hospedagemDto));
                        break;
                    case SituacaoQuarto.AguardandoLimpeza:
                        Quartos.Substituir(x => x.Hospedagem.Id.Equals(hospedagemDto.Id),
                            new QuartoAguardandoLimpezaViewModel(hospedagemDto.Quarto,
                                AgrupamentosQuartos.Itens.FirstOrDefault(y => y.QuartosVinculados.Contains(hospedagemDto.Quarto)).Descricao,
                                hospedagemDto));
                        break;
                    case SituacaoQuarto.Limpeza:
                        Quartos.Substituir(x => x.Hospedagem.Id.Equals(hospedagemDto.Id),
                            new QuartoLimpezaViewModel(hospedagemDto.Quarto,
                                AgrupamentosQuartos.Itens.FirstOrDefault(y => y.QuartosVinculados.Contains(hospedagemDto.Quarto)).Descricao,
                                hospedagemDto));
                        break;
                    case SituacaoQuarto.Manutencao:
                        Quartos.Substituir(x => x.Hospedagem.Id.Equals(hospedagemDto.Id),
                            new QuartoManutencaoViewModel(hospedagemDto.Quarto,
                                AgrupamentosQuartos.Itens.FirstOrDefault(y => y.QuartosVinculados.Contains(hospedagemDto.Quarto)).Descricao, 
                                hospedagemDto));
                        break;
                    case SituacaoQuarto.AguardandoManutencao:
                        Quartos.Substituir(x => x.Hospedagem.Id.Equals(hospedagemDto.Id),
                            new QuartoAguardandoManutencaoViewModel(hospedagemDto.Quarto,
                                AgrupamentosQuartos.Itens.FirstOrDefault(y => y.QuartosVinculados.Contains(hospedagemDto.Quarto)).Descricao,
                                hospedagemDto));
                        break;
                    default:
                        Quartos.Substituir(x => x.Hospedagem.Id.Equals(hospedagemDto.Id),
                            new QuartoOcupadoViewModel(hospedagemDto.Quarto,
                                AgrupamentosQuartos.Itens.FirstOrDefault(y => y.QuartosVinculados.Contains(hospedagemDto.Quarto)).Descricao, 
                                hospedagemDto));
                        break;
                }

                Quartos.Posicionar(x => x.Hospedagem.Id.Equals(hospedagemDto.Id));
            });
        }

        /// <summary>
        /// A null argument is ignored. Otherwise the room is removed by Id from both the visible
        /// list and the working copy, and the right panel is cleared.
        /// </summary>
        public void Remover(QuartoViewModel viewModel)
        {
            if (viewModel.IsNull())
            {
                return;
            }

            Quartos.Remover(Quartos.Itens.FirstOrDefault(x => x.Id.Equals(viewModel.Id)));
            _quartos.Remover(_quartos.Itens.FirstOrDefault(x => x.Id.Equals(viewModel.Id)));
            _seletorDireito.Get<PainelDireitoHospedagem>().Preencher(null);
        }

        public string TituloPesquisa
        {
            get { return "[Ctrl+F] Pesquisar"; }
        }

        public string ToolTipPesquisa
        {
            get { return "Aqui você pode pesquisar por:\nNúmero do quarto, nome de algum cliente vinculado a hospedagem ou placa do veículo."; }
        }

        /// <summary>
        /// Runs a full search for the current situation and grouping whenever the panel is loaded.
        /// </summary>
        public async void Load()
        {
            await Pesquisar();
        }

        public void FecharMethod()
        {

        }

        public void UnLoad()
        {

        }

        /// <summary>
        /// This panel never offers back navigation.
        /// </summary>
        public bool PodeVoltar()
        {
            return false;
        }


        public ICommand CtrlQCommand { get; set; }
        public ICommand CtrlHCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }
        public ICommand ScrollChangedCommand { get; set; }
    }
}
