/*
 * Panel that opens the ECF fiscal journey with an amount. Load marks the emitter ready only if it
 * is loaded, its journey is closed and no Z reduction was emitted today or is pending. F2 runs
 * through an AsyncCommand into ExecutarAberturaJornadaFiscal, which can also be called directly
 * with any amount. The work runs on a background task: it opens the journey on the ECF and records
 * a cash shift entry for the same amount. A continuation on the caller's context then hides the
 * loader. It either shows the error or returns and runs the action set through
 * SetarAcaoAoConcluir.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using System;
using System.Threading.Tasks;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
  public class PainelAbrirJornada : PainelInteracao<PainelAbrirJornada>
  {
    private readonly IEcfService _ecfService;
    private readonly IWService _service;
    private readonly ItemInteracaoDecimalFocusable _item;
    private Action _acao;
    private bool _emissorPronto;

    public PainelAbrirJornada()
    {
    }

    public PainelAbrirJornada(IEcfService ecfService, IWService service, Seletor<IPainel> seletor) : base(seletor)
    {
      _ecfService = ecfService;
      _service = service;
      _item = ItemInteracaoBase<ItemInteracaoDecimalFocusable, decimal>.Criar()
        .ComDescricao("Valor")
        .ComValor(0)
        .Build();
      Campos.Add(_item);
      // Replaces the base F2 command, so F2 runs F2MethodAsync and the overridden F2Method stays
      // empty.
      F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
    }

    private async Task F2MethodAsync()
    {
      await ExecutarAberturaJornadaFiscal(_item.Valor);
    }

    public Task ExecutarAberturaJornadaFiscal(decimal valor)
    {
      LoaderProcessoService.MostrarLoader("Abrindo jornada fiscal");

      // The ECF call and the shift entry run off the calling thread.
      return Task.Factory.StartNew(() =>
      {
        _ecfService.AbrirJornadaFiscal(valor);

        var turnoLancamento = new TurnoLancamentoDto
        {
          DataHora = DateTime.Now,
          OrigemLancamento = OrigemLancamentoTurnoProjection.ProjectedAsDto(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(5)),
          Especie = new EspecieRecebimentoDto { Codigo = new Dinheiro().Codigo },
          Valor = valor,
          Ativo = true
        };

        _service.Canal<ITurnoModuleService>(service => service.AdicionarLancamento(turnoLancamento));

        Seletor.Voltar();

      }).ContinueWith(task =>
      {
        // The continuation uses the synchronization context current at call time, so
        // ExecutarAberturaJornadaFiscal must be called where one exists, such as the UI thread.
        LoaderProcessoService.EsconderLoader();

        // A failure in either the journey opening or the shift entry lands here, and the
        // completion action is not run.
        if (task.IsFaulted)
        {
          HelperException.ShowLastException(task.Exception,"", false, false);
        }
        else
        {
          Seletor.Voltar();
          _acao?.Invoke();
        }
      }, System.Threading.CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public void SetarAcaoAoConcluir(Action acao)
    {
      // Only one action is kept; a later call replaces the earlier one.
      _acao = acao;
    }

    public override string Titulo => "Jornada fiscal";

    protected override void F2Method()
    {

    }

    protected override bool CanF2Method()
    {
      // _emissorPronto stays false until Load runs, so F2 is disabled before loading.
      return base.CanF2Method()
        && _item.Valor > 0
        && _emissorPronto;
    }

    public override void Load()
    {
      _emissorPronto = _ecfService.Carregado
        && _ecfService.VerificarJornadaFiscalFechada()
        && !_ecfService.VerificarReducaoZEmitidaHoje()
        && !_ecfService.VerificarReducaoZPendente();
    }

    public override void UnLoad()
    {
      _item.Limpar();
    }

    public override bool PodeVoltar()
    {
      return true;
    }

    public override void Dispose()
    {
    }
  }
}
