/*
 * Collects user settings through chained Setar and Adicionar calls, each of which stores one value
 * in a private field and returns the same factory; Criar then builds one concrete user. Setters
 * overwrite earlier values, while the two profile methods append to a single list that is never
 * cleared. Criar checks its cases in a fixed order: initial administrator, administrator, support,
 * reseller, PedirMenu, DigiWeb, a non-empty Farmacia Popular login, and finally a plain Usuario.
 * The first match wins and later flags are ignored. Ativo, Versao and Id are read from the
 * FactoryEntityBase base rather than from fields here.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    public class UsuarioFactory : FactoryEntityBase<UsuarioFactory>
    {
        public UsuarioFactory()
        {
        }

        #region Campos

        private string _nome;
        private string _acessoAlternativo;
        private string _senha;
        /// <summary>
        /// Filled by both AdicionarPerfis and AdicionarPerfil. Criar passes this same list instance
        /// to whichever user it builds, and nothing removes entries, so profiles added twice appear
        /// twice.
        /// </summary>
        private readonly List<IPerfilEmpresa> _perfis = new List<IPerfilEmpresa>();
        /// <summary>
        /// Keeps the default ObjectId until SetarPessoaReferencia runs. The initial administrator,
        /// support, reseller and PedirMenu branches of Criar never pass it.
        /// </summary>
        private ObjectId _pessoaReferencia;
        /// <summary>
        /// These flags, and _isUsuarioPedirMenu below, can only be turned on, by their
        /// parameterless setters. _isUsuarioDigiWeb is set from a bool, so it can also be cleared.
        /// </summary>
        private bool _isAdministrador;
        private bool _isUsuarioSuporte;
        private bool _isUsuarioRevenda;
        private bool _isCadastroInicialAdministrador;
        private bool _isUsuarioDigiWeb;
        /// <summary>
        /// Stays null unless SetarModulosPinados is called; every branch of Criar passes it through
        /// unchanged.
        /// </summary>
        private IEnumerable<ModuloPinado> _moduloPinados;
        private bool _pinAtualizado;
        private decimal _limiteDesconto;
        private bool _usuarioNaoPrecisaAbrirTurno;

        /// <summary>
        /// A non-empty login is what selects UsuarioFarmaciaPopular in Criar, provided no earlier
        /// case matched. The password is read only in that branch.
        /// </summary>
        private string _loginFarmaciaPopular;
        private string _senhaFarmaciaPopular;

        /// <summary>
        /// The fingerprint values go unchanged to every branch of Criar, including the ones with a
        /// fixed name and password.
        /// </summary>
        private long _impressaoDigitalId;
        private string _impressaoDigitalTemplate;
        private byte[] _impressaoDigitalBytes;

        /// <summary>
        /// Read only in the DigiWeb branch, where UsuarioDigiWeb asserts it is neither null nor
        /// empty.
        /// </summary>
        private string _emailDigiWeb;
        private bool _isUsuarioPedirMenu;
        #endregion
        #region Métodos

        public virtual UsuarioFactory SetarNome(string nome)
        {
            _nome = nome;

            return this;
        }

        public virtual UsuarioFactory SetarUsuarioNaoPrecisaAbrirTurno(bool usuarioNaoPrecisaAbrirTurno)
        {
            _usuarioNaoPrecisaAbrirTurno = usuarioNaoPrecisaAbrirTurno;

            return this;
        }

        public virtual UsuarioFactory SetarAcessoAlternativo(string acessoAlternativo)
        {
            _acessoAlternativo = acessoAlternativo;

            return this;
        }

        public virtual UsuarioFactory SetarSenha(string senha)
        {
            _senha = senha;

            return this;
        }

        /// <summary>
        /// Appends all given profiles after any already held. An empty result from
        /// ToListEmptyWhenNull returns without touching _perfis.
        /// </summary>
        public virtual UsuarioFactory AdicionarPerfis(IEnumerable<IPerfilEmpresa> perfisEmpresa)
        {
            var assinaturas = perfisEmpresa.ToListEmptyWhenNull();

            if (!assinaturas.Any())
                return this;

            _perfis.AddRange(assinaturas);

            return this;
        }

        /// <summary>
        /// A null profile is ignored and the factory returned unchanged. Unlike AdicionarPerfis,
        /// this takes the concrete PerfilEmpresa type.
        /// </summary>
        public virtual UsuarioFactory AdicionarPerfil(PerfilEmpresa perfilEmpresa)
        {
            if (perfilEmpresa == null)
                return this;

            _perfis.Add(perfilEmpresa);

            return this;
        }

        /// <summary>
        /// The TryParse result is ignored. An unparsable string leaves _pessoaReferencia at the
        /// default ObjectId, replacing any earlier value, rather than failing.
        /// </summary>
        public virtual UsuarioFactory SetarPessoaReferencia(string pessoaReferencia)
        {
            ObjectId.TryParse(pessoaReferencia, out _pessoaReferencia);

            return this;
        }

        public virtual UsuarioFactory SetarAdministrador()
        {
            _isAdministrador = true;

            return this;
        }

        public virtual UsuarioFactory SetarUsuarioSuporte()
        {
            _isUsuarioSuporte = true;

            return this;
        }

        public virtual UsuarioFactory SetarUsuarioRevenda()
        {
            _isUsuarioRevenda = true;

            return this;
        }
        
        public virtual UsuarioFactory SetarUsuarioPedirMenu()
        {
            _isUsuarioPedirMenu = true;

            return this;
        }

        public virtual UsuarioFactory SetarCadastroInicialAdministrador()
        {
            _isCadastroInicialAdministrador = true;

            return this;
        }

        public virtual UsuarioFactory SetarModulosPinados(IEnumerable<ModuloPinado> moduloPinados)
        {
            _moduloPinados = moduloPinados;

            return this;
        }

        /// <summary>
        /// The parameter is stored in _pinAtualizado, which Criar passes as pinAtualizado, or as
        /// pinDefault for UsuarioRevenda.
        /// </summary>
        public virtual UsuarioFactory SetarPinAtualizado(bool pinDefault)
        {
            _pinAtualizado = pinDefault;

            return this;
        }

        public virtual UsuarioFactory SetarLimiteDesconto(decimal limiteDesconto)
        {
            _limiteDesconto = limiteDesconto;

            return this;
        }

        public virtual UsuarioFactory SetarLoginFarmaciaPopular(string loginFarmaciaPopular)
        {
            _loginFarmaciaPopular = loginFarmaciaPopular;

            return this;
        }

        public virtual UsuarioFactory SetarSenhaFarmaciaPopular(string senhaFarmaciaPopular)
        {
            _senhaFarmaciaPopular = senhaFarmaciaPopular;

            return this;
        }

        public virtual UsuarioFactory SetarImpressaoDigitalId(long impressaoDigitalId)
        {
            _impressaoDigitalId = impressaoDigitalId;

            return this;
        }

        public virtual UsuarioFactory SetarImpressaoDigitalTemplate(string impressaoDigitalTemplate)
        {
            _impressaoDigitalTemplate = impressaoDigitalTemplate;

            return this;
        }

        public virtual UsuarioFactory SetarImpressaoDigitalBytes(byte[] impressaoDigitalBytes)
        {
            _impressaoDigitalBytes = impressaoDigitalBytes;

            return this;
        }

        /// <summary>
        /// Unlike the other role setters this takes a bool, so passing false turns the DigiWeb case
        /// back off.
        /// </summary>
        public virtual UsuarioFactory SetarIsUsuarioDigiWeb(bool isUsuarioDigiWeb)
        {
            _isUsuarioDigiWeb = isUsuarioDigiWeb;

            return this;
        }

        public virtual UsuarioFactory SetarEmailDigiWeb(string emailDigiWeb)
        {
            _emailDigiWeb = emailDigiWeb;

            return this;
        }

        /// <summary>
        /// Example: after SetarAdministrador and SetarUsuarioSuporte, the administrator check comes
        /// first and a UsuarioAdministrador is returned; the support flag has no effect. Likewise a
        /// DigiWeb flag outranks a Farmacia Popular login. Calling Criar again builds another user
        /// from the same fields and the same _perfis list.
        /// </summary>
        public virtual UsuarioBase Criar()
        {
            // Needs both flags. This branch uses fixed name, access and password values, so _nome,
            // _acessoAlternativo, _senha and _pessoaReferencia are not used.
            if (_isAdministrador && _isCadastroInicialAdministrador)
                return new UsuarioAdministrador(
                    nome: "Usuário Administrador",
                    usuarioNaoPrecisaAbrirTurno: _usuarioNaoPrecisaAbrirTurno,
                    acessoAlternativo: "admin",
                    senha: "admin",
                    modulosPinados: _moduloPinados,
                    pinAtualizado: _pinAtualizado,
                    limiteDesconto: _limiteDesconto,
                    perfisEmpresa: _perfis,
                    impressaoDigitalId: _impressaoDigitalId,
                    impressaoDigitalTemplate: _impressaoDigitalTemplate,
                    impressaoDigitalBytes: _impressaoDigitalBytes,
                    ativo: Ativo,
                    versao: Versao,
                    id: Id);

            // With only the administrator flag set, the caller's own name, access, password and
            // person reference are used.
            if (_isAdministrador)
                return new UsuarioAdministrador(
                    nome: _nome,
                    usuarioNaoPrecisaAbrirTurno: _usuarioNaoPrecisaAbrirTurno,
                    acessoAlternativo: _acessoAlternativo,
                    senha: _senha,
                    modulosPinados: _moduloPinados,
                    pinAtualizado: _pinAtualizado,
                    limiteDesconto: _limiteDesconto,
                    perfisEmpresa: _perfis,
                    pessoaReferencia: _pessoaReferencia,
                    impressaoDigitalId: _impressaoDigitalId,
                    impressaoDigitalTemplate: _impressaoDigitalTemplate,
                    impressaoDigitalBytes: _impressaoDigitalBytes,
                    ativo: Ativo,
                    versao: Versao,
                    id: Id);

            // Support users get fixed name, access and password values and no person reference,
            // whatever was set on the factory.
            if (_isUsuarioSuporte)
                return new UsuarioSuporte(
                    nome: "Suporte Técnico",
                    usuarioNaoPrecisaAbrirTurno: _usuarioNaoPrecisaAbrirTurno,
                    acessoAlternativo: "suporte",
                    senha: "SENHA_SUPORTE_PLACEHOLDER",
                    modulosPinados: _moduloPinados,
                    pinAtualizado: _pinAtualizado,
                    limiteDesconto: _limiteDesconto,
                    perfisEmpresa: _perfis,
                    impressaoDigitalId: _impressaoDigitalId,
                    impressaoDigitalTemplate: _impressaoDigitalTemplate,
                    impressaoDigitalBytes: _impressaoDigitalBytes,
                    ativo: Ativo,
                    versao: Versao,
                    id: Id);

            // Also uses fixed values. The stored pin flag goes to the pinDefault parameter, which
            // UsuarioRevenda forwards to its base in the pinAtualizado position.
            if (_isUsuarioRevenda)
                return new UsuarioRevenda(
                    nome: "Revendedor Autorizado",
                    usuarioNaoPrecisaAbrirTurno: _usuarioNaoPrecisaAbrirTurno,
                    acessoAlternativo: "revenda",
                    senha: "SENHA_REVENDA_PLACEHOLDER",
                    modulosPinados: _moduloPinados,
                    pinDefault: _pinAtualizado,
                    limiteDesconto: _limiteDesconto,
                    perfisEmpresa: _perfis,
                    impressaoDigitalId: _impressaoDigitalId,
                    impressaoDigitalTemplate: _impressaoDigitalTemplate,
                    impressaoDigitalBytes: _impressaoDigitalBytes,
                    ativo: Ativo,
                    versao: Versao,
                    id: Id);

			// Besides the fixed values, this branch passes no Id, so the factory's Id is not used.
			// It supplies a company reference parsed from a fixed string instead.
			if (_isUsuarioPedirMenu)
                return new UsuarioPedirMenu(
                    nome: "Pedir Menu",
                    usuarioNaoPrecisaAbrirTurno: _usuarioNaoPrecisaAbrirTurno,
                    acessoAlternativo: "gerenciadorpedirmenu",
                    senha: "SENHA_PEDIR_MENU_PLACEHOLDER",
                    modulosPinados: _moduloPinados,
                    pinAtualizado: _pinAtualizado,
                    limiteDesconto: _limiteDesconto,
                    perfisEmpresa: _perfis,
                    impressaoDigitalId: _impressaoDigitalId,
                    impressaoDigitalTemplate: _impressaoDigitalTemplate,
                    impressaoDigitalBytes: _impressaoDigitalBytes,
                    ativo: Ativo,
                    versao: Versao,
                    empresaReferencia: HelperObjectId.TryParseReferencia("59257eeac1546a18c0360ef3"));

            // Calling SetarIsUsuarioDigiWeb(true) without SetarEmailDigiWeb leaves the email null,
            // which the UsuarioDigiWeb constructor rejects.
            if (_isUsuarioDigiWeb)
                return new UsuarioDigiWeb(
                    email: _emailDigiWeb,
                    usuarioNaoPrecisaAbrirTurno: _usuarioNaoPrecisaAbrirTurno,
                    nome: _nome,
                    acessoAlternativo: _acessoAlternativo,
                    senha: _senha,
                    modulosPinados: _moduloPinados,
                    pinAtualizado: _pinAtualizado,
                    limiteDesconto: _limiteDesconto,
                    perfisEmpresa: _perfis,
                    pessoaReferencia: _pessoaReferencia,
                    impressaoDigitalId: _impressaoDigitalId,
                    impressaoDigitalTemplate: _impressaoDigitalTemplate,
                    impressaoDigitalBytes: _impressaoDigitalBytes,
                    ativo: Ativo,
                    versao: Versao,
                    id: Id);

            // Reached only when no role flag matched. The UsuarioFarmaciaPopular constructor also
            // length-checks the Farmacia Popular password with a minimum of 1.
            if (!string.IsNullOrEmpty(_loginFarmaciaPopular))
                return new UsuarioFarmaciaPopular(   
                    login: _loginFarmaciaPopular,
                    senhaFarmaciaPopular: _senhaFarmaciaPopular,
                    nome: _nome,
                    usuarioNaoPrecisaAbrirTurno: _usuarioNaoPrecisaAbrirTurno,
                    acessoAlternativo: _acessoAlternativo,
                    senha: _senha,
                    modulosPinados: _moduloPinados,
                    pinAtualizado: _pinAtualizado,
                    limiteDesconto: _limiteDesconto,
                    perfisEmpresa: _perfis,
                    pessoaReferencia: _pessoaReferencia,
                    impressaoDigitalId: _impressaoDigitalId,
                    impressaoDigitalTemplate: _impressaoDigitalTemplate,
                    impressaoDigitalBytes: _impressaoDigitalBytes,
                    ativo: Ativo,
                    versao: Versao,
                    id: Id);

            // Fallback when nothing above matched, for example when only a name, access and
            // password were set.
            return new Usuario(
                nome: _nome,
                usuarioNaoPrecisaAbrirTurno: _usuarioNaoPrecisaAbrirTurno,
                acessoAlternativo: _acessoAlternativo,
                senha: _senha,
                modulosPinados: _moduloPinados,
                pinAtualizado: _pinAtualizado,
                limiteDesconto: _limiteDesconto,
                perfisEmpresa: _perfis,
                pessoaReferencia: _pessoaReferencia,
                impressaoDigitalId: _impressaoDigitalId,
                impressaoDigitalTemplate: _impressaoDigitalTemplate,
                impressaoDigitalBytes: _impressaoDigitalBytes,
                ativo: Ativo,
                versao: Versao,
                id: Id);
        }
        #endregion
    }
}
