/*
 * Declares the user service contract: the generic CRUD, add, update, search and reference-update
 * contracts for UsuarioDto, plus user lookups by name or id, pinned module handling, token
 * generation and dashboard queries. Synchronous and Task-based members are mixed, so only the
 * Task-returning ones are awaited.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IUsuarioAppService :
        ICrudAppService<UsuarioDto>,
        IAdicionarAppService<UsuarioDto>,
        IAtualizarAppService<UsuarioDto>,
        IPesquisaAtivosAppService,
        IPesquisaInativosAppService,
        IReferenciaAtualizarAppService<UsuarioDto>
    {
        void AdicionarCadastroInicial();
        Task<IReadOnlyDictionary<string, string[]>> ObterRoles(string nome, string senha);
        Task<IEnumerable<PerfilEmpresaDto>> ObterPerfis(string nome);
        /// <summary>
        /// Returns a bool together with the pinned ModuloPinadoDto items in one Tuple, rather than
        /// the modules alone.
        /// </summary>
        Task<Tuple<bool, IEnumerable<ModuloPinadoDto>>> ObterModulosPinados(string nome);
        Task AtualizarModulosPinados(string nome, IEnumerable<ModuloPinadoDto> modulos);
        UsuarioDto Obter(string nome);
        long ObterSequenciaImpressaoDigital();
        /// <summary>
        /// Overload of Obter that takes page and size as strings, not numbers, and wraps the mobile
        /// user list in ApiData.
        /// </summary>
        Task<ApiData<IEnumerable<UsuarioMobileDto>>> Obter(string pagina, string tamanho);
        string ObterNomePorId(string idUsuario);
        Task AutenticarUsuarioDigiWebAsync(string usuarioId, string empresaId);
        bool IsDashboardHabilitado();
        string ObterEnderecoDashboard();
        /// <summary>
        /// Looks up by both user id and company id, unlike ObterNomePorId, which takes only the
        /// user id.
        /// </summary>
        UsuarioDto ObterPorId(string idUsuario, string idEmpresa);
        IEnumerable<UsuarioDto> ObterUsuarios();
        Task<UsuarioDto> GerarToken(UsuarioDto usuarioDto);
        Task<IEnumerable<UsuarioDto>> ObterUsuariosPorPessoaReferencia(IEnumerable<string> colaboradoresReferencia);
    }
}
