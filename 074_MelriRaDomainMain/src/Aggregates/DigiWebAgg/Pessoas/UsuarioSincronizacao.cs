/*
 * Holds a user's DigiWeb synchronization record: company, credentials, the DigiWeb token and id,
 * and an active flag. Every property has a protected setter, so an update builds a fresh object
 * through UsuarioSincronizacaoFactory instead of mutating this one. IsValid checks that a token is
 * present and the record is synchronized. Atualizar merges a DigiWeb response into a copy of the
 * current record.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
#pragma warning disable 1570
#pragma warning disable 1591

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas {
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Crosscutting;
    using MongoDB.Bson;
    using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;


    public partial class UsuarioSincronizacao : ObjetoDigiWeb, IEntity {

        
        
        #region Propriedades

        public virtual bool Ativo { get; protected set; }
        
        public virtual ObjectId EmpresaId { get; protected set; }
        
        public virtual string Email { get; protected set; }
        
        public virtual string Username { get; protected set; }
        
        public virtual string Senha { get; protected set; }
        
        public virtual string Token { get; protected set; }
        
        public virtual string IdDigiWeb { get; protected set; }

        #endregion

        #region Construtores
        
        public UsuarioSincronizacao()
        {
        }
        
        
        #endregion

        #region Métodos

        /// <summary>
        /// Returns false when Token is null or empty, or when Sincronizado is false, even if the
        /// other fields are filled.
        /// </summary>
        public virtual bool IsValid()
        {
            return !string.IsNullOrEmpty(Token) && Sincronizado;
        }

        /// <summary>
        /// Keeps email, company, password, username, Ativo, Id and Versao from this instance, and
        /// passes Referencia as the user id. From result it takes only auth_token and id, and it
        /// forces Sincronizado to true. result must not be null, because result.auth_token is read
        /// directly.
        /// </summary>
        public virtual UsuarioSincronizacao Atualizar(UsuarioDigiWeb result)
        {
            return FluentFactory<UsuarioSincronizacaoFactory>.Init()
                    .SetarEmail(this.Email)
                    .SetarEmpresaId(this.EmpresaId)
                    .SetarPassword(this.Senha)
                    .SetarToken(result.auth_token)
                    .SetarUsername(this.Username)
                    .SetarUsuarioId(this.Referencia)
                    .SetarIdDigiWeb(result.id)
                    .SetarSincronizado(true)
                    .SetarAtivo(Ativo)
                    .SetarId(Id)
                    .SetarVersao(Versao)
                    .Criar();
        }

        #endregion
    }
}
