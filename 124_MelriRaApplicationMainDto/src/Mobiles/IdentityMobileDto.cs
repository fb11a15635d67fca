/*
 * Carries a mobile client's identity as a data contract. User, company, secret and token are
 * serialized under snake_case wire names. A null-object subclass stands in when there is no
 * identity.
 */
using System.Runtime.Serialization;

using MelriRa.Application.Main.Dto.Cadastros.Usuarios;


namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    [KnownType(typeof(IdentityMobileDtoNull))]
    public class IdentityMobileDto
    {
        [DataMember(Name = "client_id")]
        public virtual string IdUsuario { get; set; } = string.Empty;
        
        [DataMember(Name = "company_id")]
        public virtual string IdEmpresa { get; set; } = string.Empty;
        
        [DataMember(Name = "client_secret")]
        public virtual string SecretKey { get; set; } = string.Empty;
        
        [DataMember(Name = "token")]
        public virtual string Token { get; set; } = string.Empty;
        
        /// <summary>
        /// Has no DataMember, so data-contract serialization leaves the user out. It starts as a
        /// null-object user rather than null.
        /// </summary>
        public virtual UsuarioDto Usuario { get; set; } = new UsuarioDtoNull();
    }

    /// <summary>
    /// Getter-only overrides return empty on every read, even after the inherited setters run.
    /// Usuario builds a new null user each time it is read.
    /// </summary>
    public class IdentityMobileDtoNull : IdentityMobileDto
    {
        public override string IdUsuario => string.Empty;
        
        public override string IdEmpresa => string.Empty;
        
        public override string SecretKey  => string.Empty;
        
        public override string Token => string.Empty;

        public override UsuarioDto Usuario => new UsuarioDtoNull();
    }
}
