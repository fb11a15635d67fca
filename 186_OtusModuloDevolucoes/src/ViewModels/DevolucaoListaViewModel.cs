/*
 * Backs a list screen of return records (DevolucaoDto wrapped in DevolucaoViewModel) and adds
 * commands to cancel a return, turn it into credit, open an entry or purchase invoice form from
 * it, adjust stock for it, print credit slips and open a report. Each command pairs an action with
 * a Pode* predicate. The predicate reads the linked records and Cancelado flag of the row's Dto,
 * so steps that would clash with work already done stay disabled. Remote work goes through
 * _service.Canal. Its Task is continued by a handler that hides the loader and, inside
 * ThreadPrincipal.Executar, either shows the exception or pushes the returned Dto into Itens or
 * navigates to another form. After stock changes the list search is rerun for the record's Id.
 */
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Devolucoes.Reports;
using Otus.Modulo.Devolucoes.Views;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Prism.Regions;

namespace Otus.Modulo.Devolucoes.ViewModels
{
	/// <summary>
	/// List view model for returns, built on ListaEntity with the return Dto, its row view model,
	/// the return module service and the Devolucao right type used in permission checks.
	/// </summary>
	public class DevolucaoListaViewModel : ListaEntity<DevolucaoDto, DevolucaoViewModel, IDevolucaoModuleService, Devolucao>
    {
        /// <summary>
        /// Channel every async command uses to call IDevolucaoModuleService or
        /// IMovimentacaoEntradaModuleService.
        /// </summary>
        private readonly IWService _service;

        /// <summary>
        /// Hands the base the add and update form names, taken from the view types' Name so they
        /// follow a rename of those types, plus the active and inactive filters.
        /// </summary>
        public DevolucaoListaViewModel(ISessao sessao, 
            IWService service,
            IEntityAtivosFiltroDevolucao<DevolucaoDto, IDevolucaoModuleService> ativos,
            IEntityInativosFiltroDevolucao<DevolucaoDto, IDevolucaoModuleService> inativos)
            : base(sessao, 
                  typeof(DevolucaoFichaAdicionarView).Name, 
                  typeof(DevolucaoFichaAtualizarView).Name,
                  ativos,
                  inativos)
        {
            _service = service;
            // The async commands receive the clicked row's DevolucaoViewModel. The print commands
            // are synchronous DelegateCommands. VisualizarRelatorioCommand takes no parameter,
            // since the report does not depend on a row.
            GerarNotaDevolucaoCommand = new AsyncCommand<DevolucaoViewModel>(GerarNotaDevolucao, PodeGerarNotaDevolucao);
            GerarNotaCompraDevolucaoCommand = new AsyncCommand<DevolucaoViewModel>(GerarNotaCompraDevolucao, PodeGerarNotaCompraDevolucao);
            AjusteEstoqueMeiCommand = new AsyncCommand<DevolucaoViewModel>(AdicionarAjusteEstoqueMei, PodeAjustarEstoqueMei);
            DevolverQuantidadeDavCommand = new AsyncCommand<DevolucaoViewModel>(DevolverQuantidadeDav, PodeDevolverQuantidadeDav);
            GerarCreditoCommand = new AsyncCommand<DevolucaoViewModel>(GerarCredito, PodeGerarCredito);
            CancelarCommand = new AsyncCommand<DevolucaoViewModel>(Cancelar, PodeCancelar);
            ImprimirCommand = new DelegateCommand<DevolucaoViewModel>(Imprimir, PodeImprimir);
            Imprimir40ColunasCommand = new DelegateCommand<DevolucaoViewModel>(Imprimir40Colunas, PodeImprimir40Colunas);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
        }

        /// <summary>
        /// Cancelling needs the base edit rule, a row, no return note, no returned-DAV history, no
        /// prior cancellation and the PermitirCancelarRegistroDevolucao right. Credit and MEI stock
        /// adjustment are not checked here, so a return with either can still be cancelled.
        /// </summary>
        private bool PodeCancelar(DevolucaoViewModel arg)
        {
            return base.PodeEditar()
                && arg.IsNotNull()
                && arg.Dto.NotaDevolucao.Is<NotaDevolucaoDtoNull>()
                && arg.Dto.HistoricoDavDevolvido.Is<HistoricoDavDevolvidoDtoNull>()
                && !arg.Dto.Cancelado
                && DadosSistema.VerificarPermissao<Devolucao, PermitirCancelarRegistroDevolucao>();
        }

