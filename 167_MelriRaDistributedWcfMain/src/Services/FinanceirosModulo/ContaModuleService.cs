/*
 * Serves Conta operations over WCF by forwarding each call to an injected IContaAppService, with a
 * Permissao demand on most operations that names the Conta module and the right required. Searches
 * are paged: they take a search text plus a page number and page size as shorts, and return a
 * PaginaEntityDto. The balance listing is the one call that also hands over the caller's
 * IUsuarioIdentity, which is injected alongside the app service. AtualizarDtoAsync and
 * ObterDtoAsync return the app service's task directly rather than awaiting it.
 */
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.Base;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using static System.Security.Permissions.SecurityAction;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Domain.Main.Models.Financeiros;

namespace MelriRa.Distributed.Wcf.Main.Services.FinanceirosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ContaModuleService : IContaModuleService
    {
        private readonly IContaAppService _contaAppService;
        /// <summary>
        /// Used only by ObterContasComSaldo, which passes it to the app service along with the
        /// consolidado flag.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ContaModuleService(IContaAppService contaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _contaAppService = contaAppService;
            _usuarioIdentity=usuarioIdentity;
        }

        [Permissao(Demand, Modulo = (short)Modulos.Conta, Direito = (short)Direitos.Salvar)]
        public async Task<ContaDto> AdicionarAsync(ContaDto dto)
        { 
            return await _contaAppService.Adicionar(dto); 
        }

        [Permissao(Demand, Modulo = (short)Modulos.Conta, Direito = (short)Direitos.Acessar)]
        public async Task<IEnumerable<ContaDto>> ObterContasBoleto()
        {
            return await _contaAppService.ObterContasBoleto(); 
        }

        public IEnumerable<ContaDto> ObterContas()
        { 
            return _contaAppService.ObterContas(); 
        }

        [Permissao(Demand, Modulo = (short)Modulos.Conta, Direito = (short)Direitos.Alterar)]
        public async Task<ContaDto> AtualizarAsync(ContaDto dto)
        { 
            return await _contaAppService.Atualizar(dto); 
        }

        [Permissao(Demand, Modulo = (short)Modulos.Conta, Direito = (short)Direitos.Acessar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        { 
            return await _contaAppService.PesquisarAtivos(informacao,pagina,tamanho); 
        }

        [Permissao(Demand, Modulo = (short)Modulos.Conta, Direito = (short)Direitos.Acessar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        { 
            return await _contaAppService.PesquisarInativos(informacao, pagina, tamanho); 
        }

        [Permissao(Demand, Modulo = (short)Modulos.Conta, Direito = (short)Direitos.Acessar)]
        public IEnumerable<ContaDto> ObterContasComSaldo(bool consolidado)
        {
            return _contaAppService.ObterContasComSaldo(consolidado, _usuarioIdentity);
        }

        [Permissao(Demand, Modulo = (short)Modulos.Conta, Direito = (short)Direitos.Acessar)]
        public long ObterContadorAtualNossoNumero(string contaReferencia)
        {
            return _contaAppService.ObterContadorAtualNossoNumero(contaReferencia);
        }

        /// <summary>
        /// This method is not marked async, so the task from PreencherDto is handed straight back.
        /// If PreencherDto throws synchronously, the exception leaves this method at once instead
        /// of faulting a returned task.
        /// </summary>
        [Permissao(Demand, Modulo = (short)Modulos.Conta, Direito = (short)Direitos.Alterar)]
        public Task<ContaDto> AtualizarDtoAsync(ContaDto dto)
        {
            return _contaAppService.PreencherDto(dto);
        }

        /// <summary>
        /// Demands Salvar rather than Acessar, as AdicionarAsync does. It takes no input and
        /// returns whatever DTO ObterDto builds.
        /// </summary>
        [Permissao(Demand, Modulo = (short)Modulos.Conta, Direito = (short)Direitos.Salvar)]
        public Task<ContaDto> ObterDtoAsync()
        {
            return _contaAppService.ObterDto();
        }
    }
}
