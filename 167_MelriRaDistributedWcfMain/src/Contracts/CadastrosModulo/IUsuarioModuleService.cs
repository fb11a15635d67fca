/*
 * Declares the WCF contract for users. The base contracts supply CRUD, hybrid, add, update,
 * reference update and active/inactive searches. This interface adds pinned modules, user lookups
 * (the logged-in user, by name, or by person references), password and token updates, a digital
 * impression sequence and dashboard settings.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface IUsuarioModuleService : ICrudService<UsuarioDto>, IHybridService<UsuarioDto>, IPesquisarAtivos, IAtualizar<UsuarioDto>, IPesquisarInativos, IAdicionar<UsuarioDto>, IReferenciaAtualizarService<UsuarioDto>
    {
        /// <summary>
        /// Returns a Tuple, so a client reads the bool as Item1 and the pinned modules as Item2.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<System.Tuple<bool, IEnumerable<ModuloPinadoDto>>> ObterModulosPinados();

        /// <summary>
        /// Counterpart of ObterModulosPinados. It takes the module list and returns nothing, so the
        /// client keeps whatever list it sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AtualizarModulosPinados(IEnumerable<ModuloPinadoDto> modulos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        UsuarioDto ObterUsuarioLogado();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        UsuarioDto ObterUsuarioPeloNome(string nome);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        long ObterSequenciaImpressaoDigital();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AutenticarUsuarioDigiWebAsync(string usuarioId);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool IsDashboardHabilitado();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        string ObterEnderecoDashboard();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<UsuarioDto> ObterUsuarios();

        /// <summary>
        /// AtualizarSenha and GerarToken both take and return a whole UsuarioDto rather than
        /// individual fields.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<UsuarioDto> AtualizarSenha(UsuarioDto usuarioDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<UsuarioDto> GerarToken(UsuarioDto usuarioDto);

        /// <summary>
        /// Accepts many person references in one call, so the client avoids one round trip per
        /// reference.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<UsuarioDto>> ObterUsuariosPorPessoaReferencia(IEnumerable<string> colaboradoresReferencia);
    }
}
