/*
 * Serves FormaPagamento operations over WCF, forwarding paged active and inactive searches,
 * updates and additions to an injected IFormaPagamentoAppService and awaiting each result. The
 * class has the same per-call behaviour and the same class-level ApplicationErrorHandler and
 * Protected attributes as the other module services here. Its operations, however, carry no
 * per-operation Permissao attribute.
 */
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.Base;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.FinanceirosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class FormaPagamentoModuleService : IFormaPagamentoModuleService
    {
        private readonly IFormaPagamentoAppService _formaPagamentoAppService;

        public FormaPagamentoModuleService(IFormaPagamentoAppService formaPagamentoAppService)
        {
            _formaPagamentoAppService = formaPagamentoAppService;
        }

        /// <summary>
        /// Page number and page size are forwarded unchanged, and the result is a PaginaEntityDto
        /// rather than a typed list.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        { 
          return await _formaPagamentoAppService.PesquisarAtivos(informacao,pagina,tamanho); 
        }

        public async Task<FormaPagamentoDto> AtualizarAsync(FormaPagamentoDto dto)
        { 
            return await _formaPagamentoAppService.Atualizar(dto); 
        }

        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        { 
            return await _formaPagamentoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Returns whatever DTO the app service's Adicionar produces.
        /// </summary>
        public async Task<FormaPagamentoDto> AdicionarAsync(FormaPagamentoDto dto)
        { 
            return await _formaPagamentoAppService.Adicionar(dto); 
        }
    }
}
