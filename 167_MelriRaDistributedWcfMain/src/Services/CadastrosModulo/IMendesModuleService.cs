/*
 * Forwards product lookups, fiscal tax-grid queries, update requests and service sign-up to the
 * IMendes application service. Requests that depend on the caller add data from the injected user
 * identity: some pass the whole identity object, and AtualizarProdutosConsultados passes only the
 * company id and user name. The class holds no state of its own beyond the two injected
 * dependencies. The error handler and the protection attribute apply to every operation.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.CadastroClientes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall gives each request a new instance, so the identity held in the field belongs to that
    /// single call, even though calls may run concurrently.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class IMendesModuleService : IIMendesModuleService
    {
        private readonly IIMendesAppService _iMendesAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public IMendesModuleService(IIMendesAppService iMendesAppService, IUsuarioIdentity usuarioIdentity)
        {
            _iMendesAppService = iMendesAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Both boolean flags are passed through as given, so the caller chooses which tax groups
        /// are refreshed. The company id and user name come from the caller's identity, not from
        /// the request body. Each returned string comes straight from the app service.
        /// </summary>
        public async Task<IEnumerable<string>> AtualizarProdutosConsultados(IEnumerable<ConsultaProdutoIMendesDto> listaProdutosParaAtualizar, bool atualizarTributacaoFederalEEstadual, bool atualizarTributacaoReformaTributaria) => await _iMendesAppService.AtualizarProdutosConsultados(listaProdutosParaAtualizar, atualizarTributacaoFederalEEstadual, atualizarTributacaoReformaTributaria, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);

        public async Task<IEnumerable<ConsultaProdutoIMendesLogDto>> ObterConsultaProdutoLog(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia, string uf) => await _iMendesAppService.ObterConsultaProdutoLog(dataInicial, dataFinal, produtoServicoEmpresaReferencia, uf);
        /// <summary>
        /// Calls the app service's rules-based lookup, where codigoIMendes is an int that defaults
        /// to 0. The newer method at the end of the class takes a string code instead.
        /// </summary>
        [Obsolete("Use ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades. Endpoint das regras fiscais IMendes sem uso no sistema.")]
        public async Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarrasOuCodigoIMendes(string codigoBarras = null, int codigoIMendes = 0, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null) => await _iMendesAppService.ObterProdutoPorCodigoBarrasOuCodigoIMendesRegrasFiscais(_usuarioIdentity, codigoBarras, codigoIMendes, produtoServicoEmpresaDto);

        /// <summary>
        /// Passes the whole identity with the client registration, and the resulting status comes
        /// back as the app service returns it.
        /// </summary>
        public async Task<StatusCliente> AssinarServico(CadastroCliente cadastroCliente) => await _iMendesAppService.AssinarServico(cadastroCliente, _usuarioIdentity);

        /// <summary>
        /// The app service method is synchronous, so Task.Factory.StartNew runs it on a thread-pool
        /// thread, and awaiting that task gives the chosen int.
        /// </summary>
        public async Task<int> SelecionarCodigoBarrasArtificialAutomaticamente() => await Task.Factory.StartNew(() => _iMendesAppService.SelecionarCodigoBarrasArtificialAutomaticamente());

        /// <summary>
        /// These four lookups each take a single reference string and pass no identity. State and
        /// federal references return group DTOs, while IBS/CBS and IS references return period
        /// DTOs.
        /// </summary>
        public async Task<SaneamentoGradeGrupoDto> ObterTributacaoEstadualIMendes(string tributacaoEstadualReferencia) => await _iMendesAppService.ObterTributacaoEstadualIMendes(tributacaoEstadualReferencia);

        public async Task<SaneamentoGradePeriodoDto> ObterTributacaoIbsCbsIMendes(string tributacaoIbsCbsReferencia) => await _iMendesAppService.ObterTributacaoIbsCbsIMendes(tributacaoIbsCbsReferencia);

        public async Task<SaneamentoGradePeriodoDto> ObterTributacaoIsIMendes(string tributacaoIsReferencia) => await _iMendesAppService.ObterTributacaoIsIMendes(tributacaoIsReferencia);

        public async Task<SaneamentoGradeGrupoDto> ObterTributacaoFederalIMendes(string tributacaoFederalReferencia) => await _iMendesAppService.ObterTributacaoFederalIMendes(tributacaoFederalReferencia);

        /// <summary>
        /// All parameters are optional and are passed through unchanged, together with the caller's
        /// identity.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades(string codigoBarras = null, string codigoIMendes = null, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null) => await _iMendesAppService.ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades(_usuarioIdentity, codigoBarras, codigoIMendes, produtoServicoEmpresaDto);
    }
}
