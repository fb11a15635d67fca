/*
 * Exposes the PAF-ECF sending operations over WCF as thin pass-throughs to the injected
 * application service. These cover signing and transmitting ReducaoZ data, saving and transmitting
 * stock data, generating files, and querying pendencies and files. Methods return the application
 * service's Task directly instead of awaiting it, so results and faults flow back unchanged. Where
 * the call takes the caller's identity, the injected user identity is always the last argument.
 * Permission demands use two modules, EspelhoMfe and GerarArquivosFiscoPafEcf, both with the
 * Pesquisar right. Four operations declare no demand at all.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Modules;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Direitos = MelriRa.Infrastructure.Crosscutting.Enum.Direitos;
using Modules = MelriRa.Infrastructure.Crosscutting.Enum.Module;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class EnvioPafEcfModuleService : IEnvioPafEcfModuleService
    {
        private readonly IEnvioPafEcfAppService _envioPafEcfAppService;
        /// <summary>
        /// Holds the identity of the caller for this per-call instance. It is forwarded to the six
        /// operations that take it.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public EnvioPafEcfModuleService(IEnvioPafEcfAppService envioPafEcfAppService, IUsuarioIdentity usuarioIdentity)
        {
            _envioPafEcfAppService = envioPafEcfAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Declares no permission demand and returns the application service's task without
        /// awaiting it.
        /// </summary>
        public Task<bool> VerificarWebServiceAtivo()
        {
            return _envioPafEcfAppService.VerificarWebServiceAtivo();
        }

        /// <summary>
        /// Synchronous and void, so a failed validation can reach the client only as an exception.
        /// </summary>
        public void ValidarCertificado()
        {
            _envioPafEcfAppService.ValidarCertificado(_usuarioIdentity);
        }

        /// <summary>
        /// Synchronous string-in, string-out signing, guarded by EspelhoMfe/Pesquisar.
        /// </summary>
        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.EspelhoMfe, Direito = (int)Direitos.Pesquisar)]
        public string AssinarReducaoZ(string reducaoZ)
        {
            return _envioPafEcfAppService.AssinarReducaoZ(reducaoZ);
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.EspelhoMfe, Direito = (int)Direitos.Pesquisar)]
        public Task<string> TransmitirReducaoZ(string reducaoZ)
        {
            return _envioPafEcfAppService.TransmitirReducaoZ(reducaoZ);
        }

        /// <summary>
        /// Batch counterpart of TransmitirReducaoZ, but with no permission demand. The sequence is
        /// not enumerated here, so a lazy sequence reaches the application service as it is.
        /// </summary>
        public Task<string> TransmitirReducoesZ(IEnumerable<string> reducaoZ)
        {
            return _envioPafEcfAppService.TransmitirReducoesZ(reducaoZ);
        }

        /// <summary>
        /// Passes the caller's identity along with the flag and the stock text. The returned Task
        /// carries no result.
        /// </summary>
        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.EspelhoMfe, Direito = (int)Direitos.Pesquisar)]
        public Task SalvarEstoque(bool arquivoMensal, string estoque)
        {
            return _envioPafEcfAppService.SalvarEstoque(arquivoMensal, estoque, _usuarioIdentity);
        }

        /// <summary>
        /// Takes no arguments and no identity, and declares no demand.
        /// </summary>
        public Task<string> TransmitirEstoques()
        {
            return _envioPafEcfAppService.TransmitirEstoques();
        }

        /// <summary>
        /// Both the CRZ range and the date range are forwarded together with isPorCrz. Which pair
        /// is used is decided by the application service, not here.
        /// </summary>
        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.GerarArquivosFiscoPafEcf, Direito = (int)Direitos.Pesquisar)]
        public Task<string> GerarArquivoReducaoZ(int crzInicial, int crzFinal, string numeroFabricacao, bool isPorCrz, DateTime dataInicial, DateTime dataFinal)
        {
            return _envioPafEcfAppService.GerarArquivoReducaoZ(crzInicial, crzFinal, numeroFabricacao, isPorCrz, dataInicial, dataFinal, _usuarioIdentity);
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.GerarArquivosFiscoPafEcf, Direito = (int)Direitos.Pesquisar)]
        public Task<string> GerarArquivoEstoque(bool arquivoMensal, DateTime dataReferencia, ValorEscriturarInventario valorEscriturarInventario)
        {
            return _envioPafEcfAppService.GerarArquivoEstoque(arquivoMensal, dataReferencia, valorEscriturarInventario, _usuarioIdentity);
        }

        /// <summary>
        /// The pendency and file queries take only the caller's identity.
        /// </summary>
        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.GerarArquivosFiscoPafEcf, Direito = (int)Direitos.Pesquisar)]
        public Task<string> ConsultarPendencias()
        {
            return _envioPafEcfAppService.ConsultarPendencias(_usuarioIdentity);
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.GerarArquivosFiscoPafEcf, Direito = (int)Direitos.Pesquisar)]
        public Task<string> ConsultarArquivos()
        {
            return _envioPafEcfAppService.ConsultarArquivos(_usuarioIdentity);
        }
    }
}
