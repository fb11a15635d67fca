/*
 * Serves the WCF operation that returns the text lines of a generated file described by a
 * GeradorArquivoLivroCaixaDigitalProdutorRuralDto. The caller sends the generation parameters. The
 * injected application service builds the lines from those parameters plus the current user's
 * identity. Both dependencies arrive through the constructor and are read-only. PerCall instancing
 * gives every request its own instance, so nothing carries over between calls.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Main.AppServices.AuxiliaresModulo.Observadores;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Factory.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.Lifetimes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exibicao.AuxiliaresModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GeradorArquivoLivroCaixaDigitalProdutorRuralModuleService : IGeradorArquivoLivroCaixaDigitalProdutorRuralModuleService,
                                                                 IGeradorArquivoModuleService<GeradorArquivoLivroCaixaDigitalProdutorRuralDto>
    {
        /// <summary>
        /// Never read by this class itself; it is passed along with every generation request.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGeradorArquivoLivroCaixaDigitalProdutorRuralAppService _arquivoLivroCaixaDigitalProdutorRuralAppService;

        public GeradorArquivoLivroCaixaDigitalProdutorRuralModuleService(
            IUsuarioIdentity usuarioIdentity,
            IGeradorArquivoLivroCaixaDigitalProdutorRuralAppService arquivoLivroCaixaDigitalProdutorRuralAppService
            )
        {
            _usuarioIdentity = usuarioIdentity;
            _arquivoLivroCaixaDigitalProdutorRuralAppService = arquivoLivroCaixaDigitalProdutorRuralAppService;
        }

        /// <summary>
        /// Declares a Demand with Modulo 56 and Direito 4. The lines come back as the enumerable
        /// the application service produces. Nothing here joins them or writes them anywhere, so
        /// assembling the file is the caller's job.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 56, Direito = 4)]
        public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivoAsync(GeradorArquivoLivroCaixaDigitalProdutorRuralDto parametrosGeracaoArquivo)
        {
            return await _arquivoLivroCaixaDigitalProdutorRuralAppService.ObterLinhasParaGeracaoDoArquivo(parametrosGeracaoArquivo, _usuarioIdentity);
        }
    }
}
