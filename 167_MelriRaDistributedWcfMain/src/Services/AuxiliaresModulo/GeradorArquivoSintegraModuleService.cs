/*
 * Exposes the GeradorArquivoSintegra file generator over WCF, delegating every operation to its
 * application service. It returns the company's stored parameters, the file's text lines for a
 * parameters DTO, and the UFs that movements were sent to within a date range. Generating lines
 * and listing UFs both declare EXPORTAR on GERADOR_ARQUIVO_SINTEGRA, while reading parameters
 * declares only VISUALIZAR.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall keeps the injected fields private to each request.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GeradorArquivoSintegraModuleService : IGeradorArquivoSintegraModuleService
    {
        private readonly IGeradorArquivoSintegraAppService _geradorArquivoSintegraAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public GeradorArquivoSintegraModuleService(IGeradorArquivoSintegraAppService geradorArquivoSintegraAppService, IUsuarioIdentity usuarioIdentity)
        {
            _geradorArquivoSintegraAppService = geradorArquivoSintegraAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.GERADOR_ARQUIVO_SINTEGRA, Direito = Direito.EXPORTAR)]
        public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivoAsync(GeradorArquivoSintegraDto parametrosGeracaoArquivo)
        {
            // Awaits the app service and returns its lines unchanged; the DTO matches the type
            // ObterParametrosArquivoSintegraDto returns.
            return await _geradorArquivoSintegraAppService.ObterLinhasParaGeracaoDoArquivo(parametrosGeracaoArquivo, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.GERADOR_ARQUIVO_SINTEGRA, Direito = Direito.EXPORTAR)]
        public IEnumerable<UFDto> ObterUFsDestinatarioMovimentacao(DateTime dataInicial, DateTime dataFinal)
        {
            // The identity comes first here, followed by dataInicial and dataFinal as given. The
            // range is not checked or reordered at this layer.
            return _geradorArquivoSintegraAppService.ObterUFsDestinatarioMovimentacao(_usuarioIdentity, dataInicial, dataFinal);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.GERADOR_ARQUIVO_SINTEGRA, Direito = Direito.VISUALIZAR)]
        public GeradorArquivoSintegraDto ObterParametrosArquivoSintegraDto()
        {
            // Synchronous, and scoped only by the caller's company id.
            return _geradorArquivoSintegraAppService.ObterParametrosArquivoSintegraDto(_usuarioIdentity.IdEmpresa);
        }
    }
}
