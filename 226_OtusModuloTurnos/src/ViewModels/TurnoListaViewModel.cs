/*
 * Drives the shift list screen. On top of the base list's search and selection, it builds commands
 * that print shift summaries, open the movement, closing, correction and check forms for the
 * selected shift, open or close a workday, and show the reports screen. Each command pairs an
 * action with a can-execute check built from the selected item's Ativo, TurnoFechado and
 * TurnoConferido flags or from permissions. The open workday is loaded into _jornada when the base
 * raises ParametroInformado, and the workday commands' checks read it. The three async actions
 * catch any failure and show its message in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Is = Otus.Infraestrutura.ViewModels.Options;
using Prism.Events;
using MelriRa.Infrastructure.Crosscutting.Module;
using System.Windows.Input;
using ResumoTurno = Otus.Modulo.Turnos.Reports.ResumoTurno;
using Prism.Regions;
using Otus.Infraestrutura.Repository;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Turnos.ViewModels.Turnos;
using Otus.Modulo.Turnos.Views;
using ResumoConferenciaTurno = Otus.Modulo.Turnos.Reports.ResumoConferenciaTurno;

namespace Otus.Modulo.Turnos.ViewModels
{
  using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
  using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
  using Modulo.Turnos.ViewModels.Jornadas;

  /// <summary>
  /// Passes the add and update form view names to the base by type name rather than by string
  /// literal.
  /// </summary>
  public class TurnoListaViewModel
    : ListaManutencaoBase<TurnoDto, TurnoViewModel, Turno>
  {
    #region Fields

    private readonly IWService _service;
    /// <summary>
    /// Open workday returned by the service in IniciarAberturaJornada. PodeAbrirJornada and
    /// PodeFecharJornada test whether it is a JornadaDtoNull, and it stays unset until
    /// ParametroInformado has fired.
    /// </summary>
    private JornadaDto _jornada;

    #endregion

    #region Constructor

    public TurnoListaViewModel(
      IWService service,
      Otus.Infraestrutura.Interfaces.ISessao sessao,
      Is.IEntityAtivoFiltroTurno<TurnoDto, ITurnoModuleService> ativos,
      Is.IEntityInativoFiltroTurno<TurnoDto, ITurnoModuleService> inativos)
      : base(sessao, typeof(TurnoFichaAdicionarView).Name, typeof(TurnoFichaAtualizarView).Name)
    {
      _service = service;

      // Registers the active and inactive shift filters as search options, in that order.
      Pesquisa.AdicionarOpcao(ativos as Is.OpcaoBase);
      Pesquisa.AdicionarOpcao(inativos as Is.OpcaoBase);
      ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
      ImprimirResumoConferenciaCommand = new DelegateCommand(ImprimirResumoConferencia, PodeImprimirResumoConferencia);

      MovimentacoesTurnoCommand = new DelegateCommand(MovimentacoesTurno, PodeMovimentacoesTurno);
      FecharTurnoCommand = new DelegateCommand(FecharTurno, PodeFecharTurno);
      CorrigirFechamentoTurnoCommand = new DelegateCommand(CorrigirFechamentoTurno, PodeCorrigirFechamentoTurno);

      AbrirJornadaCommand = new DelegateCommand(AbrirJornada, PodeAbrirJornada);
      FecharJornadaCommand = new DelegateCommand(FecharJornada, PodeFecharJornada);

      VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);

      ConferirFechamentoTurnoCommand = new DelegateCommand(ConferirFechamentoTurno, PodeConferirFechamentoTurno);
      // Reloads the open workday whenever navigation parameters arrive. Dispose removes this
      // handler.
      ParametroInformado += OnInicializar;
    }

    #endregion

    #region Properties

    /// <summary>
    /// True only when Itens exists, a valid item is selected and that item is active.
    /// </summary>
    public bool Ativo
    {
      get { return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Ativo; }
    }

    public DelegateCommand ImprimirCommand { get; set; }

    public DelegateCommand ImprimirResumoConferenciaCommand { get; set; }

    public DelegateCommand MovimentacoesTurnoCommand { get; set; }

    public DelegateCommand FecharTurnoCommand { get; set; }

    public DelegateCommand CorrigirFechamentoTurnoCommand { get; set; }

    public DelegateCommand AbrirJornadaCommand { get; set; }

    public DelegateCommand FecharJornadaCommand { get; set; }

    public ICommand VisualizarRelatorioCommand { get; set; }

    public ICommand ConferirFechamentoTurnoCommand { get; set; }
    #endregion

    #region Methods
    public override void Dispose()
    {
      // Detaches the handler before the base cleanup, so a disposed instance no longer reloads the
      // workday.
      ParametroInformado -= OnInicializar;
      base.Dispose();
    }

    private async void Imprimir()
    {
      try
      {
        // Fetches the summary for the selected shift by Id, builds the ResumoTurno report from it
        // and opens its preview.
        var turnoDadosDto = await _service.Canal<ITurnoRelatorioModuleService, Task<ResumoTurnoDto>>(service => service.ObterResumoTurno(Itens.Selecionado.Dto.Id));
        ResumoTurno relatorio = new ResumoTurno(turnoDadosDto);
        relatorio.Processar().ShowPreviewDialog();
      }
      catch (Exception e)
      {
        DialogoFactory.MostrarDialogoConfirma(e.Message);
      }
    }

    /// <summary>
    /// Printing requires a valid, active selection whose shift is already closed.
    /// </summary>
    private bool PodeImprimir()
    {
      return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Ativo && Itens.Selecionado.TurnoFechado;
    }

    private async void ImprimirResumoConferencia()
    {
      try
      {
        var turnoDadosDto = await _service.Canal<ITurnoRelatorioModuleService, Task<ResumoConferenciaTurnoDto>>(service => service.ObterResumoConferenciaTurno(Itens.Selecionado.Dto.Id));
        ResumoConferenciaTurno relatorio = new ResumoConferenciaTurno(turnoDadosDto);
        relatorio.Processar().ShowPreviewDialog();
      }
      catch (Exception e)
      {
        DialogoFactory.MostrarDialogoConfirma(e.Message);
      }
    }

    private bool PodeImprimirResumoConferencia()
    {
      // The check summary is offered only once the shift has been checked.
      return (Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Ativo && Itens.Selecionado.TurnoConferido);
    }

    private async void MovimentacoesTurno()
    {
      try
      {
        var turno = Itens.Selecionado.Dto;

        // Loads the shift's movements, then hands them to the movements form inside a
        // TurnoMovimentacaoViewModel passed as a navigation parameter keyed by its type name.
        var movimentacoes = await _service.Canal<ITurnoModuleService, Task<IEnumerable<TurnoLancamentoDto>>>(service => service.ObterMovimentacoesDoTurnoAsync(turno));

        Navegar(typeof(TurnoMovimentacoesFichaView).Name,
          result => { },
          new NavigationParameters
          {
            { typeof(TurnoMovimentacaoViewModel).Name, new TurnoMovimentacaoViewModel(movimentacoes) }
          });
      }
      catch (Exception e)
      {
        DialogoFactory.MostrarDialogoConfirma(e.Message);
      }
    }

    private bool PodeMovimentacoesTurno()
    {
      return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Ativo;
    }

    private void FecharTurno()
    {
      TurnoDto turno = Itens.Selecionado.Dto;

      Navegar(typeof(TurnoFechamentoFichaView).Name,
        result => { },
        new NavigationParameters
        {
          { typeof(TurnoFechamentoViewModel).Name, new TurnoFechamentoViewModel(turno) }
        });

    }

    private bool PodeFecharTurno()
    {
      // The DTO must allow closing, the shift must be active, and it must be neither closed nor
      // checked. For example, a closed but unchecked shift fails here and passes
      // PodeCorrigirFechamentoTurno instead.
      return (Itens.Selecionado.IsNotNull() && Itens.Selecionado.PodeFecharTurno && Itens.Selecionado.Ativo && !Itens.Selecionado.TurnoFechado && !Itens.Selecionado.TurnoConferido);
    }

    private bool PodeCorrigirFechamentoTurno()
    {
      // Same condition as PodeConferirFechamentoTurno: the shift is closed but not yet checked.
      return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Ativo && Itens.Selecionado.TurnoFechado && !Itens.Selecionado.TurnoConferido;
    }

    private void CorrigirFechamentoTurno()
    {
      // Without the correct-closing permission this returns without navigating. With it, it opens
      // the same closing form as FecharTurno.
      bool permissao = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<Turno, PermitirCorrigirFechamentoTurno>() != null ? true : false;

      if (permissao == false)
        return;

      TurnoDto turno = Itens.Selecionado.Dto;

      Navegar(typeof(TurnoFechamentoFichaView).Name,
        result => { },
        new NavigationParameters
        {
          { typeof(TurnoFechamentoViewModel).Name, new TurnoFechamentoViewModel(turno) }
        });

    }

    private void AbrirJornada()
    {
      var jornada = ObterDadosAberturaJornada();

      Navegar("JornadaAberturaFichaView",
        result => { },
        new NavigationParameters
          {
            { typeof(JornadaAberturaViewModel).Name, new JornadaAberturaViewModel(jornada)}
          }
      );
    }

    private JornadaDto ObterDadosAberturaJornada()
    {
      // Only supermarket companies get opening data from the service. Any other activity type
      // starts from an empty JornadaDto.
      if (Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo == RamoDeAtividade.Supermercados)
        return _service.Canal<IJornadaModuleService, JornadaDto>(service => service.ObterDadosAberturaJornada());
      else
        return new JornadaDto();
    }

    private bool PodeAbrirJornada()
    {
      // Opening needs add permission and a _jornada that is a JornadaDtoNull.
      return Sessao.VerificarPermissao<Jornada, Adicionar>() && _jornada.Is<JornadaDtoNull>();
    }

    private void FecharJornada()
    {
      Navegar("JornadaFechamentoFichaView", result => { }, new NavigationParameters
        {
          { typeof(JornadaFechamentoViewModel).Name, new JornadaFechamentoViewModel(_jornada) }
        }
      );
    }

    private bool PodeFecharJornada()
    {
      // The mirror of PodeAbrirJornada: it needs update permission and a _jornada that is not a
      // JornadaDtoNull. That instance is what FecharJornada passes to the closing form.
      return Sessao.VerificarPermissao<Jornada, Atualizar>() && _jornada.IsNot<JornadaDtoNull>();
    }

    private bool PodeVisualizar()
    {
      // Reports need the view permission, the administrator or industry administrator function,
      // and PodeSelecionar returning false.
      return DadosSistema.VerificarPermissao<Turno, VisualizarRelatorio>() &&
             DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
             !PodeSelecionar();
    }

    private void Visualizar()
    {
      // Maximizes before opening the reports screen. The VoltarAction passed along calls
      // Restaurar, so the two calls stay paired.
      Resolucao.To<ResolucaoBase>().Maximizar();
      NavigationParameters param = new NavigationParameters
      {
        {"ItemModuloCreator", 67},
        {"VoltarAction", new Action(() =>
        {
          Resolucao.To<ResolucaoBase>().Restaurar();
        })}
      };
      base.Navegar("RelatorioFichaView", navigationResult => { }, param);

    }

    private void OnInicializar(object sender, NavigationParameters navigationParameters)
    {
      IniciarAberturaJornada();
    }

    private void IniciarAberturaJornada()
    {
      // Waits on the service task through Result and stores the open workday for the workday
      // commands' checks.
      _jornada = _service.Canal<IJornadaModuleService, Task<JornadaDto>>(service => service.ObterJornadaAberta()).Result;
    }

    private bool PodeConferirFechamentoTurno()
    {
      return Itens != null && Itens.SelecionadoValido && Itens.Selecionado.Ativo && Itens.Selecionado.TurnoFechado && !Itens.Selecionado.TurnoConferido;
    }

    private void ConferirFechamentoTurno()
    {
      TurnoDto turno = Itens.Selecionado.Dto;
      // Fetches the shift's check data and copies only its EspeciesRecebimento onto the selected
      // DTO's Fechamento. That same DTO instance then goes to the check form.
      var tt = _service.Canal<ITurnoRelatorioModuleService, Task<ConferenciaTurnoDto>>(x => x.ObterConferenciaTurno(turno.Id)).Result.EspeciesRecebimento;

      turno.Fechamento.EspeciesRecebimento = tt;

      Navegar(typeof(TurnoConferenciaFechamentoFichaView).Name,
        result => { },
        new NavigationParameters
        {
          { typeof(TurnoConferenciaFechamentoViewModel).Name, new TurnoConferenciaFechamentoViewModel(turno) }
        });


    }
    #endregion

    #region Override methods

    protected override bool PodeAdicionar()
    {
      // Adding is allowed regardless of selection or permission.
      return true;
    }
    #endregion
  }
}
