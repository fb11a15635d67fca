/*
 * Models a user record stored in the "Usuarios" collection. The validating constructor checks the
 * name, password, alternate access and per-company profiles, then fills the login keys (Acessos),
 * the search terms, an AES-encrypted password and an encrypted integrity string (Hash). Senha,
 * TestarSenha and IsValid decrypt these values on demand through AesCrypto. Rights and roles come
 * from Perfis, whose Perfil values are cast to Perfil, and CriarPerfis rebuilds Perfis from
 * supplied companies, profiles and settings. GerarToken and SetarToken set Token, and Adicionar
 * and Atualizar raise the same persistence event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
    [CollectionName("Usuarios")]
    public abstract class UsuarioBase : Entity
    {
        protected UsuarioBase(
            string nome,
            bool usuarioNaoPrecisaAbrirTurno,
            string acessoAlternativo,
            string senha,
            IEnumerable<ModuloPinado> modulosPinados,
            bool pinAtualizado,
            decimal limiteDesconto,
            IEnumerable<IPerfilEmpresa> perfisEmpresa = null,
            ObjectId pessoaReferencia = default(ObjectId),
            long impressaoDigitalId = 0,
            string impressaoDigitalTemplate = null,
            byte[] impressaoDigitalBytes = null,
            bool ativo = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // Name and password must each have at least one character; the upper bound is
            // effectively unlimited.
            AssertionConcern.AssertArgumentLength(nome, 1, Int32.MaxValue,
                string.Format(Messages.exception_Invalido, "nome", GetType().Name));
            AssertionConcern.AssertArgumentLength(senha, 1, Int32.MaxValue,
                string.Format(Messages.exception_Invalido, "senha", GetType().Name));
            // The comparison is ordinal and case-sensitive, so "ana" with "Ana" passes while "ana"
            // with "ana" is rejected; both values end up in Acessos, which is marked unique.
            AssertionConcern.AssertArgumentFalse(string.CompareOrdinal(nome, acessoAlternativo) == 0,
                string.Format(Messages.exception_Invalido, nameof(acessoAlternativo), GetType().Name));

            // A null profile list becomes an empty list. Two profiles with the same
            // EmpresaReferencia are rejected, so each company has at most one profile here, and
            // Roles can key its dictionary by company.
            var listPerfilEmpresa = perfisEmpresa.ToListEmptyWhenNull();
            AssertionConcern.AssertArgumentFalse(
                listPerfilEmpresa.GroupBy(x => x.EmpresaReferencia).Any(x => x.Count() > 1),
                string.Format(Messages.exception_Invalido, (nameof(Perfis)), GetType().Name));


            this.Nome = nome;
            this.UsuarioNaoPrecisaAbrirTurno = usuarioNaoPrecisaAbrirTurno;
            this.AcessoAlternativo = acessoAlternativo;
            this.PessoaReferencia = pessoaReferencia;
            this.ImpressaoDigitalId = impressaoDigitalId;
            this.ImpressaoDigitalTemplate = impressaoDigitalTemplate.IsEmptyUseNull();
            this.ImpressaoDigitalBytes = impressaoDigitalBytes.IsEmptyUseNull();
            this.Perfis = listPerfilEmpresa;
            // Name is added first; a blank alternate access is skipped, so Acessos holds one or
            // two entries.
            AdicionarAcessos(this.Nome);
            AdicionarAcessos(this.AcessoAlternativo);
            // Only the encrypted password is kept; Senha decrypts it on each read.
            this.HashSenha = this.AesCrypto.Encrypt(senha);

            // Must run after Nome, AcessoAlternativo and HashSenha are set, because
            // InformacaoIsValid reads them (the password through Senha) along with whatever
            // DataInclusao holds at this point.
            this.Hash = this.AesCrypto.Encrypt(this.InformacaoIsValid);
            // The name is split on whitespace so each word becomes a search term, while the
            // alternate access is added whole.
            this.AdicionarInformacaoPesquisa(this.Nome.Split());
            this.AdicionarInformacaoPesquisa(this.AcessoAlternativo);
            this.ModulosPinados = modulosPinados;
            this.PinAtualizado = pinAtualizado;
            this.LimiteDesconto = limiteDesconto;
        }

        /// <summary>
        /// Skips all validation and leaves every property unset, including Acessos and Perfis.
        /// </summary>
        public UsuarioBase()
        {
        }

        public virtual string Nome { get; protected set; }

        public virtual bool UsuarioNaoPrecisaAbrirTurno { get; protected set; }

        public virtual string AcessoAlternativo { get; protected set; }

        [UniqueProperty("Acessos")]
        public virtual IList<string> Acessos { get; protected set; }

        public virtual string Senha
        {
            get { return this.AesCrypto.Decrypt(this.HashSenha); }
        }

        public virtual string HashSenha { get; protected set; }

        public virtual decimal LimiteDesconto { get; protected set; }

        public virtual ObjectId PessoaReferencia { get; protected set; }

        public virtual string Hash { get; protected set; }

        public virtual string Token { get; protected set; }

        public virtual bool IsValid
        {
            get
            {
                // Decrypts Hash and drops its last nine characters, drops the last nine characters
                // of the current-culture text of DataInclusao, then compares against a rebuild
                // from current values. For example, a 40-character decrypted text leaves 31
                // characters to compare.
                var informacao = HelperString.CopiarTexto(this.AesCrypto.Decrypt(this.Hash), 0,
                    this.AesCrypto.Decrypt(this.Hash).Length - 9, true);

                var dataInclusao = HelperString.CopiarTexto(this.DataInclusao.ToString(CultureInfo.CurrentCulture), 0,
                    this.DataInclusao.ToString(CultureInfo.CurrentCulture).Length - 9, true);

                return $"{this.Nome}{this.Senha}{this.AcessoAlternativo}{dataInclusao}" == informacao;
            }
        }

        public virtual bool PinAtualizado { get; protected set; }

        public virtual IEnumerable<ModuloPinado> ModulosPinados { get; protected set; }

        public virtual IEnumerable<IPerfilEmpresa> Perfis { get; protected set; }

        public virtual long ImpressaoDigitalId { get; protected set; }

        public virtual string ImpressaoDigitalTemplate { get; protected set; }

        public virtual byte[] ImpressaoDigitalBytes { get; protected set; }

        public virtual IEnumerable<IPerfilEmpresa> PerfisAtivos
        {
            get { return this.Perfis.Where(x => x.Ativo); }
        }

        protected virtual string InformacaoIsValid
        {
            get { return $"{this.Nome}{this.Senha}{this.AcessoAlternativo}{this.DataInclusao}"; }
        }

        protected virtual ICrypto AesCrypto
        {
            get
            {
                // Selects the AES factory as the global current one on every access, then creates
                // a fresh crypto instance from it.
                CryptoFactory.SetCurrent(new AESCryptoFactory());
                return CryptoFactory.Create();
            }
        }

        private void AdicionarAcessos(string acesso)
        {
            // Null or whitespace values are ignored, and the list is created lazily on the first
            // real value.
            if (string.IsNullOrWhiteSpace(acesso))
                return;
            if (this.Acessos == null)
                this.Acessos = new List<string>();

            this.Acessos.Add(acesso);
        }

        public virtual bool TestarSenha(string senha)
        {
            // Plain equality against the decrypted password.
            return senha == this.Senha;
        }

        public virtual bool TestarDireito(string idEmpresa, Modulo modulo, IDireito direito)
        {
            // idEmpresa is parsed into an ObjectId, so it must be a valid ObjectId string. When
            // the user has no profile for that company, the result is false; otherwise the check
            // is delegated to that profile's TestarRestricaoCliente.
            var empresa = Perfis.FirstOrDefault(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa)));
            if (empresa.IsNotNull())
            {
                return ((Perfil)empresa.Perfil).TestarRestricaoCliente(modulo, direito);
            }

            return false;
        }

        public virtual IReadOnlyDictionary<string, string[]> Roles()
        {
            // Keys are the company ids of active profiles as strings. Each value flattens
            // DireitosToRoles across the profile's Servidor entries.
            var roles = PerfisAtivos
                .ToListEmptyWhenNull()
                .ToDictionary(perfil => perfil.EmpresaReferencia.ToString(), perfil => ((Perfil)perfil.Perfil).Servidor
                    .SelectMany(x => x.DireitosToRoles).ToArray());

            return roles;
        }

        public virtual UsuarioBase CriarPerfis(IEnumerable<Pessoa> emitentes, IEnumerable<Perfil> perfis,
            IEnumerable<Configuracao> configuracoes)
        {
            // Select is deferred, so new PerfilEmpresa objects are built each time Perfis is
            // enumerated. A company, profile or setting with no match is passed as null.
            Perfis = Perfis.Select(perfil => new PerfilEmpresa(
                emitentes.FirstOrDefault(x => x.Id.Equals(perfil.EmpresaReferencia)),
                perfis.FirstOrDefault(x => x.Id.Equals(perfil.PerfilReferencia)),
                configuracoes.FirstOrDefault(x => x.EmpresaReferencia.Equals(perfil.EmpresaReferencia))));

            return this;
        }

        public virtual void GerarToken()
        {
            // The alphabet has 62 characters. For each of the 15 positions, four random bytes are
            // read as a uint and reduced modulo 62. For example, 100 % 62 = 38 selects 'm'.
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var result = new char[15];

            using (var random = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                var bytes = new byte[4];
                for (int i = 0; i < 15; i++)
                {
                    random.GetBytes(bytes);
                    result[i] = chars[(int)(BitConverter.ToUInt32(bytes, 0) % (uint)chars.Length)];
                }
            }

            var token = new string(result);

            // The plain token is not kept; Token holds the TripleDES (ECB, PKCS7) ciphertext made
            // with the key returned by the Hash helper.
            this.Token = TripleDes.Cifrar(token, MelriRa.Infrastructure.Crosscutting.Criptografia.Hash.RetornarChavePrivadaInformacaoDecifrada(), System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);
        }


        /// <summary>
        ///     Adiciona a chamada de [Adicionar]
        /// </summary>
        public virtual void Adicionar()
        {
            // Adicionar and Atualizar raise the same PersistiuUsuarioDomainEvent.
            DomainEvent.Raise(new PersistiuUsuarioDomainEvent(this));
        }

        /// <summary>
        ///     Adiciona a chamada de [Atualizar]
        /// </summary>
        public virtual void Atualizar()
        {
            DomainEvent.Raise(new PersistiuUsuarioDomainEvent(this));
        }

        public virtual void SetarToken(string token)
        {
            // Stores the value as given, without the encryption that GerarToken applies.
            this.Token = token;
        }
    }
}
