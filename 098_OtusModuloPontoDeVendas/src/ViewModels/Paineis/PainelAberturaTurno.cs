/*
 * Panel that opens a user's shift from an initial balance and an observation. Load refuses when
 * the user already has an open shift. It also decides whether the fiscal emitter is ready and
 * opens the cash drawer when the user has permission. F2 first stores the initial balance through
 * ValorSangriaService. For an ECF whose fiscal journey is closed, it then opens the shift with a
 * zero balance and hands the real balance to the administrative panel to open the journey.
 * Otherwise it emits a supply for the balance and opens the shift. The loader is hidden and the
 * selector returns in every case.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Core;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
  public class PainelAberturaTurno : PainelInteracao<PainelAberturaTurno>
  {
    private readonly IEmissorService _emissorService;
    private readonly IWService _service;
    private readonly Seletor<IPainel> _seletor;
    private readonly ISessaoService _sessaoService;
    private ItemInteracaoDecimalFocusable _saldoInicial;
    private ItemInteracaoTexto _observacao;
    private bool _emissorPronto;
    private readonly IRepositoryBaseWrite<ValorSangriaLocal> _valorSangriaRepositoryWrite;
    private readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;

    /// <summary>
    /// Leaves every dependency null; only the other constructor yields a working panel.
    /// </summary>
    public PainelAberturaTurno() { }

    public PainelAberturaTurno(IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
      IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
      IEmissorService emissorService,
      IWService service,
      Seletor<IPainel> seletor,
      ISessaoService sessaoService) : base(seletor)
    {
      _valorSangriaRepositoryWrite = valorSangriaRepositoryWrite;
      _valorSangriaRepositoryRead = valorSangriaRepositoryRead;
      _emissorService = emissorService;
      _service = service;
      _seletor = seletor;
      _sessaoService = sessaoService;
      _saldoInicial = ItemInteracaoDecimalFocusable.Criar()
        .ComDescricao("Saldo inicial")
        .Build();
      _observacao = ItemInteracaoTexto.Criar()
        .ComDescricao("Observação")
        .Build();
      Campos.Add(_saldoInicial);
      Campos.Add(_observacao);
    }

    public override void Load()
    {
      try
      {
        // Blocks on the async call through Result. Any turno other than TurnoDtoNull counts as an
        // open shift and aborts loading.
        if (_service.Canal<ITurnoModuleService, Task<TurnoDto>>(service => service.ObterTurnoAbertoDoUsuarioLogadoAsync()).Result.Is<TurnoDtoNull>() == false)
          throw new Exception("Já existe um turno aberto para este usuário.");

        // The emitter counts as ready only if it is loaded and has no Z reduction emitted today or
        // pending. This gates F2.
        _emissorPronto = _emissorService.Carregado && !_emissorService.VerificarReducaoZEmitidaHoje() && !_emissorService.VerificarReducaoZPendente();

        AbrirGaveta();
      }
      catch (Exception exception)
      {
        // Any failure, including an existing open shift, is shown and the panel is left through
        // Voltar.
        HelperException.ShowLastException(exception,"", false, false);
        Seletor.Voltar();
      }
    }

    private void AbrirGaveta()
    {
      // A null permission result skips the drawer without any message.
      if (_sessaoService.VerificarPermissao<PontoDeVenda, PermitirAbrirGaveta>() == null)
        return;

      _emissorService.AbrirGaveta();
    }

    public override void UnLoad()
    {
      // Clearing the fields means a later visit starts blank.
      _saldoInicial.Limpar();
      _observacao.Limpar();
    }

    public override bool PodeVoltar()
    {
      return true;
    }

    public override void Dispose()
    {
      _saldoInicial = null;
      _observacao = null;
    }

    protected override bool CanF2Method()
    {
      // ECF emitters need an initial balance above zero; other emitters accept zero.
      if(_emissorService.Is<IEcfService>())
        return base.CanF2Method() && _saldoInicial.Valor > 0 && _emissorPronto;

      return base.CanF2Method() && _emissorPronto;
    }

    protected override void F2Method()
    {
      try
      {
        LoaderProcessoService.MostrarLoader("Abrindo turno...");

        // Saved before any emitter call, so this value stays stored even if a later step throws.
        new ValorSangriaService(_valorSangriaRepositoryWrite, _valorSangriaRepositoryRead).AlterarValor(_saldoInicial.Valor, true);
       
        var turno = new TurnoDto()
        {
          SaldoInicial = _saldoInicial.Valor,
          Observacao = _observacao.Valor
        };

        // The shift is opened with a zero balance, and the real balance goes to
        // AbrirJornadaFiscalTurno. The return skips the supply, but the finally block still hides
        // the loader and calls VoltarTudo.
        if (_emissorService.Is<IEcfService>() && _emissorService.VerificarJornadaFiscalFechada())
        {
          turno.SaldoInicial = 0;
          AbrirTurno(turno);          

          Seletor
            .Get<PainelMenuAdministrativoCupomFiscal>()
            .AbrirJornadaFiscalTurno(_saldoInicial.Valor);

          return;
        }

        // The supply is emitted before the shift is created, so if it throws, no shift is added.
        _emissorService.EmitirSuprimento(_saldoInicial.Valor, _observacao.Valor, "SUPRIMENTO - ABERTURA");

        AbrirTurno(turno);

        // If the system still reports no open shift, the document panel is put into the closed
        // state.
        if(DadosSistema.TurnoAberto == false)
          _seletor.Get<PainelDocumentoFiscal>().Estado = DocumentoFiscalFechado.Criar();

      }
      catch (Exception e)
      {
        HelperException.ShowLastException(e, "", false, false);
      }
      finally
      {
        LoaderProcessoService.EsconderLoader();
        // Runs on success, on failure and on the early return.
        Seletor.VoltarTudo();
      }

    }

    private void AbrirTurno(TurnoDto turno)
    {
      _service.Canal<ITurnoModuleService>(service => service.AdicionarAsync(turno));
    }

    public override string Titulo => "Abrir turno";
  }
}
