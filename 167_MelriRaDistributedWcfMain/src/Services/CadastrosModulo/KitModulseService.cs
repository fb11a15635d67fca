/*
 * Serves kit registration over WCF, forwarding each request to IKitAppService. Besides the plain
 * add, update and search calls, several methods also hand the injected IUsuarioIdentity to the app
 * service. Three methods call the app service synchronously: two of them are wrapped in a Task
 * with Task.Factory.StartNew, and one returns the result directly. Module 47 is demanded by the
 * first six methods, while the last two carry no Permissao attribute.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    ///     Implementação do serviço KitModuleService
    ///     Utiliza as classes de relacionamento entre dependências
    /// </summary>
    [ApplicationErrorHandler]
    [Protected]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class KitModulseService : IKitModuleService
    {
        private readonly IKitAppService _kitAppService;
        /// <summary>
        /// Injected next to the app service and passed through on every identity-aware call, but
        /// this class never reads it itself.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public KitModulseService(IKitAppService kitAppService, IUsuarioIdentity usuarioIdentity)
        {
            _kitAppService = kitAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 47, Direito = 2)]
        public async Task<KitDto> AdicionarAsync(KitDto dto)
        {
            return await _kitAppService.Adicionar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 47, Direito = 3)]
        public async Task<KitDto> AtualizarAsync(KitDto dto)
        {
            return await _kitAppService.Atualizar(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 47, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _kitAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 47, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _kitAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 47, Direito = 3)]
        public async Task<KitDto> AtualizarDtoAsync(KitDto dto)
        {
            // The exception is written to the console and rethrown with a bare throw, so the
            // caller still receives the original exception with its stack trace.
            try
            {
                return await _kitAppService.AtualizarDto(_usuarioIdentity, dto);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
           
        }  

        /// <summary>
        /// Demands right 36 instead of the search right 1 used above, and does not use async/await.
        /// StartNew runs the synchronous ObterKit on the thread pool, and any exception is surfaced
        /// through the returned task.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 47, Direito = 36)]
        public Task<IEnumerable<KitDto>> ObterKit(string kitReferencia)
        {
            return Task.Factory.StartNew(() => _kitAppService.ObterKit(kitReferencia, _usuarioIdentity));
        }
        /// <summary>
        /// Runs synchronously on the WCF thread and returns the app service result as is, with no
        /// Permissao attribute of its own.
        /// </summary>
        public KitDto ObterKitPorCodigoInterno(string codigoInterno)
        {
            return _kitAppService.ObterPorCodigoInterno(codigoInterno, _usuarioIdentity);
        }

        public Task<IEnumerable<ProdutoServicoGeradorArquivoBalancaDto>> ObterKitsParaBalanca(string idTabelaPreco)
        {
            return Task.Factory.StartNew(() => _kitAppService.ObterKitsParaBalanca(_usuarioIdentity, idTabelaPreco));
        }
    }
}
