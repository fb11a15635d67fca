/*
 * Contract for SNGPC prescription records (ReceitaDto) per company. It combines inherited
 * company-scoped CRUD and active and inactive search with file generation, inventory, acquisition
 * and sales balance reports, and lookup of stored files by transmission date. Every added member
 * takes the caller's IUsuarioIdentity.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ISngpcAppService : ICrudEmpresaAppService<ReceitaDto>,
        IAdicionarEmpresaAppService<ReceitaDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<ReceitaDto>
    {
        /// <summary>
        /// Returns a ResumoSngpcDto summary rather than raw file content, and SalvarArquivoSngpc is
        /// the separate call that records an ArquivoSngpcDto.
        /// </summary>
        Task<ResumoSngpcDto> GerarArquivo(GerarArquivoSngpcDto gerarArquivoSngpcDto, IUsuarioIdentity usuarioIdentity);
        Task<string> GerarInventario(GerarInventarioSngpcDto gerarArquivoSngpcDto, IUsuarioIdentity usuarioIdentity);
        Task<BalancoAquisicaoMedicamentoLivroDefinitivoDto> ObterBalancoAquisicaoMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto,
            IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// This conference variant and the one below share the same request and result types, and
        /// differ only by the SemClasseTerapeutica name.
        /// </summary>
        Task<BalancoAquisicaoMedicamentoParaConferenciaDto> ObterBalancoAquisicaoMedicamentoParaConferencia(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto,
            IUsuarioIdentity usuarioIdentity);
        Task<BalancoAquisicaoMedicamentoParaConferenciaDto> ObterBalancoAquisicaoMedicamentoParaConferenciaSemClasseTerapeutica(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto,
            IUsuarioIdentity usuarioIdentity);
        Task<BalancoVendaMedicamentoLivroDefinitivoDto> ObterBalancoVendaMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto,
            IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// This member is synchronous and returns nothing, unlike the others here, so callers get
        /// no task to await.
        /// </summary>
        void SalvarArquivoSngpc(ArquivoSngpcDto dto, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<ArquivoSngpcDto>> PesquisarPorDataTransmissao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Reuses the sales balance result type and the acquisition request DTO.
        /// </summary>
        Task<BalancoVendaMedicamentoLivroDefinitivoDto> ObterRelacaoNotificacaoReceita(PesquisaBalancoAquisicaoMedicamentoDto pesquisaBalancoAquisicaoMedicamentoDto, IUsuarioIdentity usuarioIdentity);
    }
}
