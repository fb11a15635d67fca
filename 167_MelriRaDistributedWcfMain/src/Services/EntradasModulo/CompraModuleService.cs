/*
 * Forwards each WCF operation to ICompraAppService and returns whatever that service produces. The
 * injected caller identity is appended to every call except VerificarNotaJaCadastrada. All
 * operations except ObterPrecoVendaHistorico demand the same Permissao pair, Modulo 41 and Direito
 * 15. The class is marked NoProtected and is instantiated once per call.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ApplicationErrorHandler]
    [NoProtected]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CompraModuleService : ICompraModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly ICompraAppService _compraAppService;

        public CompraModuleService(ICompraAppService compraAppService, IUsuarioIdentity usuarioIdentity)
        {
            _compraAppService = compraAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// AdicionarAsync and AtualizarAsync below send a full MovimentacaoDto with the DTO first
        /// and the identity second.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 15)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            return await _compraAppService.AdicionarAsync(dto, _usuarioIdentity);
        }
        /// <summary>
        /// Takes only an id, unlike the add and update operations, and calls Efetivar rather than
        /// an Async-suffixed method.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 15)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            return await _compraAppService.Efetivar(id, _usuarioIdentity);
        }
        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 15)]
        public async Task<FormacaoPrecovendaDto> ObterItensFormacaoPrecoVendaAsync(string idMovimentacao)
        {
            return await _compraAppService.ObterItensFormacaoPrecoVendaAsync(idMovimentacao, _usuarioIdentity);
        }
        /// <summary>
        /// Synchronous; the enumerable is returned as the service produced it and is serialized by
        /// WCF when the reply is written.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 15)]
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaMovimentacao(MovimentacaoBaseDto dto)
        {
            return _compraAppService.ObterProdutoServicoEmpresaMovimentacao(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 15)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            return await _compraAppService.AtualizarAsync(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Returns nothing and passes no identity, so the client learns the outcome only from
        /// whether the call completes or a fault comes back; changes to dto are not sent back.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 15)]
        public void VerificarNotaJaCadastrada(MovimentacaoDto dto)
        {
            _compraAppService.VerificarNotaJaCadastrada(dto);
        }

        /// <summary>
        /// Carries no Permissao attribute, unlike the other operations here, so the Modulo 41 /
        /// Direito 15 demand does not apply to it.
        /// </summary>
        public IEnumerable<ItemPrecoVendaDto> ObterPrecoVendaHistorico(IEnumerable<string> produtoServicoEmpresaReferencias)
        {
            return _compraAppService.ObterPrecoVendaHistorico(produtoServicoEmpresaReferencias, _usuarioIdentity);
        }
    }
}
