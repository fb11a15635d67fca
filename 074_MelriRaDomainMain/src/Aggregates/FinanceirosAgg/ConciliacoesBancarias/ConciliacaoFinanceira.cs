/*
 * Tracks whether one installment reference has been reconciled, along with a retry counter, the
 * last error and the earliest time of the next attempt. Callers check PodeTentar before an
 * attempt, call RegistrarFalha on failure and SetarConciliado on success. AtualizarTipo starts the
 * whole cycle again. Instances are assembled fluently: Criar gives an empty object, the Com
 * methods fill it, and Build copies the values into a new instance through the full constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.ConciliacoesBancarias
{
    using System;
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MongoDB.Bson;

    [CollectionName("ConciliacoesFinanceiras")]
    public class ConciliacaoFinanceira : Entity
    {
        private string parcelaReferencia;
        private bool conciliado;
        private TipoConciliacaoFinanceira tipoConciliacaoFinanceira;

        /// <summary>
        /// Once Tentativas reaches this value, PodeTentar returns false no matter how much time has
        /// passed.
        /// </summary>
        public const int LimiteTentativas = 10;

        private int tentativas;
        private string ultimoErro;
        private DateTime proximaTentativa;

        [Index("ParcelaReferencia")]
        public virtual string ParcelaReferencia
        {
            get => this.parcelaReferencia;
            protected set => this.parcelaReferencia = value;
        }

        [Index("Conciliado")]
        public virtual bool Conciliado
        {
            get => this.conciliado;
            protected set => this.conciliado = value;
        }

        public virtual void SetarConciliado() => this.Conciliado = true;

        public virtual TipoConciliacaoFinanceira Tipo
        {
            get => this.tipoConciliacaoFinanceira;
            protected set => this.tipoConciliacaoFinanceira = value;
        }

        public virtual int Tentativas
        {
            get => this.tentativas;
            protected set => this.tentativas = value;
        }

        public virtual string UltimoErro
        {
            get => this.ultimoErro;
            protected set => this.ultimoErro = value;
        }

        public virtual DateTime ProximaTentativa
        {
            get => this.proximaTentativa;
            protected set => this.proximaTentativa = value;
        }

        /// <summary>
        /// Both conditions must hold: attempts remain and the scheduled time has come.
        /// ProximaTentativa is compared with local DateTime.Now, matching how RegistrarFalha sets
        /// it.
        /// </summary>
        public virtual bool PodeTentar() => this.Tentativas < LimiteTentativas && this.ProximaTentativa <= DateTime.Now;

        public virtual void RegistrarFalha(string erro)
        {
            int tentativasAtuais = this.Tentativas;

            this.Tentativas = tentativasAtuais + 1;
            this.UltimoErro = erro;
            // Exponential backoff of 5·2^(n−1) minutes after the n-th failure, capped at 1440
            // minutes (one day). For example, n=1 gives 5 minutes, n=3 gives 20, and n=9 gives
            // 1280. At n=10 the raw value is 2560, so the cap applies, but by then
            // LimiteTentativas already blocks further attempts.
            this.ProximaTentativa = DateTime.Now.AddMinutes(Math.Min(5d * Math.Pow(2d, this.Tentativas - 1), 1440d));
        }

        /// <summary>
        /// Changing the type resets reconciliation and all retry state. DateTime.MinValue makes
        /// PodeTentar pass the time check at once.
        /// </summary>
        public virtual void AtualizarTipo(TipoConciliacaoFinanceira tipo)
        {
            this.Tipo = tipo;
            this.Conciliado = false;
            this.Tentativas = 0;
            this.UltimoErro = null;
            this.ProximaTentativa = DateTime.MinValue;
        }

        private ConciliacaoFinanceira()
        {
        }

        private ConciliacaoFinanceira(
            string parcelaReferencia,
            bool conciliado,
            TipoConciliacaoFinanceira tipoConciliacaoFinanceira,
            bool ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            this.ParcelaReferencia = parcelaReferencia;
            this.Conciliado = conciliado;
            this.Tipo = tipoConciliacaoFinanceira;
        }

        public static ConciliacaoFinanceira Criar() => new ConciliacaoFinanceira();

        public virtual ConciliacaoFinanceira ComId(string id)
        {
            // If the string does not parse, TryParse leaves objectId at its default value, and
            // that value is assigned without any exception.
            ObjectId.TryParse(id, out ObjectId objectId);

            this.Id = objectId;
            return this;
        }

        public virtual ConciliacaoFinanceira ComVersao(TimeSpan versao)
        {
            this.Versao = versao;
            return this;
        }

        public virtual ConciliacaoFinanceira ComAtivo(bool ativo)
        {
            this.Ativo = ativo;
            return this;
        }

        public virtual ConciliacaoFinanceira ComParcelaReferencia(string parcelaReferencia)
        {
            this.ParcelaReferencia = parcelaReferencia;
            return this;
        }

        public virtual ConciliacaoFinanceira ComConciliado(bool conciliado)
        {
            this.Conciliado = conciliado;
            return this;
        }

        public virtual ConciliacaoFinanceira ComTipoConciliacaoFinanceira(TipoConciliacaoFinanceira tipoConciliacaoFinanceira)
        {
            this.Tipo = tipoConciliacaoFinanceira;
            return this;
        }

        /// <summary>
        /// Only the reference, the flag, the type and the base Ativo/Versao/Id are passed on.
        /// Tentativas, UltimoErro and ProximaTentativa start at their defaults in the built
        /// instance.
        /// </summary>
        public virtual ConciliacaoFinanceira Build() => new ConciliacaoFinanceira(
            parcelaReferencia: this.ParcelaReferencia,
            conciliado: this.Conciliado,
            tipoConciliacaoFinanceira: this.Tipo,
            ativo: this.Ativo,
            versao: this.Versao,
            id: this.Id);
    }
}
