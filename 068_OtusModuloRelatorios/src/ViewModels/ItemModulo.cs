/*
 * Abstract base for one report module entry: it holds the module's list of report objects, which a
 * subclass fills in CriarRelatorios when SetarService is called. The other public methods all act
 * on that list, so they only have an effect after SetarService has run. Favourites are loaded from
 * the service and matched to reports by full type name. The list is sorted with favourites first,
 * and each report receives its most recently used parameter template. A subscription to the
 * favourite-toggle event saves additions and removals through the service under the same type-name
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public abstract class ItemModulo : IDisposable
    {
        /// <summary>
        /// Starts empty, so ModuleDependencies yields nothing until a subclass calls
        /// SetarModuleDependency.
        /// </summary>
        private string[] _moduleDepency = new string[] { };

        protected ItemModulo()
        {
            Relatorios = new Lista<IRelatorioParametros>();
        }

        public Lista<IRelatorioParametros> Relatorios { get; set; }
        public abstract IIcone Icone { get; }
        public abstract ICor Cor { get; }
        public abstract MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo { get; }

        public IEnumerable<string> ModuleDependencies
        {
            get { return _moduleDepency; }
        }

        /// <summary>
        /// Replaces any earlier dependencies rather than appending to them, and returns this so the
        /// call can be chained.
        /// </summary>
        public ItemModulo SetarModuleDependency(params string[] moduleDepency)
        {
            _moduleDepency = moduleDepency;
            return this;
        }

        public void OrdenarRelatorios()
        {
            // Favourites get sort key 0 and others key 1, with ties broken by title; for example,
            // a favourite titled "Z" comes before a non-favourite titled "A".
            Relatorios.Ordenar(x => x.Favorito ? 0 : 1, y => y.TituloRelatorio);
            Relatorios.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Fills Relatorios through the subclass's CriarRelatorios.
        /// </summary>
        public void SetarService(IWService service)
        {
            CriarRelatorios();
        }

        public void SetarRelatoriosFavoritosDoUsuario()
        {
            try
            {
                // Blocks until the favourites task completes; any exception stops the loop, and
                // reports flagged before the failure stay flagged.
                var relatoriosFavoritos = DadosSistema.GetService().Canal<IRelatorioModuleService, Task<IEnumerable<RelatorioFavoritoDto>>>(a => a.ObterRelatoriosFavoritosPorUsuario()).Result;
                foreach (var relatorio in relatoriosFavoritos)
                {
                    // A favourite matches a loaded report only when the report's full type name
                    // equals IdentificacaoModuloRelatorio, and favourites with no loaded report
                    // are ignored.
                    var relatorioEncontrado = Relatorios.Itens.FirstOrDefault(c => c.GetType().FullName.Equals(relatorio.IdentificacaoModuloRelatorio));

                    if (HelperObject.IsNotNull(relatorioEncontrado)) relatorioEncontrado.Favorito = true;
                }
            }
            catch (Exception)
            {
            }
        }

        public void AplicarTemplatesParametros(IEnumerable<RelatorioParametroTemplateDto> templates)
        {
            // A null template list becomes an empty one, which returns before any report is
            // touched.
            var listaTemplates = HelperIEnumerable.ToListEmptyWhenNull(templates);

            if (!listaTemplates.Any()) return;

            foreach (var relatorio in Relatorios.Itens)
            {
                // ObterUltimoUso scopes templates to this module's Descricao, and Aplicar does
                // nothing for a report with no matching template.
                TemplateParametros.Aplicar(
                    relatorio,
                    TemplateParametros.ObterUltimoUso(listaTemplates, Modulo.Descricao, relatorio));
            }
        }

        public void ProcessarRelatorioFavorito()
        {
            // Each call adds another subscription, so calling it twice sends two service requests
            // per toggle event.
            DadosSistema.GetEventPublisher().GetEvent<FavoritouRelatorioEvent>().Subscribe(x =>
            {
                var tipoRelatorio = x.Relatorio.GetType();

                if (x.Favoritou)
                {
                    // The full type name is the same key SetarRelatoriosFavoritosDoUsuario matches
                    // on, so a stored favourite is found again on the next load.
                    DadosSistema.GetService().Canal<IRelatorioModuleService>(a => a
                        .AdicionarRelatorioFavorito(new RelatorioFavoritoDto
                        {
                            IdentificacaoModuloRelatorio = tipoRelatorio.FullName,
                            NomeRelatorio = tipoRelatorio.Name
                        }));
                }
                else
                {
                    DadosSistema.GetService().Canal<IRelatorioModuleService>(a => a
                        .RemoverRelatorioFavorito(new RelatorioFavoritoDto
                        {
                            IdentificacaoModuloRelatorio = tipoRelatorio.FullName,
                            NomeRelatorio = tipoRelatorio.Name
                        }));
                }
            });
        }

        protected abstract void CriarRelatorios();

        /// <summary>
        /// Each report is disposed before the list that holds it.
        /// </summary>
        public void Dispose()
        {
            foreach (var relatorio in Relatorios.Itens)
            {
                relatorio.Dispose();
            }

            Relatorios.Dispose();
        }
    }
}
