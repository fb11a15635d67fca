/*
 * Sets up dependency injection for the framework and its domain layer. It first sets up the Mongo
 * mapping, retrying until it succeeds, then adds registrations to the Unity container supplied by
 * the caller. Generic repository and domain-service interfaces are mapped as open generics, and
 * the aggregate-specific repositories, services and wrappers are mapped one to one. A separate
 * SimpleInjector container is then built for domain events and handed to DomainEvent, so event
 * handling does not go through Unity. RegisterTypes has to run before anything is resolved from
 * either container.
 */
using TalriBex.Framework.DomainUtil.Repositories;
using TalriBex.Framework.DomainUtil.Repositories.Interfaces;
using TalriBex.Framework.Mappigns;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Handlers;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Wrapper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Wrapper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Main.Repositories;
using Microsoft.Practices.Unity;
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using SimpleInjector;

namespace TalriBex.Framework
{
    public class RegisterTypeRepository
    {
        #region Fields

        /// <summary>
        /// The caller's Unity container. Registrations are added to it in place, so after
        /// RegisterTypes the same instance resolves every type mapped below.
        /// </summary>
        private readonly IUnityContainer _container;
        #endregion

        public RegisterTypeRepository(IUnityContainer container)
        {
            _container = container;
        }
        #region Public Methods

        /// <summary>
        /// Calls MongoMapConversor.Init repeatedly, with no pause between tries, until one call
        /// completes. After a failure it rethrows only if the clock's minute field equals that of
        /// agora. A new Exception is thrown carrying just the message, not the original exception.
        /// </summary>
        private void IniciarMapeamentoMongo()
        {
            // Only the Minute component of this deadline is compared. For example, starting at
            // 10:15:30 gives agora 10:16:30, so any failure from 10:16:00 onward throws. Failures
            // before then are retried.
            var agora = DateTime.Now.AddMinutes(1);
            var erroLib = false;
            while (!erroLib)
            {
                try
                {
                    MongoMapConversor.Init();
                    // Setting erroLib to true is what ends the loop, and it happens only after
                    // Init returns without throwing.
                    erroLib = true;
                }
                catch (Exception ex)
                {
                    if (DateTime.Now.Minute == agora.Minute)
                        throw new Exception(ex.Message);
                }
            }
        }

