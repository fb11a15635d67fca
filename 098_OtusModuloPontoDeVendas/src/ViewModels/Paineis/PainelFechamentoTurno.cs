/*
 * Drives the point-of-sale panel that closes the logged-in user's open shift. Load runs on a
 * separate thread. It fetches the open shift, syncs today's movements, then may redirect to
 * fuel-dispensing emission or to the NFC-e pendency summary before opening the cash drawer. The
 * user fills per-payment totals and a note, and F2Method sends them to the shift service, prints
 * the closing and returns. The shift loaded by Load is shared with the NFC-e check and with
 * F2Method, so F2 only works after Load has set it. Processando blocks F2 while that background
 * work runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Models;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using MelriRa.Application.Main.Dto.Auxiliares.Documentos;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Main.Entities;
using MelriRa.Domain.Main.ValueObjects.PontoDeVendas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ExtensionsMvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using IWService = MelriRa.Infrastructure.Crosscutting.Interfaces.IWService;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelFechamentoTurno : PainelInteracao<PainelAberturaTurno>
    {
        private readonly IEmissorService _emissorService;
        private readonly IWService _service;
        /// <summary>
        /// Left-side selector, used only to read the pending fuel dispensings listed in
        /// PainelEsquerdoPosto; the right-side selector goes to the base as Seletor.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private readonly ISessaoService _sessaoService;
        /// <summary>
        /// The only total built as a focusable item; it is also the first entry added to Campos.
        /// </summary>
        private ItemInteracaoDecimalFocusable _totalEspecie;
        private ItemInteracaoDecimal _totalCheque;
        private ItemInteracaoDecimal _totalCartao;
        private ItemInteracaoDecimal _totalVale;
        private ItemInteracaoDecimal _totalDepositoBancario;
        private ItemInteracaoDecimal _totalTed;
        private ItemInteracaoDecimal _totalDoc;
        private ItemInteracaoDecimal _totalValePresente;
        private ItemInteracaoDecimal _totalOutrasEspecies;
        private ItemInteracaoDecimal _totalCarteirasDigitais;
        private ItemInteracaoDecimal _totalPrazo;
        private ItemInteracaoDecimal _totalCreditoLoja;
        private ItemInteracaoTexto _observacao;
        /// <summary>
        /// Set by Load and still null before it; the NFC-e check and F2Method both dereference it.
        /// </summary>
        private TurnoDto _turnoDto;
        /// <summary>
        /// Once set, later Load runs skip the fuel and NFC-e checks, so reopening this panel from
        /// the NFC-e summary does not redirect again; FecharMethod clears it.
        /// </summary>
        private bool _navegouPainelPendenciasNfce;
        private readonly SincronizacaoService _sincronizacaoService;

        public PainelFechamentoTurno()
        {
        }

        public PainelFechamentoTurno(IRepositoryRead<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao> movimentacaoRepositoryRead, IRepositoryRead<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf.RegistroPafEcf> registroPafEcfRepositoryRead, IRepositoryRead<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms.TransacaoPbm> transacaoPbmRepositoryRead, IEmissorService emissorService, IWService service, Seletor<IPainel> seletorEsquerdo, Seletor<IPainel> seletorDireito, ISessaoService sessaoService) : base(seletorDireito)
        {
            _emissorService = emissorService;
            _service = service;
            _seletorEsquerdo = seletorEsquerdo;
            _sessaoService = sessaoService;

            _totalEspecie = ItemInteracaoBase<ItemInteracaoDecimalFocusable, decimal>.Criar().ComDescricao("Total em espécie").Build();
            _totalCheque = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em cheque").Build();
            _totalCartao = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em cartão").Build();
            _totalVale = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em vale").Build();
            _totalDepositoBancario = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em depósito bancário").Build();
            _totalTed = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em TED").Build();
            _totalDoc = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em DOC").Build();
            _totalValePresente = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em vale presente").Build();
            _totalCarteirasDigitais = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em carteiras digitais").Build();
            _totalCreditoLoja = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em crédito loja").Build();
            _totalOutrasEspecies = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em outras espécies").Build();
            _observacao = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar().ComDescricao("Observação").Build();
            _totalPrazo = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar().ComDescricao("Total em prazo/pgto posterior").Build();
            // The order of these Add calls is the order of the items in Campos.
            Campos.Add(_totalEspecie);
            Campos.Add(_totalCheque);
            Campos.Add(_totalCartao);
            Campos.Add(_totalVale);
            Campos.Add(_totalValePresente);
            Campos.Add(_totalCreditoLoja);
            Campos.Add(_totalCarteirasDigitais);
            Campos.Add(_totalOutrasEspecies);

            // Deposit, TED and DOC are offered only when the emitter is neither ECF nor manual
            // note. They are still created, cleared and sent in F2Method, so when hidden they
            // carry their cleared values.
            if(emissorService.IsNot<IEcfService>() && emissorService.IsNot<INotaManualService>())
            {
                Campos.Add(_totalDepositoBancario);
                Campos.Add(_totalTed);
                Campos.Add(_totalDoc);
            }

            Campos.Add(_totalPrazo);
            Campos.Add(_observacao);

            // Built from the read repositories and the same service channel used elsewhere here.
            _sincronizacaoService = new SincronizacaoService(movimentacaoRepositoryRead, registroPafEcfRepositoryRead, transacaoPbmRepositoryRead, service);
        }

        public override void Load()
        {
            // The async lambda becomes a void delegate, so the thread ends at the first await and
            // the rest continues elsewhere. Every exception is caught inside, because nothing
            // awaits this work.
            new System.Threading.Thread(async () =>
            {
                Processando = true;
                LoaderProcessoService.MostrarLoader("Verificando turno aberto...");
                try
                {
                    // Blocks on .Result inside the channel call, which is acceptable only because
                    // this runs off the UI thread.
                    _turnoDto = _service.Canal<ITurnoModuleService, TurnoDto>(service => service.ObterTurnoAbertoDoUsuarioLogadoAsync().Result);
                    // A null-object result means there is no open shift; throwing routes it to the
                    // catch, which shows the message and leaves the panel.
                    if (_turnoDto.Is<TurnoDtoNull>())
                    {
                        throw new Exception("Nenhum turno aberto");
                    }

                    await Sincronizar();

                    // The fuel and NFC-e checks run before the drawer opens, and they may already
                    // have navigated away by then.
                    VerificarFechamentoTurnoPostoCombustivel();
                    AbrirGaveta();
                }
                catch (Exception e)
                {
                    // Dialogs and navigation must run on the UI thread, so the error display and
                    // Voltar are marshalled there.
                    ThreadPrincipal.Executar(() =>
                    {
                        e.ShowLastException();
                        Seletor.Voltar();
                    });
                }
                finally
                {
                    // Always runs, so the loader is hidden and F2 can be enabled again even after
                    // a failure.
                    LoaderProcessoService.EsconderLoader();
                    Processando = false;
                    RaisePropertyChanged(() => Processando);
                    RecuperarFoco();
                }
            }).Start();
        }

        /// <summary>
        /// Abre gaveta na entrada do modulo PDV (Apenas no fechamento do turno)
        /// </summary>
        private void AbrirGaveta()
        {
            // Uses the session service. A null result means the right is missing, and the drawer
            // then stays closed without an error.
            var permitir = _sessaoService.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.PontoDeVenda, MelriRa.Infrastructure.Crosscutting.Right.PermitirAbrirGaveta>();

            if (permitir == null) return;
            
            _emissorService.AbrirGaveta();
        }

        public bool Processando
        {
            get { return GetProperty(() => Processando); }
            set { SetProperty(() => Processando, value); }
        }

        public async Task Sincronizar()
        {
            // Start and end are both today, so only today's movements are synchronized.
            _sincronizacaoService.DataInicial = DateTime.Today;
            _sincronizacaoService.DataFinal = DateTime.Today;

            // The awaited task is the continuation, so it completes even if Processar faults;
            // failures reach the user only through the Erros list.
            await _sincronizacaoService.Processar().ContinueWith((task) =>
            {
                if (_sincronizacaoService.Erros.Any())
                    DialogoFactory.MostrarDialogoConfirma($"Falha ao sincronizar: \n{string.Join(Environment.NewLine, _sincronizacaoService.Erros.Select(x => x))}");

                // Hides the loader right after syncing; Load's finally hides it again.
                LoaderProcessoService.EsconderLoader();
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
        }

        void VerificarFechamentoTurnoPostoCombustivel()
        {
            // Skips everything, including the NFC-e check, once the NFC-e summary was already
            // shown for this shift closing.
            if (_navegouPainelPendenciasNfce)
                return;

            if (DadosSistema.IsPostoCombustivel)
            {
                var emissor = _emissorService.Tipo;
                // Only the two ECF emitter types go on to the dispensing check. A fuel station
                // with any other emitter falls straight to the NFC-e check.
                var isPosto = emissor == TipoMovimentacao.Ecf || emissor == TipoMovimentacao.EcfBematech;
                if (!isPosto)
                {
                    VerificarNotasFicaisConsumidorEletronicasComPendencias();
                    return;
                }

                // Collects the dispensing of each item still listed on the left panel; a null list
                // becomes empty.
                var abastecimentosPendentes = _seletorEsquerdo.Get<PainelEsquerdoPosto>().Lista.Itens.Select(x => x.Abastecimento).ToListEmptyWhenNull();
                if (abastecimentosPendentes.Any())
                {
                    // The NFC-e check is passed as a callback together with Seletor.VoltarTudo
                    // rather than called here, so it runs only if the emitter invokes it.
                    ThreadPrincipal.Executar(() => _emissorService.EmitirDocumentoFiscalAbastecimentosFechamentoTurno(Seletor.VoltarTudo, VerificarNotasFicaisConsumidorEletronicasComPendencias, abastecimentosPendentes.ToArray()));
                    return;
                }
            }

            VerificarNotasFicaisConsumidorEletronicasComPendencias();
        }

        void VerificarNotasFicaisConsumidorEletronicasComPendencias()
        {
            // Only NFC-e emitters can have pendencies; other emitters leave the panel as is.
            if (_emissorService.Is<INfceService>())
            {
                // Queries pendencies from the shift's opening time up to now, blocking on the
                // returned task.
                var movimentacoes = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, System.Threading.Tasks.Task<IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoBaseDto>>>(service => service.ObterNfceComPendenciasTurno(_turnoDto.Id, _turnoDto.DataHoraAbertura, DateTime.Now)).Result;

                if (movimentacoes.Any())
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        // The summary panel gets its movements and shift before it is selected, so
                        // it has them when it shows.
                        Seletor.Get<PainelResumoNfceTurno>().SetarMovimentacoesComPendencias(movimentacoes);
                        Seletor.Get<PainelResumoNfceTurno>().SetarTurno(_turnoDto);
                        Seletor.Selecionar<PainelResumoNfceTurno>();

                        // Set inside the UI-thread action, so it becomes true only when the
                        // navigation actually happens.
                        _navegouPainelPendenciasNfce = true;
                    });
                }
            }
        }

        public override void UnLoad()
        {
            // Asks the emitter to check its state, then clears every field so the next visit
            // starts empty.
            _emissorService.VerificarEstado();
            Limpar();
        }

        public override void FecharMethod()
        {
            base.FecharMethod();
            // Resets the navigation flag so the next shift closing runs the fuel and NFC-e checks
            // again.
            _navegouPainelPendenciasNfce = false;
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
            // Drops every item reference; Limpar and F2Method would throw if run after this.
            _totalEspecie = null;
            _totalCartao = null;
            _totalCheque = null;
            _totalVale = null;
            _totalDepositoBancario = null;
            _totalTed = null;
            _totalDoc = null;
            _totalOutrasEspecies = null;
            _totalCreditoLoja = null;
            _totalValePresente = null;
            _totalCarteirasDigitais = null;
            _observacao = null;
            _totalPrazo = null;
        }

        protected override void Limpar()
        {
            // Clears every item, including the deposit, TED and DOC items even when they are not
            // in Campos.
            _totalEspecie.Limpar();
            _totalCartao.Limpar();
            _totalCheque.Limpar();
            _totalVale.Limpar();
            _totalDepositoBancario.Limpar();
            _totalTed.Limpar();
            _totalDoc.Limpar();
            _totalOutrasEspecies.Limpar();
            _totalValePresente.Limpar();
            _totalCreditoLoja.Limpar();
            _totalCarteirasDigitais.Limpar();
            _observacao.Limpar();
            _totalPrazo.Limpar();
        }

        protected override void F2Method()
        {
            try
            {
                // The close right is checked through the authentication service instance, not the
                // session service used for the drawer. A null result aborts silently.
                var permitir = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Turno, MelriRa.Infrastructure.Crosscutting.Right.PermitirFecharTurno>();

                if (permitir == null) return;

                // Replaces any earlier closing data on the loaded shift with the current values of
                // all thirteen items.
                _turnoDto.Fechamento = new FechamentoDto
                {
                    Observacao = _observacao.Valor,
                    TotalEspecie = _totalEspecie.Valor,
                    TotalCartao = _totalCartao.Valor,
                    TotalCheque = _totalCheque.Valor,
                    TotalVale = _totalVale.Valor,
                    TotalDepositoBancario = _totalDepositoBancario.Valor,
                    TotalTed = _totalTed.Valor,
                    TotalDoc = _totalDoc.Valor,
                    TotalValePresente = _totalValePresente.Valor,
                    TotalOutrasEspecies = _totalOutrasEspecies.Valor,
                    TotalCarteirasDigitais = _totalCarteirasDigitais.Valor,
                    TotalPrazo = _totalPrazo.Valor,
                    TotalCreditoLoja = _totalCreditoLoja.Valor
                };

                // Built before the close call and used only after it succeeds.
                var impressaoTurnoService = new ImpressaoTurnoService(_emissorService, _service);

                // If this throws, the catch shows it and the panel stays open with the entered
                // values.
                var result = _service.Canal<ITurnoModuleService, TurnoDto>(service => service.FecharTurnoAsync(_turnoDto).Result);

                // Only the server's closing timestamp is copied back. The print uses the local
                // shift plus the id returned by the server.
                _turnoDto.Fechamento.DataHoraFechamento = result.Fechamento.DataHoraFechamento;
                impressaoTurnoService.ExecutarFechamentoTurno(_turnoDto, result.Id);
                
                DialogoFactory.MostrarDialogoConfirma("O turno foi fechado");
                
                // Marks the user as having no open shift once the server has closed it and the
                // confirmation is shown.
                DadosSistema.SetarTurnoAbertoDoUsuario(false);

                Seletor.Voltar();
            }
            catch (Exception exception)
            {
                // Any failure, including one after the server already closed the shift, is only
                // shown, and the panel stays open.
                exception.ShowLastException();
            }
        }

        protected override bool CanF2Method()
        {
            // F2 needs a loaded, ready emitter and no background Load work still in progress.
            return base.CanF2Method() && _emissorService.Carregado && _emissorService.Pronto && !Processando;
        }

        public override string Titulo
        {
            get { return "Fechar turno"; }
        }
    }
}
