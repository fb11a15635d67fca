/*
 * Forwards product parameter operations to IParametrizaSoftAppService and adds the current user's
 * identity to most calls, so the application layer knows who made the request. Each request gets a
 * fresh instance that holds only the two injected dependencies. Products can be looked up by
 * barcode or by an NCM and CEST pair, a token can be saved, consulted products can be updated in
 * bulk, and a log of consultations can be read by date range and reference.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ParametrizaSoftModuleService : IParametrizaSoftModuleService
    {
        private readonly IParametrizaSoftAppService _parametrizaSoftAppService;
        /// <summary>
        /// Identity of the caller. It is passed as the last argument to the app service in every
        /// operation except the log query.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ParametrizaSoftModuleService(IParametrizaSoftAppService parametrizaSoftAppService, IUsuarioIdentity usuarioIdentity)
        {
            _parametrizaSoftAppService = parametrizaSoftAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Returns the app service's task directly instead of awaiting it, so the caller awaits
        /// that same task.
        /// </summary>
        public Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarras(string codigoBarras)
        {
            return _parametrizaSoftAppService.ObterProdutoPorCodigoBarras(codigoBarras, _usuarioIdentity);
        }

        public Task<ProdutoServicoEmpresaDto> ObterRegraPorNcmECest(string ncm, string cest)
        {
            return _parametrizaSoftAppService.ObterRegraPorNcmECest(ncm, cest, _usuarioIdentity);
        }

        /// <summary>
        /// Runs synchronously and returns nothing, so the client gets no value back from the save.
        /// </summary>
        public  void SalvarToken(string token)
        {
             _parametrizaSoftAppService.SalvarToken(token, _usuarioIdentity);
        }

        /// <summary>
        /// Awaits the app service and returns its sequence of strings; the list of products goes
        /// through unchanged.
        /// </summary>
        public async Task<IEnumerable<string>> AtualizarProdutosConsultados(IEnumerable<ConsultaProdutoDto> listaProdutosParaAtualizar)
        {
            return await _parametrizaSoftAppService.AtualizarProdutosConsultados(listaProdutosParaAtualizar, _usuarioIdentity);
        }

        /// <summary>
        /// No user identity is passed here; the two dates and the reference go to the app service
        /// as received.
        /// </summary>
        public async Task<IEnumerable<ConsultaProdutoDto>>  ObterConsultaProdutoLog(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia)
        {
            return await _parametrizaSoftAppService.ObterConsultaProdutoLog(dataInicial, dataFinal, produtoServicoEmpresaReferencia);
        }
    }
}
