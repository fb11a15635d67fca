/*
 * Exposes the SNGPC-related operations of the application layer as a WCF service. Each method
 * forwards its arguments, together with the injected IUsuarioIdentity, to one ISngpcAppService
 * call and returns that call's result unchanged. Nothing is kept between requests because
 * instancing is PerCall, so every request gets a fresh instance whose two readonly fields are set
 * once in the constructor. Some operations declare a Permissao demand under Modulo 80 with
 * differing Direito values. The balance, transmission-date, notification and file-saving
 * operations declare none at method level.
 */
using System;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall makes WCF build a new instance for every request, so even with
    /// ConcurrencyMode.Multiple no two requests touch the same fields.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
               ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class SngpcModuleService : ISngpcModuleService
    {
        private readonly ISngpcAppService _sngpcAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// There is no parameterless constructor, so the host has to use an instance provider or
        /// container that supplies both dependencies. Neither argument is checked for null here.
        /// </summary>
        public SngpcModuleService(ISngpcAppService sngpcAppService, IUsuarioIdentity usuarioIdentity)
        {
            _sngpcAppService = sngpcAppService;
            _usuarioIdentity = usuarioIdentity;
        }

		/// <summary>
		/// Both search operations demand the same Direito 1, so a caller allowed to list active
		/// records can also list inactive ones.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 80, Direito = 1)]
	    public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
	    {
		    // Unlike the write operations, the search calls take the identity as their first
		    // argument, ahead of the search text and the page number and size.
		    return await _sngpcAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
		}

		/// <summary>
		/// Updating demands Direito 43 while adding demands 42, so a caller may be granted one
		/// without the other.
		/// </summary>
		[Permissao(SecurityAction.Demand, Modulo = 80, Direito = 43)]
		public async Task<ReceitaDto> AtualizarAsync(ReceitaDto receitaDto)
		{
			return await _sngpcAppService.Atualizar(receitaDto, _usuarioIdentity);
		}

		[Permissao(SecurityAction.Demand, Modulo = 80, Direito = 42)]
		public async Task<ReceitaDto> AdicionarAsync(ReceitaDto receitaDto)
		{
			return await _sngpcAppService.Adicionar(receitaDto, _usuarioIdentity);
		}

		[Permissao(SecurityAction.Demand, Modulo = 80, Direito = 39)]
		public async Task<ResumoSngpcDto> GerarArquivo(GerarArquivoSngpcDto gerarArquivoSngpcDto)
	    {
		    // The summary DTO is produced by the application service and returned as is.
		    return await _sngpcAppService.GerarArquivo(gerarArquivoSngpcDto, _usuarioIdentity);
	    }

		[Permissao(SecurityAction.Demand, Modulo = 80, Direito = 40)]
		public async Task<string> GerarInventario(GerarInventarioSngpcDto gerarInventarioSngpcDto)
		{
			// The inventory result comes back as a plain string rather than a DTO.
			return await _sngpcAppService.GerarInventario(gerarInventarioSngpcDto, _usuarioIdentity);
		}

		[Permissao(SecurityAction.Demand, Modulo = 80, Direito = 1)]
	    public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
	    {
		    return await _sngpcAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
		}

	    /// <summary>
	    /// None of the remaining operations declares a Permissao demand of its own.
	    /// </summary>
	    public async Task<BalancoAquisicaoMedicamentoLivroDefinitivoDto> ObterBalancoAquisicaoMedicamentoLivroDefinitivo(
			PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto)
	    {
		    return await _sngpcAppService.ObterBalancoAquisicaoMedicamentoLivroDefinitivo(pesquisaBalancoAquisicaoMedicamentoDto, _usuarioIdentity);
	    }

	    public async Task<BalancoAquisicaoMedicamentoParaConferenciaDto> ObterBalancoAquisicaoMedicamentoParaConferencia(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto)
	    {
		    return await _sngpcAppService.ObterBalancoAquisicaoMedicamentoParaConferencia(pesquisaBalancoAquisicaoMedicamentoDto, _usuarioIdentity);
	    }

	    /// <summary>
	    /// Takes the same input and returns the same result type as the conference balance above;
	    /// only the application service method differs.
	    /// </summary>
	    public async Task<BalancoAquisicaoMedicamentoParaConferenciaDto> ObterBalancoAquisicaoMedicamentoParaConferenciaSemClasseTerapeutica(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto)
	    {
		    return await _sngpcAppService.ObterBalancoAquisicaoMedicamentoParaConferenciaSemClasseTerapeutica(pesquisaBalancoAquisicaoMedicamentoDto, _usuarioIdentity);
	    }

	    public async Task<BalancoVendaMedicamentoLivroDefinitivoDto> ObterBalancoVendaMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto)
	    {
		    // The sale balance reuses the acquisition search DTO type as its filter.
		    return await _sngpcAppService.ObterBalancoVendaMedicamentoLivroDefinitivo(pesquisaBalancoAquisicaoMedicamentoDto, _usuarioIdentity);
	    }

	    /// <summary>
	    /// The only synchronous operation in this service: it runs on the request thread and sends
	    /// nothing back to the client.
	    /// </summary>
	    public void SalvarArquivoSngpc(ArquivoSngpcDto dto)
	    {
		    _sngpcAppService.SalvarArquivoSngpc(dto, _usuarioIdentity);
	    }

	    public async Task<IEnumerable<ArquivoSngpcDto>> PesquisarPorDataTransmissao(DateTime dataInicial, DateTime dataFinal)
		{
			// The date range is passed through as given, with no check here that dataInicial comes
			// before dataFinal.
			return await _sngpcAppService.PesquisarPorDataTransmissao(dataInicial, dataFinal, _usuarioIdentity);
		}

		/// <summary>
		/// Returns the same DTO type as the sale balance and is built from the same acquisition
		/// search filter.
		/// </summary>
		public async Task<BalancoVendaMedicamentoLivroDefinitivoDto> ObterRelacaoNotificacaoReceita(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto)
		{
			return await _sngpcAppService.ObterRelacaoNotificacaoReceita(pesquisaBalancoAquisicaoMedicamentoDto, _usuarioIdentity);
		}
	}
}