        private async Task Cancelar(DevolucaoViewModel arg)
        {
            // Any answer other than Yes stops before the loader is shown, so no service call is
            // made.
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja cancelar o registro de devolução?") != MessageBoxResult.Yes)
                return;

            LoaderProcessoService.MostrarLoader("Processando...");

            // With an MEI stock adjustment attached, cancelling goes through
            // AdicionarAjusteEstoqueMei with true, where the normal MEI command passes false.
            // Without one, the plain Cancelar service call is used.
            if (!arg.Model.AjusteEstoqueMei.Is<AjusteEstoqueMeiDtoNull>())
            {
                // ContinueWith is given no UI scheduler, so the handler may run on a pool thread;
                // that is why every UI touch inside it is wrapped in ThreadPrincipal.Executar.
                await _service.Canal<IDevolucaoModuleService, Task<DevolucaoDto>>(service => service.AdicionarAjusteEstoqueMei(arg.Dto, true))
                   .ContinueWith(task =>
                   {
                       LoaderProcessoService.EsconderLoader();

                       // A faulted call is only reported; Itens keeps its old row, and because the
                       // continuation itself does not throw, the awaited task finishes normally.
                       if (task.IsFaulted)
                       {
                           ThreadPrincipal.Executar(() =>
                           {
                               HelperException.ShowLastException(task.Exception);
                           });
                       }
                       else
                       {
                           ThreadPrincipal.Executar(() =>
                           {
                               // The Dto returned by the service replaces the row's data, and the
                               // Itens change notification lets bindings pick up the new state.
                               Itens.Atualizar(task.Result);

                               RaisePropertyChanged(() => Itens);
                           });
                       }
                   });
            }
            else
            {
                // Same handling as the MEI branch, but the service receives only the Id instead of
                // the whole Dto.
                await _service.Canal<IDevolucaoModuleService, Task<DevolucaoDto>>(service => service.Cancelar(arg.Dto.Id))
                    .ContinueWith(task =>
                    {
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted)
                        {
                            ThreadPrincipal.Executar(() =>
                            {
                                HelperException.ShowLastException(task.Exception);
                            });
                        }
                        else
                        {
                            ThreadPrincipal.Executar(() =>
                            {
                                Itens.Atualizar(task.Result);

                                RaisePropertyChanged(() => Itens);
                            });
                        }
                    });
            }
        }

        private bool PodeImprimir40Colunas(DevolucaoViewModel arg)
        {
            // Printing needs a row and is refused for cancelled returns; no permission is checked.
            return arg != null
                   && !arg.Dto.Cancelado;
        }

        private void Imprimir40Colunas(DevolucaoViewModel arg)
        {
            try
            {
                // Only Size58Mm picks the narrow 56/57/58 mm layout; every other roll size falls
                // back to the 79/80 mm layout.
                if (DadosSistema.TamanhoBobina == TamanhoBobina.Size58Mm)
                    new ImpressoCredito56Mm57Mm58Mm(arg.Dto).Processar().ShowPreviewDialog();
                else
                    new ImpressoCredito79Mm80Mm(arg.Dto).Processar().ShowPreviewDialog();
            }
            catch (Exception e)
            {
                // Errors while building or previewing the report are shown to the user instead of
                // escaping the command.
                e.ShowLastException();
            }
        }

        private bool PodeImprimir(DevolucaoViewModel arg)
        {
            return arg != null
                   && !arg.Dto.Cancelado;
        }

        private void Imprimir(DevolucaoViewModel arg)
        {
            try
            {
                new ImpressoCredito(arg.Dto).Processar().ShowPreviewDialog();
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        /// <summary>
        /// The report needs the VisualizarRelatorio right on Devolucao and passes the two
        /// administrator role types to PodeExecutarFuncao. It is also disabled while PodeSelecionar
        /// returns true.
        /// </summary>
        private bool PodeVisualizar()
        {
            return DadosSistema.VerificarPermissao<Devolucao, VisualizarRelatorio>()
                   && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria))
                   && !PodeSelecionar();
        }

