/*
 * Drives the list screen for popular-pharmacy records on top of a generic list-maintenance base,
 * which gets the add and update view names. It adds three commands to that base: open a summary of
 * the selected record, reverse ("estornar") it through the remote module service, and open the
 * subsidy screen. Adding and editing both first load the popular-pharmacy users into the DTO's
 * Usuarios dictionary. When the navigation parameters carry "verResumo", a one-shot Navigated
 * handler opens the summary as soon as this list view itself has been navigated to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.EntradasModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class FarmaciaPopularListaViewModel : ListaManutencaoBase<FarmaciaPopularDto, FarmaciaPopularViewModel, FarmaciaPopular>
    {
        /// <summary>
        /// Channel to the remote services; Estornar uses it to reach IFarmaciaPopularModuleService.
        /// </summary>
        private readonly IWService _service;
        private readonly IRepositoryRead<UsuarioBase> _usuarioRepositoryRead;

        public FarmaciaPopularListaViewModel(ISessao sessao, IWService service, IEntityAtivos<FarmaciaPopularDto, IFarmaciaPopularModuleService> ativos, IRepositoryRead<UsuarioBase> usuarioRepositoryRead)
            : base(sessao, typeof(Views.FarmaciaPopularFichaAdicionarView).Name, typeof(Views.FarmaciaPopularFichaAtualizarView).Name)
        {
            _service = service;
            _usuarioRepositoryRead = usuarioRepositoryRead;

            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);

            // Estornar and subsidy generation have can-execute predicates, so permissions and the
            // selected record decide whether they are enabled; the summary command has none.
            ResumoCommand = new DelegateCommand(VerResumo);
            EstornarCommand = new AsyncCommand(Estornar, PodeEstornar);
            GerarParcelaSubsidioCommand = new DelegateCommand(GerarParcelaSubsidio, PodeGerarParcelaSubsidio);
        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            //Auto abrir tela de resumo
            if (navigationParameters["verResumo"] != null)
                NavigationService.Navigated += NavigationServiceOnNavigated;
        }


        #region Resumo

        public ICommand ResumoCommand { get; set; }

        private void VerResumo()
        {
            // The summary receives this list's Editar and PodeEditar as delegates, so editing from
            // the summary runs the same checks and flow as editing here. A selected item must
            // exist, because Itens.Selecionado.Dto is read directly.
            Navegar("FarmaciaPopularResumoView", result => { },
                new Prism.Regions.NavigationParameters { { "dto", Itens.Selecionado.Dto }, { "editar", new Func<Task>(Editar) }, { "podeEditar", new Func<bool>(PodeEditar) } });
        }

        private void NavigationServiceOnNavigated(object sender, Prism.Regions.RegionNavigationEventArgs regionNavigationEventArgs)
        {
            // Navigated fires for every navigation on the service, so only arrival at the list
            // view counts. The handler then unsubscribes before opening the summary, so the
            // summary opens once and not on every later return to the list.
            if (regionNavigationEventArgs.Uri.ToString() != "FarmaciaPopularListaView")
                return;

            NavigationService.Navigated -= NavigationServiceOnNavigated;

            VerResumo();
        }


        #endregion

        #region Editar

        public override bool PodeEditar()
        {
            // Adds one rule to the base rule: a record whose authorization request code equals
            // "00S" cannot be edited.
            return base.PodeEditar() && !Itens.Selecionado.Dto.Autorizacao.AutorizacaoSolicitacao.Equals("00S");
        }

        #endregion

        #region Adicionar

        protected override void Adicionar()
        {
            var usuarios = ObterUsuarios();

            // An empty user set also lands here, because All over zero elements is true. For
            // example, a query returning no users shows the message and opens no add screen.
            if (usuarios.All(a => a.Key == null))
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum usuário com login da farmácia popular");
                return;
            }

            Adicionar(new FarmaciaPopularDto { Usuarios = usuarios });
        }

        #endregion

        #region Obter usuarios

        private IDictionary<string, string> ObterUsuarios()
        {
            // Keys are the user Id as text and values the name. Duplicate Id strings would make
            // ToDictionary throw.
            return
                _usuarioRepositoryRead.Find(UsuarioSpecifications.PorUsuarioFarmaciaPopular())
                    .ToDictionary(x => x.Id.ToString(), x => x.Nome);
        }

        #endregion

        #region Editar

        protected override Task Editar()
        {
            // The users are reloaded on every edit, so the edit screen sees the repository as it
            // is now.
            Itens.Selecionado.Dto.Usuarios = ObterUsuarios();
            return base.Editar();
        }

        #endregion

        #region Estornar

        public ICommand EstornarCommand { get; set; }

        private async Task Estornar()
        {
            // The loader is hidden inside the continuation, on both the faulted and the successful
            // path.
            LoaderProcessoService.MostrarLoader("Estornando...");

            await _service.Canal<IFarmaciaPopularModuleService, Task<FarmaciaPopularDto>>(z => z.EstornarRecebimento(Itens.Selecionado.Dto.Id))
                .ContinueWith(x =>
                {
                    LoaderProcessoService.EsconderLoader();

                    // On failure the exception is shown and the list keeps its current item.
                    if (x.IsFaulted)
                    {
                        HelperException.ShowLastException(x.Exception);
                        return;
                    }

                    DialogoFactory.MostrarDialogoConfirma(x.Result.Situacao);

                    // The list update goes through ThreadPrincipal.Executar because the
                    // continuation may run off the UI thread.
                    ThreadPrincipal.Executar(() => Itens.Atualizar(x.Result));
                });
        }

        private bool PodeEstornar()
        {
            // Reversal requires a valid selection, the situation code "00R" and the
            // PermitirEstornar permission on FarmaciaPopular.
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.CodigoSituacao.Equals("00R") && Sessao.VerificarPermissao<FarmaciaPopular, PermitirEstornar>();
        }

        #endregion

        #region Gerar Parcela
        public ICommand GerarParcelaSubsidioCommand { get; set; }

        private void GerarParcelaSubsidio()
        {
            // A new MinisterioSaudeViewModel is passed under its own type name, so the subsidy
            // screen does not start from shared state.
            Navegar("MinisterioSaudeFichaView", navigationResult => {},
                new Prism.Regions.NavigationParameters { { typeof(MinisterioSaudeViewModel).Name, new MinisterioSaudeViewModel() } });
        }

        private bool PodeGerarParcelaSubsidio()
        {
            return Sessao
            .VerificarPermissao<FarmaciaPopular, GerarParcelaSubsidioFarmaciaPopular>();
        }

        #endregion

    }
}
