/*
 * Describes a user: name, credentials, per-company profiles, pinned modules, linked person,
 * role-specific sub-objects, discount limit and fingerprint data. Every reference member starts as
 * an empty string, an empty collection or a null object, so a new instance needs no null checks.
 * AdicionarPerfis replaces the profile list, and ToText exposes the name. UsuarioDtoNull fixes
 * most members to empty values.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
    [KnownType(typeof(UsuarioDtoNull))]
    public class UsuarioDto : EntityDto
    {
        public virtual string Nome { get; set; } = string.Empty;
        public virtual bool UsuarioNaoPrecisaAbrirTurno { get; set; }
        public virtual string AcessoAlternativo { get; set; } = string.Empty;
        public virtual string Senha { get; set; } = string.Empty;
        /// <summary>
        /// A List of the null subtype fits this type through IEnumerable covariance and starts
        /// empty.
        /// </summary>
        public virtual IEnumerable<PerfilEmpresaDto> Perfis { get; set; } = new List<PerfilEmpresaDtoNull>();
        public virtual IEnumerable<ModuloPinadoDto> ModulosPinados { get; set; } = new List<ModuloPinadoDtoNull>();
        public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();
        public virtual UsuarioAdministradorDto UsuarioAdministrador { get; set; } = new UsuarioAdministradorDtoNull();
        public virtual UsuarioSuporteDto UsuarioSuporte { get; set; } = new UsuarioSuporteDtoNull();
        public virtual UsuarioRevendaDto UsuarioRevenda { get; set; } = new UsuarioRevendaDtoNull();
        public virtual UsuarioPedirMenuDto UsuarioPedirMenu { get; set; } = new UsuarioPedirMenuDtoNull();
        public virtual UsuarioFarmaciaPopularDto UsuarioFarmaciaPopular { get; set; } = new UsuarioFarmaciaPopularDtoNull();
        public virtual bool PinAtualizado { get; set; }
        public virtual decimal LimiteDesconto { get; set; }
        public virtual long ImpressaoDigitalId { get; set; }
        public virtual string ImpressaoDigitalTemplate { get; set; } = string.Empty;
        public virtual byte[] ImpressaoDigitalBytes { get; set; } = new byte[0];
        public virtual UsuarioDigiWebDto DigiWeb { get; set; } = new UsuarioDigiWebDtoNull();
        public virtual string Token { get; set; } = string.Empty;
        /// <summary>
        /// Replaces rather than appends, and passing null gives an empty list, so Perfis is never
        /// null after this call. On UsuarioDtoNull the stored list is hidden by that class's
        /// getter.
        /// </summary>
        public void AdicionarPerfis(IEnumerable<PerfilEmpresaDto> perfisDto)
        {
            Perfis = perfisDto ?? new List<PerfilEmpresaDtoNull>();
        }
        public override string ToText => Nome;
    }

    /// <summary>
    /// Getter-only overrides keep the inherited setters, so assignments are stored but never read
    /// back. Members not overridden here, such as Token, LimiteDesconto, UsuarioRevenda and
    /// UsuarioPedirMenu, behave as in the base class.
    /// </summary>
    public class UsuarioDtoNull : UsuarioDto
    {
        public override UsuarioAdministradorDto UsuarioAdministrador => new UsuarioAdministradorDtoNull();
        public override UsuarioSuporteDto UsuarioSuporte => new UsuarioSuporteDtoNull();
        public override string Nome => string.Empty;
        public override string AcessoAlternativo => string.Empty;
        public override string Senha => string.Empty;
        public override IEnumerable<PerfilEmpresaDto> Perfis => new List<PerfilEmpresaDtoNull>();
        public override IEnumerable<ModuloPinadoDto> ModulosPinados => new List<ModuloPinadoDtoNull>();
        public override PessoaDto Pessoa => new PessoaDtoNull();
        /// <summary>
        /// These override EntityDto members, giving an empty Id, DateTime.MinValue, a zero TimeSpan
        /// and an inactive status.
        /// </summary>
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => new TimeSpan();
        public override bool Ativo => false;
        public override bool PinAtualizado => false;
        public override UsuarioFarmaciaPopularDto UsuarioFarmaciaPopular => new UsuarioFarmaciaPopularDtoNull();
        public override long ImpressaoDigitalId => 0;
        public override string ImpressaoDigitalTemplate => string.Empty;
        /// <summary>
        /// Returns a new empty array on each read.
        /// </summary>
        public override byte[] ImpressaoDigitalBytes => new byte[0];
        public override UsuarioDigiWebDto DigiWeb => new UsuarioDigiWebDtoNull();
    }
}
