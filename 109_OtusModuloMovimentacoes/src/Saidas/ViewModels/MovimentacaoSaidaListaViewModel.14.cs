/*
 * Handles the half-sheet "reduced" printouts of sales documents (DAV) and service-order documents
 * (DAV-OS), declares the view model's bindable commands, and handles stopping pending
 * notifications and navigating to label printing. Each print flow has two parts: a Pode... guard
 * that decides whether its command is enabled, and a handler. The handler shows a loader, reloads
 * the selected movement, picks a report by movement type, sends it to the non-fiscal printer and
 * records a history entry. Helper methods take a module service and pass it the selected item's
 * Id. The Ao... callbacks receive a finished Task, show its exception if it faulted, and otherwise
 * update the UI through ThreadPrincipal.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Financeiros.NotasPromissorias;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.BitZenrizo;
using MelriRa.Distributed.Wcf.Main.Contracts.Comum;
using MelriRa.Distributed.Wcf.Main.Contracts.Financeiros.NotasPromissorias;
using MelriRa.Distributed.Wcf.Main.Contracts.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.ItensModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Wpf.Mvvm.Models;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.ConformidadeNotaFiscal;
using Otus.Infraestrutura.Reports.Dav;
using Otus.Infraestrutura.Reports.DavOs;
using Otus.Infraestrutura.Reports.Desembaraco;
using Otus.Infraestrutura.Reports.Fatura;
using Otus.Infraestrutura.Reports.NotaPromissoria;
using Otus.Infraestrutura.Reports.Orcamento;
using Otus.Infraestrutura.Reports.Recibo;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.Controles;
using Otus.Modulo.Movimentacoes.Saidas.Regions;
using Prism.Regions;

#endregion

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
  public partial class MovimentacaoSaidaListaViewModel :
    Base.ViewModels.ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida,
      IOrigemSaida>
  {
    #region ImprimirDavReduzidoDuplicado

    /// <summary>
    /// Enables the duplicated reduced DAV only for a valid selected FaturaVenda, outside PAF-ECF
    /// mode, with at most 8 payments and at most 9 items. For example, 8 payments and 10 items
    /// disables the command.
    /// </summary>
    private bool PodeDavImprimirReduzidoDuplicado()
    {
      // The && chain short-circuits in order: Itens is checked for null and SelecionadoValido is
      // checked before Selecionado.Dto is read. Count() enumerates PagamentosRecebimentos each
      // time the guard runs.
      return this.Itens.IsNotNull() && this.Itens.SelecionadoValido && !DadosSistema.IsPafEcf
        && this.Itens.Selecionado.Dto.Tipo == TipoMovimentacao.FaturaVenda
        && this.Itens.Selecionado.Dto.PagamentosRecebimentos.Count() <= 8
        && this.Itens.Selecionado.Dto.QuantidadeItens <= 9;
    }

    /// <summary>
    /// Async handler whose loader is shown before any work starts and is hidden in finally, whether
    /// the steps succeed or fail.
    /// </summary>
    private async Task ImprimirDavReduzidoDuplicado()
    {
      try
      {
        LoaderProcessoService.MostrarLoader("Imprimindo...");

        // The report is built from the dto returned by ObterItemSelecionadoAtualizado, not from
        // the list's cached Selecionado.Dto.
        var dto = await this.ObterItemSelecionadoAtualizado();

        // Only FaturaVenda has a case here. For any other type nothing is printed, and execution
        // still continues to the history entry.
        switch (dto.Tipo)
        {
          case TipoMovimentacao.FaturaVenda:
            this.ImprimirDavFormatoReduzidoDuplicadoMeiaFolha(dto);
            break;
        }

        // Runs only if reloading and printing completed without throwing, so a failed print leaves
        // no history entry.
        await this.AdicionarHistorico("Impresso gerado com sucesso");
      }
      catch (Exception ex)
      {
        // Any exception from the reload, the print or the history call is shown to the user and
        // swallowed, so the returned Task completes normally.
        HelperException.ShowLastException(ex);
      }
      finally
      {
        LoaderProcessoService.EsconderLoader();
      }
    }

    #endregion

    #region ImprimirDavOsReduzidoDuplicado

    /// <summary>
    /// Same rules as the DAV guard, but for a selected OrdemServico with at most 4 items. For
    /// example, 5 items disables it even with no payments.
    /// </summary>
    private bool PodeDavOsImprimirReduzidoDuplicado()
    {
      return this.Itens.IsNotNull() && this.Itens.SelecionadoValido && !DadosSistema.IsPafEcf
        && this.Itens.Selecionado.Dto.Tipo == TipoMovimentacao.OrdemServico
        && this.Itens.Selecionado.Dto.PagamentosRecebimentos.Count() <= 8
        && this.Itens.Selecionado.Dto.QuantidadeItens <= 4;
    }

    /// <summary>
    /// Mirrors ImprimirDavReduzidoDuplicado, with OrdemServico as the only handled type and the
    /// DAV-OS duplicated layout as the report.
    /// </summary>
    private async Task ImprimirDavOsReduzidoDuplicado()
    {
      try
      {
        LoaderProcessoService.MostrarLoader("Imprimindo...");

        // Reloaded dto, used in place of the list's cached copy for the same reason as in the DAV
        // handler.
        var dto = await this.ObterItemSelecionadoAtualizado();

        switch (dto.Tipo)
        {
          case TipoMovimentacao.OrdemServico:
            this.ImprimirDavOsFormatoReduzidoDuplicadoMeiaFolha(dto);
            break;
        }

        await this.AdicionarHistorico("Impresso gerado com sucesso");
      }
      catch (Exception ex)
      {
        HelperException.ShowLastException(ex);
      }
      finally
      {
        LoaderProcessoService.EsconderLoader();
      }
    }

    #endregion

    #region Impressão Meia Folha

    /// <summary>
    /// Each half-sheet method wraps the dto in one report class and sends it synchronously to the
    /// non-fiscal printer. None of them catches exceptions; failures propagate to the caller's
    /// try/catch.
    /// </summary>
    private void ImprimirOrcamentoFormatoReduzidoMeiaFolha(MovimentacaoDto dto)
    {
      RelatorioOrcamentoReduzido relatorio = new RelatorioOrcamentoReduzido(dto);

      _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
    }

    private void ImprimirDavFormatoReduzidoMeiaFolha(MovimentacaoDto dto)
    {
      RelatorioPedidoVendaReduzido relatorio = new RelatorioPedidoVendaReduzido(dto);

      _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
    }

    private void ImprimirDavOsFormatoReduzidoMeiaFolha(MovimentacaoDto dto)
    {
      RelatorioOrdemServicoReduzido relatorio = new RelatorioOrdemServicoReduzido(dto);

      _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
    }

    /// <summary>
    /// Duplicated DAV layout, reached only from ImprimirDavReduzidoDuplicado after its FaturaVenda
    /// case.
    /// </summary>
    private void ImprimirDavFormatoReduzidoDuplicadoMeiaFolha(MovimentacaoDto dto)
    {
      RelatorioPedidoVendaReduzidoDuplicado relatorio = new RelatorioPedidoVendaReduzidoDuplicado(dto);

      _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
    }

    private void ImprimirDavOsFormatoReduzidoDuplicadoMeiaFolha(MovimentacaoDto dto)
    {
      RelatorioOrdemServicoReduzidoDuplicado relatorio = new RelatorioOrdemServicoReduzidoDuplicado(dto);

      _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
    }

    #endregion

    #region Commands

    /// <summary>
    /// Command properties with public setters. The view binds to these, and the handlers and
    /// Pode... guards in this class are wired into them.
    /// </summary>
    public ICommand ImprimirNotaPromissoriaCommand { get; set; }
    public ICommand EnviarEmailCommand { get; set; }
    public ICommand AdicionarCartaCorrecaoCommand { get; set; }
    public ICommand ImprimirCarneCommand { get; set; }
    public ICommand ImprimirDuplicataCommand { get; set; }
    public ICommand ImprimirComprovanteEntregaCommand { get; set; }
    public ICommand ImprimirComprovanteDevolucaoCommand { get; set; }
    public ICommand ImprimirCommand { get; set; }
    public ICommand AdicionarPreVendaCommand { get; set; }
    public ICommand AdicionarNotaManualCommand { get; set; }
    public ICommand AdicionarDavCommand { get; set; }
    public ICommand AdicionarDavOsCommand { get; set; }
    public ICommand AdicionarOrcamentoCommand { get; set; }
    public ICommand AdicionarNotaServicoCommand { get; set; }
    public ICommand AdicionarNotaFiscalCommand { get; set; }
    public ICommand FaturarDocumentoAuxiliarCommand { get; set; }
    public ICommand FaturarDocumentoAuxiliarParaNotaManualCommand { get; set; }
    public ICommand MesclarDocumentoAuxiliarOrdemServicoCommand { get; set; }
    public ICommand MesclarDocumentoAuxiliarVendaCommand { get; set; }
    public ICommand MesclarOrcamentoCommand { get; set; }
    public ICommand DuplicarMovimentacaoCommand { get; set; }
    public ICommand TransformarOrcamentoEmDavEDavOsCommand { get; set; }
    public ICommand TransformarDavEmDavOsCommand { get; set; }
    public ICommand VisualizarRelatorioCommand { get; set; }
    public ICommand ConsultarSituacaoCommand { get; set; }
    public ICommand VerificarQuantidadesCommand { get; set; }
    public ICommand ImprimirDavOs40ColunasCommand { get; set; }
    public ICommand ImprimirDav40ColunasCommand { get; set; }
    public ICommand ImprimirOrcamento40ColunasCommand { get; set; }
    public ICommand ImprimirRomaneio40ColunasCommand { get; set; }
    public ICommand ImprimirRelatorioSeparacaoItens40ColunasCommand { get; set; }
    public ICommand ImprimirRomaneioCommand { get; set; }
    public ICommand ImprimirEtiquetaVolumeCommand { get; set; }
    public ICommand ImprimirEtiquetaObjetosCommand { get; set; }
    public ICommand ImprimirTicketTrocaCommand { get; set; }
    public ICommand TransmitirNfseCommand { get; set; }
    public ICommand TransmitirNfceCommand { get; set; }
    public ICommand FaturarServicosDavOsCommand { get; set; }
    public ICommand MesclarPagamentosCommand { get; set; }
    public ICommand ImprimirPreviewDocumentoFiscalEletronicoCommand { get; set; }
    public ICommand ImprimirDanfeSimplificadoEtiquetaCommand { get; set; }
    public ICommand RecriarXmlCommand { get; set; }
    public ICommand GerarOrdemProducaoCommand { get; set; }
    public ICommand CancelarPorSubstituicaoCommand { get; set; }
    public ICommand ImprimirTudoCommand { get; set; }
    public ICommand CriarControleEntregaCommand { get; set; }
    public ICommand CompartilharWhatsAppCommand { get; set; }
    public ICommand ImprimirReduzidoCommand { get; set; }
    public ICommand ImprimirDavReduzidoDuplicadoCommand { get; set; }
    public ICommand ImprimirDavOsReduzidoDuplicadoCommand { get; set; }
    public ICommand ExibirAnexosCommand { get; set; }
    public ICommand ImprimirContratoLocacaoCommand { get; set; }
    public ICommand ImprimirFaturaFiscalCommand { get; set; }
    public ICommand GerarFaturaFiscalCommand { get; set; }
    public ICommand PararNotificacaoCommand { get; set; }
    public ICommand ApoioEstrategicoVendaCommand { get; set; }
    public ICommand ImprimirItensDevolvidosCommand { get; set; }
    public ICommand ImprimirEtiquetaCommand { get; set; }


    #endregion

    #region Notificação

    /// <summary>
    /// Sends the stop request through Itens.ExecuteSendAsync, then confirms to the user.
    /// Selecionado.Dto.Id is read when the lambda runs inside ExecuteSendAsync.
    /// </summary>
    private async Task PararNotificacao()
    {
      try
      {
        await this.Itens.ExecuteSendAsync(x => x.PararNotificacao(this.Itens.Selecionado.Dto.Id));

        // Runs on the main thread through ThreadPrincipal and is reached only if the send did not
        // throw.
        ThreadPrincipal.Executar(() =>
        {
          Notificacao.MostrarNotificacao("Você não será mais notificado dessa pendência!");
        });
      }
      catch (Exception ex)
      {
        // Errors are shown and swallowed; no confirmation appears in that case.
        HelperException.ShowLastException(ex);
      }
    }

    /// <summary>
    /// Allows stopping notifications only for six movement types: ProcessoExportacao,
    /// ProcessoImportacao, FaturaVenda, Diversas, DevolucaoVenda and OrdemServico.
    /// </summary>
    private bool PodePararNotificacao()
    {
      return this.Itens.IsNotNull() && this.Itens.SelecionadoValido && (this.Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ProcessoExportacao
        || this.Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ProcessoImportacao || this.Itens.Selecionado.Dto.Tipo == TipoMovimentacao.FaturaVenda
        || this.Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Diversas || this.Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DevolucaoVenda
        || this.Itens.Selecionado.Dto.Tipo == TipoMovimentacao.OrdemServico);
    }

    /// <summary>
    /// Recomputed on every read from the current selection. The property raises no change
    /// notification of its own.
    /// </summary>
    public bool PararNotificacaoVisivel => this.PodePararNotificacao();

    #endregion

    #region Etiquetas Ficha

    /// <summary>
    /// Needs a valid selection and PodeSelecionar() returning false.
    /// </summary>
    private bool PodeImprimirEtiqueta()
    {
      return this.Itens.IsNotNull() && this.Itens.SelecionadoValido && !PodeSelecionar();
    }

    /// <summary>
    /// Reloads the selected movement and navigates the region to EtiquetaImpressaoFichaView. It
    /// passes a fresh Guid string under "ID" and the dto under "dtoSaida".
    /// </summary>
    private async void ImprimirEtiqueta()
    {
      MovimentacaoDto dto = await this.ObterItemSelecionadoAtualizado();

      var parametrosNavegacao = new NavigationParameters
        {
          { "ID", Guid.NewGuid().ToString() },
          { "dtoSaida", dto }
        };

      // The navigation callback is empty, so a failed or refused navigation goes unnoticed here.
      this.NavigationService.Region.RequestNavigate("EtiquetaImpressaoFichaView", obj => { }, parametrosNavegacao);
    }

    #endregion

    /// <summary>
    /// The view can close only when the base class allows it and no e-mail send or NFS-e
    /// transmission is in progress.
    /// </summary>
    protected override bool PodeFecharView()
    {
      return base.PodeFecharView() && !_enviandoEmail && !_transmitindoNfse;
    }

    /// <summary>
    /// Requests the sales support data for the selected item. It passes PrimeiroPrecoCompraFiscal
    /// as the cost basis, 0M, and new, empty formula DTOs.
    /// </summary>
    private Task<ApoioEstrategicoVendaDto> ObterApoioEstrategicoVendaSelecionado(IMovimentacaoSaidaModuleService x)
    {
      return x.ObterApoioEstrategicoVendas(this.Itens.ObterDtoItemSelecionado().Id, TipoPrecoCustoRelatorio.PrimeiroPrecoCompraFiscal, 0M, new FormulaLucroLiquidoDto(), new FormulaPontoEquilibrioDto());
    }

    private void RestaurarResolucao()
    {
      this.Resolucao.To<ResolucaoBase>().Restaurar();
    }

    /// <summary>
    /// The loader is hidden first, so it goes away on both success and fault. On success, the main
    /// thread re-runs the search for the selected movement's number and then shows a confirmation.
    /// </summary>
    private void AoGerarOrdemProducao(Task<string> task)
    {
      LoaderProcessoService.EsconderLoader();

      if (task.IsFaulted)
      {
        HelperException.ShowLastException(task.Exception);
        return;
      }

      ThreadPrincipal.Executar(() =>
      {
        // Selecionado is read when the delegate runs on the main thread, not when the task
        // finished.
        this.Pesquisa.Contexto.Informacao = this.Itens.Selecionado.Dto.Numero.ToString();
        // Executes the search command with the argument 1, after setting Informacao to the
        // selected movement's number.
        this.Pesquisa.Contexto.PesquisarCommand.Execute(1);

        DialogoFactory.MostrarDialogoConfirma("As ordens de produção foram geradas.");
      });
    }

    private Task<MesclarPagamentosDto> ObterMesclarPagamentosSelecionado(IMovimentacaoSaidaModuleService s)
    {
      return s.ObterMesclarPagamentos(this.Itens.Selecionado.Dto.Id);
    }

    /// <summary>
    /// Switches the list state to adding only when the navigation result is exactly true; false or
    /// null leave the state unchanged.
    /// </summary>
    private void AoNavegarAdicao(NavigationResult result)
    {
      if (result.Result == true)
      {
        this.Itens.Estado.AlterarAdicao();
      }
    }

    private Task<IEnumerable<QuantidadeNecessariaDto>> VerificarQuantidadesSelecionado(IMovimentacaoSaidaModuleService s)
    {
      return s.VerificarQuantidades(this.Itens.Selecionado.Dto.Id);
    }

    /// <summary>
    /// If the task did not fault, builds a purchase-order report from the returned dto and this
    /// view model's service and prints it. A faulted task only shows its exception.
    /// </summary>
    private void AoObterPedidoCompra(Task<MovimentacaoDto> task)
    {
      if (!task.IsFaulted)
      {
        RelatorioPedidoCompra relatorio = new RelatorioPedidoCompra(task.Result, this._service);
        _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorio);
        return;
      }

      HelperException.ShowLastException(task.Exception);
    }

    /// <summary>
    /// Ativo is set back to true on both paths. A fault shows no message here and simply leaves the
    /// list item as it was.
    /// </summary>
    private void AoAtualizarItem(Task<MovimentacaoDto> task)
    {
      if (task.IsFaulted)
      {
        this.Ativo = true;
        return;
      }

      ThreadPrincipal.Executar(() =>
      {
        // Replaces the list entry with the refreshed dto on the main thread.
        this.Itens.Atualizar(task.Result);
      });

      this.Ativo = true;
    }

    /// <summary>
    /// Item-level adapters that forward a list item's Dto to the dto-based checks. This one and the
    /// next both use PodeFaturarDocumentoAuxiliar, so both faturar commands share the same enabling
    /// rule.
    /// </summary>
    private bool PodeFaturarDocumentoAuxiliarItem(MovimentacaoListaItemViewModel x)
    {
      return this.PodeFaturarDocumentoAuxiliar(x.Dto);
    }

    private bool PodeFaturarDocumentoAuxiliarParaNotaManualItem(MovimentacaoListaItemViewModel x)
    {
      return this.PodeFaturarDocumentoAuxiliar(x.Dto);
    }

    private bool PodeMesclarDocumentoAuxiliarOrdemServicoItem(MovimentacaoListaItemViewModel x)
    {
      return this.PodeMesclarDocumentoAuxiliarOrdemServico(x.Dto);
    }

    private bool PodeMesclarDocumentoAuxiliarVendaItem(MovimentacaoListaItemViewModel x)
    {
      return this.PodeMesclarDocumentoAuxiliarVenda(x.Dto);
    }

    private bool PodeMesclarOrcamentoItem(MovimentacaoListaItemViewModel x)
    {
      return this.PodeMesclarOrcamento(x.Dto);
    }

    /// <summary>
    /// Synchronous call that finalizes the selected pre-document and returns the updated movement
    /// from the service.
    /// </summary>
    private MovimentacaoDto EfetivarPreDocumentoSelecionado(INotaFiscalConsumidorEletronicaModuleService service)
    {
      return service.EfetivarPreDocumentoComAtualizacao(this.Itens.Selecionado.Dto.Id);
    }

    /// <summary>
    /// Task-based form of the stop request, meant to be paired with AoPararNotificacao as its
    /// continuation.
    /// </summary>
    private Task PararNotificacaoSelecionado(IMovimentacaoSaidaModuleService s)
    {
      return s.PararNotificacao(this.Itens.Selecionado.Dto.Id);
    }

    /// <summary>
    /// Shows the same confirmation as PararNotificacao, but only when the task did not fault;
    /// otherwise it shows the task's exception.
    /// </summary>
    private void AoPararNotificacao(Task task)
    {
      if (task.IsFaulted)
      {
        HelperException.ShowLastException(task.Exception);
        return;
      }

      ThreadPrincipal.Executar(() =>
      {
        Notificacao.MostrarNotificacao("Você não será mais notificado dessa pendência!");
      });
    }
  }
}
