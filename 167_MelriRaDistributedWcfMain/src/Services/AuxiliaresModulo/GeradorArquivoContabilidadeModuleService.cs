/*
 * Exposes accounting-file operations over WCF by forwarding each request to the accounting-file
 * application service, along with either the caller's full identity or only its company id. A
 * fresh instance is built for every call, so the two injected fields hold per-request state and
 * nothing is shared between calls. A client can read export parameters from
 * ObterParametrosExportarArquivoDto and send that same ParametrosArquivoContabilidadeDto type back
 * to ObterLinhasParaGeracaoDoArquivoAsync to get the file lines. The validation and summary
 * operations each take a single date, scoped to the caller's company.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives each request its own instance, so Multiple concurrency does not expose these
    /// instance fields to parallel calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GeradorArquivoContabilidadeModuleService : IGeradorArquivoContabilidadeModuleService
    {
        /// <summary>
        /// Injected through the constructor; every operation delegates its work to this service.
        /// </summary>
        private readonly IGeradorArquivoContabilidadeAppService _geradorArquivoContabilidadeAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public GeradorArquivoContabilidadeModuleService(IGeradorArquivoContabilidadeAppService geradorArquivoContabilidadeAppService, IUsuarioIdentity usuarioIdentity)
        {
            _geradorArquivoContabilidadeAppService = geradorArquivoContabilidadeAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.AUXILIARES, Direito = Direito.VISUALIZAR)]
        public async Task<IEnumerable<string>> EnviarEmailAsync(GeradorArquivoContabilidadeDto geradorArquivoContabilidadeDto)
        {
            // Passes the whole identity rather than only IdEmpresa, so the application service
            // gets the full user context for sending the email.
            return await _geradorArquivoContabilidadeAppService.EnviarEmail(geradorArquivoContabilidadeDto, _usuarioIdentity);
        }

        public ParametrosArquivoContabilidadeDto ObterParametrosExportarArquivoDto()
        {
            // Runs synchronously and depends only on the caller's company id, not on the
            // individual user.
            return _geradorArquivoContabilidadeAppService.ObterParametrosExportarArquivoDto(_usuarioIdentity.IdEmpresa);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.AUXILIARES, Direito = Direito.VISUALIZAR)]
        public async Task<IEnumerable<MovimentacaoSemXmlDto>> ValidarXmlDocumentoFiscaisEletronicos(DateTime data)
        {
            // The date and company id are forwarded unchanged, and the app service's result is
            // returned as-is.
            return await _geradorArquivoContabilidadeAppService.ValidarXmlDocumentoFiscaisEletronicos(data, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.AUXILIARES, Direito = Direito.VISUALIZAR)]
        public async Task<IEnumerable<Infrastructure.Crosscutting.Dto.CodigoDescricaoValorDto>> ResumoPorOrigemESituacao(DateTime data)
        {
            return await _geradorArquivoContabilidadeAppService.ResumoPorOrigemESituacao(data, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivoAsync(ParametrosArquivoContabilidadeDto dto)
        {
            // Delegates to ExportarArquivo, so the operation name and the application method
            // differ. As in EnviarEmailAsync, the full identity is passed.
            return await _geradorArquivoContabilidadeAppService.ExportarArquivo(dto, _usuarioIdentity);
        }
    }
}
