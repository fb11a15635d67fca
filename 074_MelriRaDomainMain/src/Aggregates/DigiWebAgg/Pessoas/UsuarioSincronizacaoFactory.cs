/*
 * Accumulates the values for a UsuarioSincronizacao through chained Setar calls, each of which
 * stores one value and returns this factory. Criar then passes these values, together with the
 * base factory's Sincronizado, Ativo, Versao and Id, to the UsuarioSincronizacao constructor. Any
 * value never set reaches the constructor as null or default(ObjectId).
 */
namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas {
    using MelriRa.Domain.Core;
    using MongoDB.Bson;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
    
    public class UsuarioSincronizacaoFactory : ObjetoDigiWebFactory<UsuarioSincronizacaoFactory>{

        #region Propriedades

        /// <summary>
        /// Receives the user record's id, which UsuarioSincronizacao.Atualizar takes from
        /// Referencia.
        /// </summary>
        private ObjectId _usuarioId;
        private ObjectId _empresaId;
        private string _token;
        private string _email;
        private string _username;
        private string _password;
        private string _idDigiWeb;

        #endregion

        #region Métodos
        
        public virtual UsuarioSincronizacaoFactory SetarUsuarioId(ObjectId usuarioId)
        {
            _usuarioId = usuarioId;
            return this;
        }
        
        public virtual UsuarioSincronizacaoFactory SetarEmpresaId(ObjectId empresaId)
        {
            _empresaId = empresaId;
            return this;
        }
        
        public virtual UsuarioSincronizacaoFactory SetarToken(string token)
        {
            _token = token;
            return this;
        }
        
        public virtual UsuarioSincronizacaoFactory SetarEmail(string email)
        {
            _email = email;
            return this;
        }
        
        public virtual UsuarioSincronizacaoFactory SetarUsername(string username)
        {
            _username = username;
            return this;
        }
        
        public virtual UsuarioSincronizacaoFactory SetarPassword(string password)
        {
            _password = password;
            return this;
        }
        
        public virtual UsuarioSincronizacaoFactory SetarIdDigiWeb(string idDigiWeb)
        {
            _idDigiWeb = idDigiWeb;
            return this;
        }

        /// <summary>
        /// The argument order is company id first, then user id, then email, username, password,
        /// token, Sincronizado, DigiWeb id, Ativo, Versao and Id. Swapping the two ObjectIds would
        /// still compile, so this order must be kept by hand.
        /// </summary>
        public virtual UsuarioSincronizacao Criar()
        {
            return new UsuarioSincronizacao(_empresaId, _usuarioId, _email, _username, _password, _token, Sincronizado, _idDigiWeb, Ativo, Versao, Id); 
        }
        
        #endregion 
    }
}
