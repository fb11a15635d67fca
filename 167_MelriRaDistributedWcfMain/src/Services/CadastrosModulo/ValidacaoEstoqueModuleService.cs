/*
 * Exposes one WCF operation that forwards a list of items to IValidacaoEstoqueAppService, together
 * with NomeUsuario and IdEmpresa read from the injected identity, and returns nothing to the
 * caller. Being PerCall, each request gets a fresh service instance that holds only the two
 * injected dependencies.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
       ConcurrencyMode = ConcurrencyMode.Multiple),
     ApplicationErrorHandler]
    [NoProtected]
    public class ValidacaoEstoqueModuleService : IValidacaoEstoqueModuleService
    {
        #region Propriedades

        private readonly IValidacaoEstoqueAppService _validacaoEstoqueAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        #endregion

        #region Construtores

        public ValidacaoEstoqueModuleService(
            IValidacaoEstoqueAppService validacaoEstoqueAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _validacaoEstoqueAppService = validacaoEstoqueAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #endregion

        #region Métodos

        public void ValidarQuantidadeSaldoEstoqueNfe(IEnumerable<ItemDto> itens)
        {
            // NomeUsuario and IdEmpresa are read when the operation runs, not in the constructor,
            // so they reflect the identity object's state at call time; itens is forwarded without
            // a null or empty check.
            _validacaoEstoqueAppService.ValidarQuantidadeSaldoEstoqueNfe(itens, _usuarioIdentity.NomeUsuario, _usuarioIdentity.IdEmpresa);
        }

        #endregion
    }
}
