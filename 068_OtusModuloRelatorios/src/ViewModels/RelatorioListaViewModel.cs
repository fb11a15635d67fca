/*
 * Shows the reports of the available modules and opens the chosen one in a detail view. The
 * constructor fills Modulos through ItemModuloDisponibilidadeResolver's callback. It then marks
 * the user's saved favourites, subscribes to favourite toggles so they are saved remotely, sorts
 * each module's reports and applies parameter templates. Every later step walks Modulos.Itens, so
 * each has to run after the list is filled. Service calls block on Task.Result inside the
 * constructor.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Modularity;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class RelatorioListaViewModel : NavigationBase
    {
        /// <summary>
        /// Holds the modules that the resolver accepts. Each module has its own report list, which
        /// the steps below change in place.
        /// </summary>
        public Lista<ItemModulo> Modulos { get; protected set; } = new Lista<ItemModulo>();
        private readonly ISessaoService _sessaoService;
        private readonly IWService _service;

        public RelatorioListaViewModel(
            ISessaoService sessaoService,
            IModuleManager moduleManager, IWService service) : base("")
        {
            _sessaoService = sessaoService;
            _service = service;
            
            // Popular reports each available module through the callback, which adds it to
            // Modulos. Favourites, sorting and templates run after this, because they iterate this
            // list.
            new ItemModuloDisponibilidadeResolver(sessaoService, service, 
                m => { Modulos.Adicionar(m); }).Popular();

            Modulos.PosicionarNoPrimeiro();
            
            AbrirCommand = new DelegateCommand<object>(item =>
            {
                // Loads each named module dependency before navigating, so the detail view can
                // rely on those modules. Null or empty names are skipped.
                foreach (var s in item.To<ItemModulo>().ModuleDependencies.Where(x => !string.IsNullOrEmpty(x)))
                {
                    moduleManager.LoadModule(s);
                }
                
                // Passes the clicked item to the detail view under the key "ItemModulo". The
                // navigation callback ignores the result.
                Navegar("RelatorioFichaView", result => { }, new NavigationParameters {{"ItemModulo", item}});
            });
            
            SetarRelatoriosFavoritosDoUsuario();
            
            ProcessarRelatorioFavorito();
            
            OrdenarRelatorios();

            AplicarTemplatesParametros();
        }

        private void SetarRelatoriosFavoritosDoUsuario()
        {
            // Blocks on Result until the service returns the user's favourites.
            var relatoriosFavoritos = DadosSistema.GetService()
                .Canal<IRelatorioModuleService, Task<IEnumerable<RelatorioFavoritoDto>>>(x => x.ObterRelatoriosFavoritosPorUsuario()).Result;

            foreach (var relatorioFavoritoDto in relatoriosFavoritos)
            {
                // Reports are matched by the FullName of their runtime type against
                // IdentificacaoModuloRelatorio. Only modules that hold a matching report are
                // visited, and in each one the first match is marked.
                foreach (var itemModulo in Modulos.Itens.Where(b =>
                    b.Relatorios.Itens.Any(c => c.GetType().FullName.Equals(relatorioFavoritoDto.IdentificacaoModuloRelatorio))))
                {
                    var relatorio = itemModulo.Relatorios.Itens.FirstOrDefault(c =>
                        c.GetType().FullName.Equals(relatorioFavoritoDto.IdentificacaoModuloRelatorio));

                    if (relatorio.IsNotNull())
                    {
                        relatorio.Favorito = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes to the global favourite event. Each toggle sends an add or a remove, keyed by
        /// the report type's FullName and Name, the same key used above to restore favourites.
        /// </summary>
        private static void ProcessarRelatorioFavorito()
        {
            DadosSistema.GetEventPublisher().GetEvent<FavoritouRelatorioEvent>().Subscribe(x =>
            {
                var relatorioNoModuloRelatorio = x.Relatorio.GetType();

                if (x.Favoritou)
                {
                    DadosSistema.GetService().Canal<IRelatorioModuleService>(a =>
                        a.AdicionarRelatorioFavorito(new MelriRa.Application.Main.Dto.Auxiliares.Relatorios.
                            RelatorioFavoritoDto
                        {
                            IdentificacaoModuloRelatorio = relatorioNoModuloRelatorio.FullName,
                            NomeRelatorio = relatorioNoModuloRelatorio.Name
                        }));
                }
                else
                {
                    DadosSistema.GetService().Canal<IRelatorioModuleService>(a =>
                        a.RemoverRelatorioFavorito(new MelriRa.Application.Main.Dto.Auxiliares.Relatorios.
                            RelatorioFavoritoDto
                        {
                            IdentificacaoModuloRelatorio = relatorioNoModuloRelatorio.FullName,
                            NomeRelatorio = relatorioNoModuloRelatorio.Name
                        }));
                }
            });
        }
        
        private void OrdenarRelatorios()
        {
            foreach (var itemModulo in Modulos.Itens)
            {
                itemModulo.OrdenarRelatorios();
            }
        }

        private void AplicarTemplatesParametros()
        {
            // Any failure while loading or applying templates is swallowed, so the list still
            // opens without templates.
            try
            {
                // A null result becomes an empty list, so the early return below covers both null
                // and no templates.
                var templates = DadosSistema.GetService()
                    .Canal<IRelatorioModuleService, Task<IEnumerable<RelatorioParametroTemplateDto>>>(a => a.ObterTemplatesParametros()).Result.ToListEmptyWhenNull();

                if (!templates.Any())
                    return;

                foreach (var itemModulo in Modulos.Itens)
                {
                    itemModulo.AplicarTemplatesParametros(templates);
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }

        #region Commands

        public ICommand AbrirCommand { get; protected set; }

        #endregion

        /// <summary>
        /// Disposes each module before the list that holds it, then the base navigation state.
        /// </summary>
        public override void Dispose()
        {
            foreach (var itemModulo in Modulos.Itens)
            {
                itemModulo.Dispose();
            }

            Modulos.Dispose();
            base.Dispose();
        }
    }
}
