using System;
using System.Threading.Tasks;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuthAgg;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;

namespace MelriRa.Application.Main.MobileDevices
{
    public class AuthAppService : IAuthAppService
    {
        private readonly ITokenAppService _tokenAppService;
        private readonly IUsuarioAppService _usuarioAppService;
        private readonly IHabilitacaoAppService _habilitacaoAppService;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IRepositoryRead<Token> _tokenRepositoryRead;
        private readonly IRepositoryBaseWrite<Token> _tokenRepositoryWrite;
        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;

        public AuthAppService(IUsuarioRepositoryRead usuarioRepositoryRead,
            IRepositoryBaseWrite<Token> tokenRepositoryWrite,
            IRepositoryRead<Token> tokenRepositoryRead,
            IRepositoryRead<Emitente> emitenteRepositoryRead,
            ITokenAppService tokenAppService, 
            IUsuarioAppService usuarioAppService,
            IHabilitacaoAppService habilitacaoAppService)
        {
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _tokenRepositoryWrite = tokenRepositoryWrite;
            _tokenRepositoryRead = tokenRepositoryRead;
            _emitenteRepositoryRead = emitenteRepositoryRead;

            _tokenAppService = tokenAppService;
            _usuarioAppService = usuarioAppService;
			_habilitacaoAppService = habilitacaoAppService;
		}

        /// <summary>
        /// Verifica se as credenciais são validas a partir do Token informado.
        /// </summary>
        /// <param name="token">Token de acesso do usuário.</param>
        /// <returns>Instância de <see cref="IdentityMobileDto"/> com as informações para verificação do usuário emitente</returns>
        public IdentityMobileDto CheckCredentials(string token)
        {
            var tokenDb = ObterTokenDb(token);

            var emitente = this.ObterEmitente(tokenDb);
            
            var identity = new IdentityMobileDto
            {
                IdUsuario = tokenDb.UsuarioReferencia.ToStringEmptyWhenDefault(),
                IdEmpresa = tokenDb.EmpresaReferencia.ToStringEmptyWhenDefault(),
                Usuario = UsuarioProjection.ProjectedAsDto(this.ObterUsuario(tokenDb.UsuarioReferencia.ToStringEmptyWhenDefault()), emitente.Sistema)
            };

            return identity;
        }

        private Emitente ObterEmitente(Token tokenDb)
        {
            var emitente = _emitenteRepositoryRead.GetById(tokenDb.EmpresaReferencia);
            
            if(emitente == null)
            {
                throw new Exception("Emitente não encontrado.");
            }

            return emitente;
        }

        /// <summary>
        /// Remove o Token da coleção de Token da aplicação e do Token do Mobile.
        /// </summary>
        /// <param name="token">Token de acesso do usuário.</param>
        public ApiData<Boolean> LogOff(String token)
        {
            var retorno = new ApiData<Boolean>();
            try
            {
                // Obter usuário para remover o token do cache e do banco de dados
                var tokenDb = this.ObterTokenDb(token);
                var usuarioDb = this.ObterUsuario(tokenDb.UsuarioReferencia.ToStringEmptyWhenDefault());

                _tokenAppService.RemoverToken(usuarioDb.Nome, tokenDb.AccessToken); // Removendo do cache de tokens da aplicação;
                this.ExcluirToken(tokenDb); // Removendo do tokendo do mobile

                retorno.Data = true;
            }
            catch(Exception ex)
            {
                retorno.Exception = ex.Message;
            }

            return retorno;
        }

        private Token ObterTokenDb(String token)
        {
            var tokenDb = _tokenRepositoryRead.FindOne(TokenSpecifications.PorToken(EntityBaseSpecification<Token>.All(), token));

            if (tokenDb == null)
            {
                throw new Exception("Usuário não autenticado.");
            }

            return tokenDb;
        }

