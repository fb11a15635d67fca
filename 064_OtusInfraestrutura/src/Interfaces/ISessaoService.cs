/*
 * Session lifecycle contract: initialise, pre-authenticate from a Token, authenticate against a
 * company Pessoa, lock and unlock, change the password, log off or out, switch company, and
 * authorise a right within a module. The current ISessao is exposed through Sessao.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Session;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Infraestrutura.Interfaces
{
    public interface ISessaoService
    {
        bool Inicializar();
        void PreAutenticar(Token token);
        void Autenticar(Pessoa empresa);
        Task Bloquear();
        Task AlterarSenha();
        /// <summary>
        /// Desbloquear is synchronous and takes the password, while Bloquear returns a Task.
        /// </summary>
        void Desbloquear(string senha);
        Task ExecutarLogOff();
        Task ExecutarLogOut();
        Task TrocarEmpresa();
        Task<AutorizacaoDto> Autorizar(Token token, IDireito direito, Modulo modulo);
        Task<AutorizacaoDto> AutorizarHash(Token token, IDireito direito, Modulo modulo);

        bool PodeBloquear { get; }
        bool PodeAlterarSenha { get; }
        bool PodeAutenticar { get; }
        bool DeveAutorizar(IDireito direito, Modulo modulo);
        ISessao Sessao { get; }

        /// <summary>
        /// The constraints require concrete TModulo and TDireito types with parameterless
        /// constructors, so the implementation can create both to build the AutorizacaoDto.
        /// </summary>
        AutorizacaoDto VerificarPermissao<TModulo, TDireito>()
            where TModulo : Modulo, new()
            where TDireito : class, IDireito, new();
        void LimparSessao();
    }
}