        private void Visualizar()
        {
            // The window is maximized before navigating, and the VoltarAction handed to the report
            // restores it. Leaving the report through that action therefore undoes the resize.
            Resolucao.To<ResolucaoBase>().Maximizar();

            var parametros = new NavigationParameters
            {
                { "ItemModuloCreator", 106 },
                {
                    "VoltarAction", new Action(() =>
                    {
                        Resolucao.To<ResolucaoBase>().Restaurar();
                    })
                }
            };

            // The navigation callback is empty, so a failed navigation is not reported here.
            Navegar("RelatorioFichaView", navigationResult => { }, parametros);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The as-cast yields null when the key holds another type, and the IsNotNull check
            // covers that case.
            var movimentacao = navigationParameters["MovimentacaoDto"] as MovimentacaoDto;

            if (movimentacao.IsNotNull() && movimentacao.Tipo == TipoMovimentacao.NotaDevolucao)
            {
                // Only invoice movements of type NotaDevolucao trigger this. The Id is stripped of
                // dots, slashes and hyphens and run through the search with argument 1. The box is
                // then emptied so the filter text does not linger for the user.
                Pesquisa.Contexto.Informacao = movimentacao.Id.RemoverPontoBarraHifen();
                Pesquisa.Contexto.PesquisarCommand.Execute(1);
                Pesquisa.Contexto.Informacao = string.Empty;
            }

            // The base handler runs after the search so its own parameter handling still happens.
            base.OnParametroInformado(sender, navigationParameters);
        }

        public override bool PodeEditar()
        {
            // base.PodeEditar is evaluated first, and Itens.Selecionado is read only when it
            // returns true. Editing is then also blocked once the return has credit, a note, DAV
            // history, an MEI adjustment or a cancellation.
            return base.PodeEditar()
                   && Itens.Selecionado.Dto.Credito.Is<CreditoDevolucaoDtoNull>()
                   && Itens.Selecionado.Dto.NotaDevolucao.Is<NotaDevolucaoDtoNull>()
                   && Itens.Selecionado.Dto.HistoricoDavDevolvido.Is<HistoricoDavDevolvidoDtoNull>()
                   && !Itens.Selecionado.Dto.Cancelado
                   && Itens.Selecionado.Dto.AjusteEstoqueMei.Is<AjusteEstoqueMeiDtoNull>();
        }

        private bool PodeGerarCredito(DevolucaoViewModel arg)
        {
            // Credit can be generated once per return, since the command disables as soon as
            // Credito is no longer the null object, and never for cancelled returns.
            return arg.IsNotNull() && arg.Dto.Credito.Is<CreditoDevolucaoDtoNull>()
                   && !arg.Dto.Cancelado;
        }

