/*
 * Shows the turn's NFC-e movements that still have pendencies and lets the operator query their
 * situation or print a summary slip. The caller fills the list through
 * SetarMovimentacoesComPendencias and supplies the turn through SetarTurno. ConsultarSituacao then
 * walks the list on a separate thread, calling the remote NFC-e service item by item and
 * marshalling UI updates back through ThreadPrincipal. Imprimir builds fixed-width text lines
 * sized to the configured paper roll and hands them to the non-fiscal printer. The _processando
 * flag is shared by the query loop, the query command and PodeVoltar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Menus;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.Base;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.Comuns;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelResumoNfceTurno : PainelListaBase<PainelResumoNfceTurno, InformacaoPainelResumoNfceTurno>, IAtalhos
    {
        private readonly IWService _service;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        public PainelResumoNfceTurno()
        {
        }

        /// <summary>
        /// Each command is bound to a can-execute predicate, so F2 and F3 stay disabled while the
        /// list is empty.
        /// </summary>
        public PainelResumoNfceTurno(Seletor<IPainel> seletor, IWService service, IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(seletor)
        {
            _service = service;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            ConsultarSituacaoCommand = new DelegateCommand(ConsultarSituacao, PodeConsultarSituacao);
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            Lista.SetarCabecalho(Cabecalho<CabecalhoResumoNfceTurno>.Criar());
        }

        /// <summary>
        /// Replaces, rather than appends to, the current rows, so calling it again never duplicates
        /// items.
        /// </summary>
        public void SetarMovimentacoesComPendencias(IEnumerable<MovimentacaoBaseDto> dtos)
        {
            Lista.Limpar();
            Lista.Adicionar(dtos.Select(dto => new InformacaoPainelResumoNfceTurno(dto)));
        }

        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        /// <summary>
        /// Blocks a second query run while one is in progress, and also when there is nothing to
        /// query.
        /// </summary>
        private bool PodeConsultarSituacao()
        {
            return Lista.IsNotNull() && Lista.Itens.Any() && !_processando;
        }

        /// <summary>
        /// Set and cleared around each item inside the query loop, so it only guards the time spent
        /// on one item at a time.
        /// </summary>
        private bool _processando;

        /// <summary>
        /// Moves the list cursor to the first row, then advances it once per processed item, so the
        /// highlighted row follows the query's progress.
        /// </summary>
        public void ConsultarSituacao()
        {
            Lista.PosicionarNoPrimeiro();
            // The async lambda runs as an async void delegate, so the thread exits at the first
            // await and the rest runs as a continuation; this is why list-position and DTO updates
            // go through ThreadPrincipal.Executar.
            new System.Threading.Thread(async () =>
            {
                LoaderProcessoService.MostrarLoader("Consultando situação... Aguarde!");
                foreach (var item in Lista.Itens)
                {
                    try
                    {
                        _processando = true;
                        ProcessMessages();
                        // Items with situation code 6 are not sent to the service; they only
                        // receive a fixed message.
                        if (item.Dto.Situacao.Codigo == 6)
                        {
                            item.Mensagem = "Movimentação rejeitada deve ser corrigida ou inutilizada manualmente.";
                            continue;
                        }

                        // The service returns a refreshed DTO, which is applied on the main thread
                        // so bound views update safely.
                        var nfce = await _service.Canal<INotaFiscalConsumidorEletronicaModuleService, Task<MovimentacaoDto>>(service => service.ConsultarSituacao(item.Dto));
                        ThreadPrincipal.Executar(() => item.AtualizarDto(nfce));
                    }
                    catch (Exception ex)
                    {
                        // A failure is recorded on that row only and the loop carries on with the
                        // next item.
                        item.Mensagem = HelperException.GetLastException(ex).Message;
                    }
                    finally
                    {
                        _processando = false;
                    }

                    ThreadPrincipal.Executar(() =>
                    {
                        Lista.PosicionarNoProximo();
                    });
                }

                // Runs once, after every item has been visited, and shows the completion dialog
                // whatever the individual results were.
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();
                    DialogoFactory.MostrarDialogoConfirma("Concluído!");
                });
            }).Start();
        }

        public bool PodeImprimir() => Lista.IsNotNull() && Lista.Itens.Any();

        /// <summary>
        /// SetarTurno must have been called first, because the header reads the opening time and
        /// the operator from _turno.
        /// </summary>
        public void Imprimir()
        {
            var linhas = new List<string>();

            // 58 mm rolls get 32 columns, any other size gets 40; every separator and row is
            // fitted to this width.
            var size = DadosSistema.TamanhoBobina == TamanhoBobina.TAMANHO_58MM ? 32 : 40;
            linhas.Add("NFC-e com pendências no turno");
            linhas.Add("".PadRight(size, '-'));
            linhas.Add($"{_turno.DataHoraAbertura:dd/MM/yyyy HH:mm} a {DateTime.Now:dd/MM/yyyy HH:mm}");
            linhas.Add($"Operador: {_turno.Usuario.Nome}");
            linhas.Add("".PadRight(size, '-'));

            foreach (var informacao in Lista.Itens)
            {
                var numero = $"{informacao.Dto.Numero} ".PadRight(10, ' ');
                var data = $"{informacao.Dto.DataHoraEmissao:dd/MM/yyyy} ";
                var espaco = numero.Length + data.Length;
                // The total is right-aligned into the space left on the line, e.g. width 40 with a
                // 10-character number and an 11-character date leaves 19 columns for it.
                var total = $"{informacao.Dto.Total:c2}".PadLeft(size - espaco, ' ');
                linhas.Add($"{numero}{data}{total}");
                linhas.Add("".PadRight(size, '-'));
            }

            linhas.Add($"Gerado em {DateTime.Now:dd/MM/yyyy HH:mm}");

            _impressoraNaoFiscalService.Imprimir(linhas);
        }

        private TurnoDto _turno;

        public void SetarTurno(TurnoDto turnoFechado)
        {
            _turno = turnoFechado;
        }

        #region Painel

        public string Titulo { get { return "NFC-e com pendências no turno"; } }

        /// <summary>
        /// Navigation back is refused while an item is being queried.
        /// </summary>
        public override bool PodeVoltar()
        {
            return !_processando;
        }

        #endregion
        #region ViewModel

        public System.Windows.Input.ICommand ConsultarSituacaoCommand { get; set; }

        public System.Windows.Input.ICommand ImprimirCommand { get; set; }

        /// <summary>
        /// Builds a fresh list on every read; the texts match the F2 and F3 commands.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos =>
            new List<string>
            {
                "[ F2 ] Consultar situação",
                "[ F3 ] Imprimir"
            };

        #endregion
    }
}
