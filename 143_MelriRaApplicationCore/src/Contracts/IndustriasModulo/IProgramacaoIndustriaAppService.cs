/*
 * Declares the ProgramacaoIndustriaDto service contract, with inherited company-scoped add, update
 * and reference members, plus search, print and timeline views and two closing operations.
 * Inutilizar and Concluir share one shape: a reference, an observation text and a user name, each
 * returning the DTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.IndustriasModulo
{
    public interface IProgramacaoIndustriaAppService : IAdicionarEmpresaAppService<ProgramacaoIndustriaDto>,
        IAtualizarEmpresaAppService<ProgramacaoIndustriaDto>,
        IReferenciaAtualizarEmpresaAppService<ProgramacaoIndustriaDto>,
        IReferenciaEmpresaAppService<ProgramacaoIndustriaDto>
    {
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// This member is synchronous and looks up by reference alone, without an identity.
        /// </summary>
        ImpressoProgramacaoDto ObterImpressoProgramacaoDto(string programacaoIndustriaReferencia);

        /// <summary>
        /// Takes a bare company id string instead of an identity and returns a sequence of print
        /// DTOs.
        /// </summary>
        IEnumerable<ImpressoProgramacaoDto> ObterProgramacaoTimeline(string idEmpresa);

        Task<ProgramacaoIndustriaDto> Inutilizar(string programacaoReferencia, string observacao, string nomeUsuario);

        Task<ProgramacaoIndustriaDto> Concluir(string programacaoReferencia, string observacao,
            string nomeUsuario);

        /// <summary>
        /// Finds the schedule linked to a production order id within the given company id.
        /// </summary>
        Task<ProgramacaoIndustriaDto> ObterPorOrdemProducaoId(string ordemProducaoId, string idEmpresa);
    }
}
