/*
 * Checks whether a user may use a given right within a module for a company, and returns an
 * authorization DTO with the user's name, discount limit and the time of the check. Both entry
 * points first resolve the right and the module from their numeric codes, then look the user up
 * through the read-only user repository, then test the right. Each failure is raised as an
 * AuthenticationException. Autorizar authenticates by login name and password, while AutorizarHash
 * finds the user by token and tests no password.
 */
using System;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Linq;
using System.Security.Authentication;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Serviço de verificação de autorização do usuário
    /// </summary>
    public class AutorizacaoAppService : IAutorizacaoAppService
    {
        private readonly IUsuarioRepositoryRead _usuarioRepository;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="usuarioRepository">Repositório de usuários</param>
        public AutorizacaoAppService(IUsuarioRepositoryRead usuarioRepository)
        {
            // The repository is required up front, since both authorization methods depend on it
            // for every lookup.
            AssertionConcern.AssertArgumentNotNull(usuarioRepository, "usuarioRepository");
            _usuarioRepository = usuarioRepository;
        }

        /// <summary>
        /// Autoriza o acesso do usuário a funcionalidade requisitada
        /// </summary>
        /// <param name="nomeUsuario">Nome do usuário que está tentando o acesso</param>
        /// <param name="senha">Senha do usuário que está tentando o acesso</param>
        /// <param name="direitoCodigo">Funcionalidade que deseja-se efetuar o teste</param>
        /// <param name="moduloCodigo">Código do módulo relacionado ao direito</param>
        /// <param name="idEmpresa">Código da empresa que deseja testar o direito</param>
        /// <returns>Dto de retorno autorizando ou não o direito requisitado</returns>
        public async Task<AutorizacaoDto> Autorizar(string nomeUsuario, string senha, int direitoCodigo, int moduloCodigo, string idEmpresa)
        {
            // Both login name and password must have at least one character before any lookup is
            // made.
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, int.MaxValue, "nomeUsuario");
            AssertionConcern.AssertArgumentLength(senha, 1, int.MaxValue, "senha");

            // The right and module codes are resolved and asserted before the repository is
            // queried, so an unknown code fails without touching user data.
            IDireito direito = Direitos.ObterDireitoPorCodigo(direitoCodigo);
            AssertionConcern.AssertArgumentNotNull(direito, "direito");

            Modulo modulo = Modulos.ObterPorCodigo(moduloCodigo);
            AssertionConcern.AssertArgumentNotNull(modulo, "modulo");

            // Active users matching the name are fetched, then the first whose access names equal
            // the given name after lower-casing both sides with the invariant culture is taken, so
            // "Ana" and "ANA" match the same entry.
            var usuario = (await Task.Factory.StartNew(() => _usuarioRepository.Find(
                EntitySpecification<UsuarioBase>.Ativo(),
                nomeUsuario).Result.Lista))
                .FirstOrDefault(x => x.Acessos.Any(y => string.Equals(y.ToLowerInvariant(), nomeUsuario.ToLowerInvariant(), StringComparison.Ordinal)));

            if (usuario.IsNull())
                throw new AuthenticationException(Messages.exception_UsuarioNaoLocalizado);

            // Support users have their password checked through the asynchronous online test,
            // while all other users use the synchronous local test.
            if (usuario.Is<UsuarioSuporte>())
            {
                if (!await usuario.To<UsuarioSuporte>().TestarSenhaOnline(senha))
                    throw new AuthenticationException(Messages.exception_CredenciaisInvalidas);
            }
            else if (!usuario.TestarSenha(senha))
                throw new AuthenticationException(Messages.exception_CredenciaisInvalidas);

            // Right code 33 passes even when the user lacks the right, and such a call returns a
            // DTO whose Direito is a DireitoDtoNull. For any other code, a missing right throws
            // AcessoNegado.
            if (!usuario.TestarDireito(idEmpresa, modulo, direito) && direitoCodigo != 33)
                throw new AuthenticationException(Messages.exception_AcessoNegado);

            // Data is the server's local time when the DTO is built.
            return new AutorizacaoDto
            {
                Direito = usuario.TestarDireito(idEmpresa, modulo, direito) ? direito.ProjectedAsDto() : new DireitoDtoNull(),
                NomeUsuario = usuario.Nome,
                Data = DateTime.Now,
                LimiteDesconto = usuario.LimiteDesconto
            };
        }

        public async Task<AutorizacaoDto> AutorizarHash(string token, int direitoCodigo, int moduloCodigo, string idEmpresa)
        {
            AssertionConcern.AssertArgumentLength(token, 1, int.MaxValue, "token");

            IDireito direito = Direitos.ObterDireitoPorCodigo(direitoCodigo);
            AssertionConcern.AssertArgumentNotNull(direito, "direito");

            Modulo modulo = Modulos.ObterPorCodigo(moduloCodigo);
            AssertionConcern.AssertArgumentNotNull(modulo, "modulo");

            // The token alone identifies the user here, no password is tested, and the first match
            // is taken.
            var usuario = (await Task.Factory.StartNew(() => _usuarioRepository.Find(UsuarioSpecifications.PorToken(token)))).FirstOrDefault();

            if (usuario.IsNull())
                throw new AuthenticationException(Messages.exception_UsuarioNaoLocalizado);

            // Unlike Autorizar, code 33 gets no exemption here, so a missing right always ends in
            // AcessoNegado.
            if (!usuario.TestarDireito(idEmpresa, modulo, direito))
                throw new AuthenticationException(Messages.exception_AcessoNegado);

            return new AutorizacaoDto
            {
                Direito = direito.ProjectedAsDto(),
                NomeUsuario = usuario.Nome,
                Data = DateTime.Now,
                LimiteDesconto = usuario.LimiteDesconto
            };
        }
    }
}