        /// <summary>
        /// Se o Usuário e a senha estiverem corretos e a empresa selecionada pelo usuário
        /// estiver dentro das empresas permitidas, o mobile terá um token válido de acesso
        /// </summary>
        /// <param name="identity">Parâmetros para obtenção do Token.</param>
        /// <returns>Retorna um token de acesso válido</returns>
        public async Task<ApiData<string>> Autenticar(IdentityMobileDto identity)
        {
            var result = new ApiData<string>();
            try
            {
                // *** Validar acesso ao Emitente ***

                // Obter usuario do MongoDB
                var usuario = ObterUsuario(identity.IdUsuario);
							
				// Testar o identificador de chave para o aplicativo Mobile
				ValidarSecretKey(usuario, identity.IdEmpresa, identity.SecretKey);

                // Testar perfil de acesso a empresa
                TestarPerfilEmpresa(identity, usuario);

                // *** Regras de autenticação do Mobile ***

                // Obter Token de acesso do banco de dados
                var token = ObterToken(identity);
                if(token != null && !token.Valido)
                {
                    this.ExcluirToken(token);
                    token = this.CriarToken(identity);
                }
               
                // Validar habilitação
                _habilitacaoAppService.Validar(identity.IdEmpresa, _tokenAppService.ObterNumeroTokensOnline(identity.IdEmpresa, token.AccessToken));

                // Alterar Accesstoken atual do mobile
                var roles = await _usuarioAppService.ObterRoles(usuario.Nome, usuario.Senha);
                _tokenAppService.RemoverToken(usuario.Nome, token.AccessToken);
                string numeroToken = _tokenAppService.AdicionarToken(identity.IdEmpresa, usuario.Nome, roles, token.AccessToken);

                result.Data = numeroToken;

            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        private UsuarioBase ObterUsuario(string usuarioReferencia)
        {
            // Obter usuario do MongoDB
            var usuario = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorId(usuarioReferencia));
            if (HelperObject.IsNull(usuario))
            {
                throw new Exception(string.Format("Usuário {0} não encontrado.", usuarioReferencia));
            }

            return usuario;
        }

		private void ValidarSecretKey(UsuarioBase usuario, string idEmpresa, string key)
		{
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

			// Gerar HashSUsuario
			var hashUsuario = HashHelper.GerarHash(string.Format("{0}{1}{2}", usuario.Id.ToString(), HashHelper.GerarHash(usuario.Senha), idEmpresa));

			if (!hashUsuario.Equals(key))
			{
				throw new Exception("Parâmtro 'Secret' é inválido.");
			}
		}

        private static void TestarPerfilEmpresa(IdentityMobileDto identity, UsuarioBase usuario)
        {
            // Testar se o usuario tem perfil para acessar o emitente
            if (!usuario.PerfisAtivos.Any(perfil => perfil.EmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(identity.IdEmpresa))))
            {
                throw new Exception(string.Format("Usuário {0} não autorizado a fazer login na empresa selecionada.", usuario.Nome));
            }
        }

        private Token ObterToken(IdentityMobileDto identity)
        {
            var tokenSpecification = TokenSpecifications.PorToken(
                                         TokenSpecifications.PorEmpresaReferencia(
                                             TokenSpecifications.PorUsuarioReferencia(
                                                 EntityBaseSpecification<Token>.All(), HelperObjectId.TryParseReferencia(identity.IdUsuario)),
                                                    HelperObjectId.TryParseReferencia(identity.IdEmpresa)), identity.Token);

            var tokenDb = _tokenRepositoryRead.FindOne(tokenSpecification);

            return tokenDb ?? (CriarToken(identity));
        }

        private void ExcluirToken(Token token)
        {
            _tokenRepositoryWrite.Delete(token);
        }

        private Token CriarToken(IdentityMobileDto identity)
        {
            var token = Token.Criar().ComAccessToken(Guid.NewGuid().ToString())
                              .ComUsuarioReferencia(HelperObjectId.TryParseReferencia(identity.IdUsuario))
                              .ComEmpresaReferencia(HelperObjectId.TryParseReferencia(identity.IdEmpresa));
            
            _tokenRepositoryWrite.Add(token);

            return token;
        }
    }
}
