/*
 * Exposes pre-built repositories and services to Nancy modules by subclassing Nancy's default
 * bootstrapper. The five dependencies are supplied once through the constructor and kept in
 * fields. Nancy then calls ConfigureApplicationContainer, which registers each of those exact
 * instances in the application container and adds two printing service types.
 */
using Nancy;
using Nancy.Bootstrapper;
using Nancy.TinyIoc;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.Services
{
    public class CustomNancyBootstrapper : DefaultNancyBootstrapper
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;
        private readonly IConfiguracaoClientService _configuracaoClientService;

        /// <summary>
        /// Each argument is stored unchanged, with no null check, so whatever is passed here is
        /// what the container later hands out.
        /// </summary>
        public CustomNancyBootstrapper(IPessoaRepositoryRead pessoaRepositoryRead
            , ICardapioRepositoryRead cardapioRepositoryRead
            , IImpressoraNaoFiscalService impressoraNaoFiscalService
            , IRepositoryRead<Impressora> impressoraRepositoryRead
            , IConfiguracaoClientService configuracaoClientService)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _cardapioRepositoryRead = cardapioRepositoryRead;
            _configuracaoClientService = configuracaoClientService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _impressoraRepositoryRead = impressoraRepositoryRead;
        }

        protected override void ConfigureApplicationContainer(TinyIoCContainer container)
        {
            // Register with an instance makes TinyIoC return that same object for every resolution
            // of the interface. It does not build a new one.
            container.Register<IPessoaRepositoryRead>(_pessoaRepositoryRead);
            container.Register<ICardapioRepositoryRead>(_cardapioRepositoryRead);
            container.Register<IImpressoraNaoFiscalService>(_impressoraNaoFiscalService);
            container.Register<IConfiguracaoClientService>(_configuracaoClientService);
            container.Register<IRepositoryRead<Impressora>>(_impressoraRepositoryRead);

            // Registering the concrete types lets the container construct them, drawing any
            // constructor dependencies from the instances registered above.
            container.Register<ImpressaoMobileService>();
            container.Register<ImpressaoRestauranteMobileService>();
        }
    }

}