        private async Task GerarCredito(DevolucaoViewModel arg)
        {
            // The amount uses the c2 format, a currency with two decimals in the current culture,
            // so TotalGerarCredito 150.5 shows as 150.50 in the currency style.
            if (DialogoFactory.MostrarDialogoSimNao($"Gerar {arg.Dto.TotalGerarCredito:c2} em crédito para novas compras para {arg.Dto.PessoaNome}?") != MessageBoxResult.Yes)
                return;

            LoaderProcessoService.MostrarLoader("Processando...");

            await _service.Canal<IDevolucaoModuleService, Task<DevolucaoDto>>(service => service.GerarCredito(arg.Dto))
                .ContinueWith(task =>
                {
                    {
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted)
                        {
                            ThreadPrincipal.Executar(() =>
                            {
                                HelperException.ShowLastException(task.Exception);
                            });
                        }
                        else
                        {
                            ThreadPrincipal.Executar(() =>
                            {
                                Itens.Atualizar(task.Result);

                                RaisePropertyChanged(() => Itens);
                            });
                        }
                    }
                });
        }

        private bool PodeGerarNotaDevolucao(DevolucaoViewModel arg)
        {
            // Requires a row with no note and no MEI adjustment, TipoDevolucao equal to
            // CreditoCliente as an int, and not cancelled. For example, a DevolucaoQuantidadeDav
            // return with no note still gets false.
            if (arg.IsNotNull() &&
                arg.Dto.NotaDevolucao.Is<NotaDevolucaoDtoNull>() &&
                arg.Dto.AjusteEstoqueMei.Is<AjusteEstoqueMeiDtoNull>())
                if (arg.Dto.TipoDevolucao.Equals((int)TipoDevolucao.CreditoCliente))
                    return !arg.Dto.Cancelado;
            return false;
        }

        private async Task GerarNotaDevolucao(DevolucaoViewModel arg)
        {
            // The new movement is typed NotaDevolucao and linked to this return through
            // DevolucaoId before the referenced movement is imported into it.
            var movimentacaoDto = new MovimentacaoDto() {Tipo = TipoMovimentacao.NotaDevolucao, DevolucaoId = arg.Dto.Id};
            
            LoaderProcessoService.MostrarLoader("Processando...");

            // The referenced movement goes in as a one-element array, and the service returns the
            // filled MovimentacaoDto.
            await _service.Canal<IMovimentacaoEntradaModuleService, Task<MovimentacaoDto>>(service => service.ImportarMovimentacoesParaDto(movimentacaoDto, new [] { arg.Dto.MovimentacaoReferencia }))
                .ContinueWith(task =>
                {
                    {
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted)
                        {
                            ThreadPrincipal.Executar(() =>
                            {
                                HelperException.ShowLastException(task.Exception);
                            });
                        }
                        else
                        {
                            // On success the list is left as is, and the entry invoice form opens
                            // with the prepared Dto under the MovimentacaoDto key.
                            ThreadPrincipal.Executar((() => Navegar("NotaFiscalEletronicaEntradaFichaAdicionarView", result => { },
                                new NavigationParameters { { "MovimentacaoDto", task.Result } })));                            
                        }
                    }
                });
        }

        private bool PodeGerarNotaCompraDevolucao(DevolucaoViewModel arg)
        {
            // Same conditions as PodeGerarNotaDevolucao, so both note commands enable and disable
            // together.
            if (arg.IsNotNull() &&
                arg.Dto.NotaDevolucao.Is<NotaDevolucaoDtoNull>() &&
                arg.Dto.AjusteEstoqueMei.Is<AjusteEstoqueMeiDtoNull>())
                if (arg.Dto.TipoDevolucao.Equals((int)TipoDevolucao.CreditoCliente))
                    return !arg.Dto.Cancelado;
            return false;
        }

        private async Task GerarNotaCompraDevolucao(DevolucaoViewModel arg)
        {
            // Same flow as GerarNotaDevolucao, but the movement is typed Compra and the purchase
            // invoice form is opened.
            var movimentacaoDto = new MovimentacaoDto() { Tipo = TipoMovimentacao.Compra, DevolucaoId = arg.Dto.Id };

            LoaderProcessoService.MostrarLoader("Processando...");

            await _service.Canal<IMovimentacaoEntradaModuleService, Task<MovimentacaoDto>>(service => service.ImportarMovimentacoesParaDto(movimentacaoDto, new[] { arg.Dto.MovimentacaoReferencia }))
                .ContinueWith(task =>
                {
                    {
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted)
                        {
                            ThreadPrincipal.Executar(() =>
                            {
                                HelperException.ShowLastException(task.Exception);
                            });
                        }
                        else
                        {
                            ThreadPrincipal.Executar((() => Navegar("NotaFiscalCompraFichaAdicionarView", result => { },
                                new NavigationParameters { { "MovimentacaoDto", task.Result } })));
                        }
                    }
                });
        }

        private bool PodeDevolverQuantidadeDav(DevolucaoViewModel arg)
        {
            // Unlike the credit commands, this path needs no returned-DAV history and
            // TipoDevolucao equal to DevolucaoQuantidadeDav.
            if (arg.IsNotNull() &&
                arg.Dto.NotaDevolucao.Is<NotaDevolucaoDtoNull>() &&
                arg.Dto.AjusteEstoqueMei.Is<AjusteEstoqueMeiDtoNull>() &&
                arg.Dto.HistoricoDavDevolvido.Is<HistoricoDavDevolvidoDtoNull>() &&
                !arg.Dto.Cancelado)
                return arg.Dto.TipoDevolucao.Equals((int)TipoDevolucao.DevolucaoQuantidadeDav);
            return false;
        }

        private async Task DevolverQuantidadeDav(DevolucaoViewModel arg)
        {
            if (DialogoFactory.MostrarDialogoSimNao("Deseja realmente efetuar a devolução?") != MessageBoxResult.Yes)
                return;
            
            // The service applies the stock change for the return and sends back the updated Dto.
            await _service.Canal<IDevolucaoModuleService, Task<DevolucaoDto>>(service => service.AjustarEstoqueDevolucaoDav(arg.Dto))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            HelperException.ShowLastException(task.Exception);
                        });

                        // Returning here skips the refresh and the summary dialog after a failure.
                        return;
                    }
                    
                    ThreadPrincipal.Executar(() =>
                    {
                        Itens.Atualizar(task.Result);
                        RaisePropertyChanged(() => Itens);

                        // The summary lists only non-cancelled items, one per line as description
                        // and quantity with two decimals, for example "Parafuso - 3.00".
                        string produtos = string.Empty;
                        foreach (var item in task.Result.Itens.Where(x => !x.Cancelado))
                        {
                            produtos += $"{item.Descricao} - {item.Estoque.Quantidade:n2} \n";
                        }
                        DialogoFactory.MostrarDialogoConfirma($"Produto atualizado e quantidade devolvida: \n {produtos}");

                        // The search is rerun for the returned Id, stripped of dots, slashes and
                        // hyphens, and then cleared, as in OnParametroInformado.
                        Pesquisa.Contexto.Informacao = task.Result.Id.RemoverPontoBarraHifen();
                        Pesquisa.Contexto.PesquisarCommand.Execute(1);
                        Pesquisa.Contexto.Informacao = string.Empty;
                    });
                });
        }

        private bool PodeAjustarEstoqueMei(DevolucaoViewModel arg)
        {
            // Available only for non-cancelled CreditoCliente returns with no note and no MEI
            // adjustment, and the final result is DadosSistema.IsMEI.
            if (arg.IsNotNull() &&
                arg.Dto.NotaDevolucao.Is<NotaDevolucaoDtoNull>() &&
                arg.Dto.AjusteEstoqueMei.Is<AjusteEstoqueMeiDtoNull>() &&
                !arg.Dto.Cancelado)
                if (arg.Dto.TipoDevolucao.Equals((int)TipoDevolucao.CreditoCliente))
                    return DadosSistema.IsMEI;
            return false;
        }

        private async Task AdicionarAjusteEstoqueMei(DevolucaoViewModel arg)
        {
            if (DialogoFactory.MostrarDialogoSimNao("Deseja realmente efetuar a devolução?") != MessageBoxResult.Yes)
                return;
            
            // Passes false to AdicionarAjusteEstoqueMei, whereas Cancelar passes true for the same
            // call.
            await _service.Canal<IDevolucaoModuleService, Task<DevolucaoDto>>(service => service.AdicionarAjusteEstoqueMei(arg.Dto, false))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            HelperException.ShowLastException(task.Exception);
                        });
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            Itens.Atualizar(task.Result);

                            RaisePropertyChanged(() => Itens);

                            string produtos = string.Empty;
                            // Every returned item is listed here, without the Cancelado filter
                            // used in DevolverQuantidadeDav.
                            foreach (var item in task.Result.Itens)
                            {
                                produtos += $"{item.Descricao} - {item.Estoque.Quantidade:n2} \n";
                            }
                            DialogoFactory.MostrarDialogoConfirma($"Produto atualizado e quantidade devolvida: \n {produtos}");

                            Pesquisa.Contexto.Informacao = task.Result.Id.RemoverPontoBarraHifen();
                            Pesquisa.Contexto.PesquisarCommand.Execute(1);
                            Pesquisa.Contexto.Informacao = string.Empty;
                        });
                    }
                });
        }

        #region Comandos

        /// <summary>
        /// The commands are assigned once in the constructor and exposed for binding; their setters
        /// are public, so a replacement would bypass the constructor's predicates.
        /// </summary>
        public ICommand GerarNotaDevolucaoCommand { get; set; }

        public ICommand GerarNotaCompraDevolucaoCommand { get; set; }

        public ICommand AjusteEstoqueMeiCommand { get; set; }

        public ICommand DevolverQuantidadeDavCommand { get; set; }

        public ICommand GerarCreditoCommand { get; set; }

        public ICommand CancelarCommand { get; set; }

        public ICommand ImprimirCommand { get; set; }

        public ICommand Imprimir40ColunasCommand { get; set; }

        public ICommand VisualizarRelatorioCommand { get; set; }

        #endregion
    }
}
