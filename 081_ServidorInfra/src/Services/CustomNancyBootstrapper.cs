/*
 * Connects Nancy's dependency container to repositories that come from the application's own
 * instance service. The constructor fetches two read repositories once, and
 * ConfigureApplicationContainer registers those same objects, plus CardapioOnlineService by type,
 * before Nancy resolves anything.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using Nancy;
using Nancy.TinyIoc;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
    public class CustomNancyBootstrapper : DefaultNancyBootstrapper
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;

        /// <summary>
        /// The instances are captured here because Nancy calls ConfigureApplicationContainer later,
        /// during bootstrapping.
        /// </summary>
        public CustomNancyBootstrapper(IInstanciaService instanciaService)
        {
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _cardapioRepositoryRead = instanciaService.RetornarInstancia<ICardapioRepositoryRead>();
        }

        protected override void ConfigureApplicationContainer(TinyIoCContainer container)
        {
            // Registering an existing object makes every Nancy resolution of this interface return
            // that one instance.
            container.Register(_pessoaRepositoryRead);
            container.Register(_cardapioRepositoryRead);
            container.Register<CardapioOnlineService>();
        }
    }
}
