/*
 * Data-transfer object for an operation nature, with a numeric code, a description, flags for
 * entry, purchase, exit and SNGPC use, an option to add an approximate tax value note, and a
 * base-type enum. A null subclass pins each of these to zero, empty or false, except Ativo and the
 * enum default.
 */
using NullGuard;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao
{
    [NullGuard(ValidationFlags.All)]
    [KnownType(typeof(NaturezaOperacaoDtoNull))]
    public class NaturezaOperacaoDto : EntityBaseDto
    {
        public virtual long Codigo { get; set; }

        private string _descricao = string.Empty;
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        /// <summary>
        /// Ativo is declared here with a default of true. NaturezaOperacaoDtoNull does not override
        /// it, so a null instance reads true unless it is set.
        /// </summary>
        public virtual bool Ativo { get; set; } = true;

        public virtual bool IsEntrada { get; set; }

        public virtual bool IsCompra { get; set; }

        public virtual bool IsSaida { get; set; }

        public virtual bool IsSngpc { get; set; }

        public virtual bool AdicionarObservacaoValorAproximadoImposto { get; set; }

        /// <summary>
        /// Defaults to AmbosDebitoCredito, the same value the null subclass returns, so real and
        /// null objects agree until this is set.
        /// </summary>
        public virtual TipoBaseNaturezaOperacao TipoBaseNaturezaOperacao { get; set; } = TipoBaseNaturezaOperacao.AmbosDebitoCredito;
    }

    [NullGuard(ValidationFlags.All)]
    public class NaturezaOperacaoDtoNull : NaturezaOperacaoDto
    {
        /// <summary>
        /// A code of 0 and an empty Id mark this as the null instance.
        /// </summary>
        public override long Codigo
        {
            get { return 0; }
        }

        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override System.DateTime DataInclusao
        {
            get { return System.DateTime.MinValue; }
        }

        public override bool IsEntrada
        {
            get { return false; }
        }

        public override bool IsCompra
        {
            get { return false; }
        }

        public override bool IsSaida
        {
            get { return false; }
        }

        public override bool IsSngpc
        {
            get { return false; }
        }

        public override bool AdicionarObservacaoValorAproximadoImposto
        {
            get { return false; }
        }

        public override TipoBaseNaturezaOperacao TipoBaseNaturezaOperacao
        {
            get { return TipoBaseNaturezaOperacao.AmbosDebitoCredito; }
        }
    }
}