        public void RegisterTypes()
        {
            // Runs before any registration, so a mapping failure that outlasts the retry window
            // leaves the container without any of the registrations below.
            IniciarMapeamentoMongo();

            #region Repositorios base
            // Open-generic mappings let Unity close each implementation over whatever entity type
            // is requested. For example, IRepositoryWrite<CalculoPrecoCusto> resolves to
            // RepositoryWrite<CalculoPrecoCusto>. No lifetime manager is passed, so Unity creates
            // a new instance on each resolve.
            _container.RegisterType(typeof(IDomainService<>), typeof(DomainService<>));
            _container.RegisterType(typeof(IRepositoryBaseWrite<>), typeof(RepositoryBaseWrite<>));
            _container.RegisterType(typeof(IRepositoryEmpresaRead<>), typeof(RepositoryEmpresaRead<>));
            _container.RegisterType(typeof(IRepositoryPafBaseWrite<>), typeof(RepositoryPafBaseWrite<>));
            _container.RegisterType(typeof(IRepositoryPafWrite<>), typeof(RepositoryPafWrite<>));
            _container.RegisterType(typeof(IRepositoryRead<>), typeof(RepositoryRead<>));
            _container.RegisterType(typeof(IRepositoryTreeRead<>), typeof(RepositoryTreeRead<>));
            _container.RegisterType(typeof(IRepositoryTreeWrite<>), typeof(RepositoryTreeWrite<>));
            _container.RegisterType(typeof(IRepositoryWrite<>), typeof(RepositoryWrite<>));
            #endregion

            #region Repositorios agregados
            _container.RegisterType<IRegistroPafEcfRepositoryWrite, RegistroPafEcfRepositoryWrite>();
            _container.RegisterType<IPessoaRepositoryRead, PessoaRepositoryRead>();
            _container.RegisterType<IPessoaRepositoryWrite, PessoaRepositoryWrite>();
            #endregion

            #region Servicos

            _container.RegisterType<IProdutoServicoEmpresaService, ProdutoServicoEmpresaService>();
            _container.RegisterType<IProdutoServicoRepositoryRead, ProdutoServicoRepositoryRead>();
            _container.RegisterType<IProdutoServicoRepositoryWrite, ProdutoServicoRepositoryWrite>();
            _container.RegisterType<IPrecoRepositoryPafWrite, PrecoRepositoryPafWrite>();
            _container.RegisterType<IPrecoRepositoryRead, PrecoRepositoryRead>();
            _container.RegisterType<IEstoqueRepositoryWrite, EstoqueRepositoryWrite>();
            _container.RegisterType<IEstoqueQuantidadeRepositoryRead, EstoqueQuantidadeRepositoryRead>();
            _container.RegisterType<IProdutoServicoEmpresaRepositoryRead, ProdutoServicoEmpresaRepositoryRead>();
            _container.RegisterType<IProdutoServicoEmpresaRepositoryWrite, ProdutoServicoEmpresaRepositoryWrite>();
            _container.RegisterType<IProdutoServicoEmpresaConversorRepositoryWrite, ProdutoServicoEmpresaConversorRepositoryWrite>();
            _container.RegisterType<IContaRepositoryWrite, ContaRepositoryWrite>();
            _container.RegisterType<IMovimentacaoRepositoryWrite, MovimentacaoRepositoryWrite>();
            _container.RegisterType<ITanqueRepositoryRead, TanqueRepositoryRead>();
            _container.RegisterType<IBicoRepositoryRead, BicoRepositoryRead>();
            _container.RegisterType<ITabelaPrecoRepositoryRead, TabelaPrecoRepositoryRead>();
            _container.RegisterType<ITanqueRepositoryWrite, TanqueRepositoryWrite>();
            _container.RegisterType<ISequenciaNossoNumeroRepositoryWrite, SequenciaNossoNumeroRepositoryWrite>();
            _container.RegisterType<IMovimentoContaRepositoryWrite, MovimentoContaRepositoryWrite>();
            _container.RegisterType<IMovimentoContaConversorRepositoryWrite, MovimentoContaConversorRepositoryWrite>();
            _container.RegisterType<IConfiguracaoRepositoryRead, ConfiguracaoRepositoryRead>();
            _container.RegisterType<IUsuarioRepositoryRead, UsuarioRepositoryRead>();
            _container.RegisterType<ISequenciaMovimentacaoRepositoryWrite, SequenciaMovimentacaoRepositoryWrite>();
            _container.RegisterType<IFileIoWrapper, FileIoWrapper>();
            _container.RegisterType<IAssinaturaWrapper, AssinaturaWrapper>();
            _container.RegisterType<IRegistroWindowsService, RegistroWindowsService>();

            #endregion

            #region Handler Estoque Quantidade
            // This maps the open IDomainEventHandler<> interface to the non-generic
            // EstoqueQuantidadeHandler within Unity only. Dispatch through DomainEvent uses the
            // SimpleInjector container built below.
            _container.RegisterType(typeof(IDomainEventHandler<>), typeof(EstoqueQuantidadeHandler));
            #endregion
            #region IoC - SimpleInjector
            // A second container separate from Unity. It holds only the two stock repositories and
            // the handler collection, so anything resolved from it must depend only on those
            // registrations.
            var c = new Container();

            //IoC
            c.Register<IEstoqueRepositoryWrite, EstoqueRepositoryWrite>();
            // This repository is registered only in the SimpleInjector container, not in Unity.
            c.Register<IEstoqueFisicoQuantidadeRepositoryWrite, EstoqueFisicoQuantidadeRepositoryWrite>();
            // Registers EstoqueQuantidadeHandler as a member of the handler collection for the
            // closed IDomainEventHandler<T> types it implements. Further handlers are added to
            // this array.
            c.RegisterCollection(typeof(IDomainEventHandler<>), new[]
            {
                typeof(EstoqueQuantidadeHandler)
            });

            // Assigns the SimpleInjector container, wrapped in SimpleInjectorEventContainer, to
            // the static DomainEvent.Container. Everything in the process that uses DomainEvent
            // shares this setting.
            DomainEvent.Container = new SimpleInjectorEventContainer(c);
            #endregion
        }

        #endregion
    }
}
