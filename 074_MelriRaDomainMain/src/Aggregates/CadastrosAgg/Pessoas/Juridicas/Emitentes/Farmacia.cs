/*
 * Holds a pharmacy emitter's license number, authorization number, login, password and
 * environment, built through a fluent chain that starts at Criar. Each Com method first writes its
 * value on the instance it was called on, then returns a fresh copy from CriarEmitente.
 * CriarEmitente passes the plain password to the private constructor, which encrypts it into
 * HashSenhaFarmacia through AesCrypto. Senha decrypts that hash back on every read. Because the
 * hash is produced only by that constructor, it appears on the returned copy rather than on the
 * instance a Com method was called on, so callers must keep chaining on return values.
 */
using MelriRa.Infrastructure.Crosscutting.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes
{
    public class Farmacia
    {
        /// <summary>
        /// Plain password kept only so each copy made by CriarEmitente can encrypt it again; no
        /// property exposes it.
        /// </summary>
        private string senhaInformada;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Farmacia()
        {
            // An instance from Criar starts in the homologation environment, with every other
            // value null.
            Ambiente = new AmbienteHomologacao();
        }

        #region Construtor

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Farmacia(string numeroLicencaFuncionamento, string numeroAutorizacaoFuncionamento, string login, string senha, TipoAmbiente ambiente)
        {
            Ambiente = ambiente;

            NumeroLicencaFuncionamento = numeroLicencaFuncionamento;
            NumeroAutorizacaoFuncionamento = numeroAutorizacaoFuncionamento;
            Login = login;

            senhaInformada = senha;
            // A null or empty password leaves HashSenhaFarmacia null, which makes Senha return an
            // empty string.
            if (!string.IsNullOrEmpty(senha))
                this.HashSenhaFarmacia = AesCrypto.Encrypt(senha);
        }

        #endregion

        public virtual string NumeroLicencaFuncionamento
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }
        public virtual string NumeroAutorizacaoFuncionamento
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }
        public virtual string Login
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }
        public virtual string Senha
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(HashSenhaFarmacia))
                {
                    return string.Empty;
                }

                // Decrypts on every read through a freshly created crypto; nothing is cached.
                return AesCrypto.Decrypt(HashSenhaFarmacia);
            }
        }
        public virtual string HashSenhaFarmacia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }
        /// <summary>
        /// True once Login holds any non-empty text, whatever the password or numbers are.
        /// </summary>
        public virtual bool FarmaciaPopularConfigurada
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return !string.IsNullOrEmpty(Login); }
        }

        public virtual TipoAmbiente  Ambiente
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Farmacia Criar()
        {
            return new Farmacia();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Farmacia ComNumeroLicencaFuncionamento(string numeroLicenca)
        {
            NumeroLicencaFuncionamento = numeroLicenca;

            return CriarEmitente();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Farmacia ComNumeroAutorizacaoFuncionamento(string numeroAutorizacao)
        {
            NumeroAutorizacaoFuncionamento = numeroAutorizacao;

            return CriarEmitente();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Farmacia ComLogin(string login)
        {
            Login = login;

            return CriarEmitente();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Farmacia ComSenha(string senha)
        {
            senhaInformada = senha;

            return CriarEmitente();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Farmacia ComAmbiente(int ambienteCodigo)
        {

            // A code absent from TiposAmbiente.Dados falls back to homologation, so Ambiente is
            // never left null here.
            var ambiente = TiposAmbiente.Dados.FirstOrDefault(x => x.Codigo.Equals(ambienteCodigo)) ?? new AmbienteHomologacao();

            Ambiente = ambiente;

            return CriarEmitente();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Farmacia CriarEmitente()
        {
            // The copy takes its hash only from senhaInformada, so a value present only in
            // HashSenhaFarmacia is not carried over.
            return new Farmacia(NumeroLicencaFuncionamento,
                                NumeroAutorizacaoFuncionamento,
                                Login,
                                senhaInformada,
                                Ambiente);
        }

        protected virtual ICrypto AesCrypto
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Sets the factory's current setting to AES on every access, just before Create is
                // called.
                CryptoFactory.SetCurrent(new AESCryptoFactory());

                return CryptoFactory.Create();
            }
        }
    }
}
