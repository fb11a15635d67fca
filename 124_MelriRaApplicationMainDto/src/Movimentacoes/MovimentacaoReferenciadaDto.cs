/*
 * Describes a movement referenced from another one: number, person and company names, the person's
 * municipality and district, a reference string, an ECF number, a total, a volume count, the issue
 * time and the movement type. It extends BaseDto and overrides ToText with a description that
 * HelperEnum derives from Tipo, while TipoToText gives the short description. The string setters
 * reject null, so every string stays non-null. MovimentacaoReferenciadaDtoNull is the placeholder
 * whose getters return zeros, empty strings and DateTime.MinValue.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(MovimentacaoReferenciadaDtoNull))]
    public class MovimentacaoReferenciadaDto : BaseDto
    {
        private string _nomePessoa = string.Empty;
        private string _nomeEmpresa = string.Empty;
        private string _municipioPessoa = string.Empty;
        private string _bairroPessoa = string.Empty;
        private string _movimentacaoReferencia = string.Empty;

        public virtual long Numero { get; set; }
        public virtual string NomePessoa 
        { 
            get { return _nomePessoa; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _nomePessoa = value;
            }
        }
        public virtual string NomeEmpresa 
        {
            get { return _nomeEmpresa; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _nomeEmpresa = value;
            }
        }
        public virtual string MunicipioPessoa 
        { 
            get { return _municipioPessoa; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _municipioPessoa = value;
            }
        }
        public virtual string BairroPessoa 
        { 
            get { return _bairroPessoa; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _bairroPessoa = value;
            }
        }
        public virtual string MovimentacaoReferencia 
        {
            get { return _movimentacaoReferencia; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _movimentacaoReferencia = value;
            }
        }
        /// <summary>
        /// The numeric fields have no range checks and read as zero until assigned.
        /// </summary>
        public virtual int NumeroEcf { get; set; }
        public virtual decimal Total { get; set; }
        public virtual int QuantidadeVolumes { get; set; }
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.MinValue;
        /// <summary>
        /// ToText and TipoToText are both computed from Tipo on every read, so assigning Tipo
        /// changes both. TipoToText is not virtual, so a subclass cannot override it.
        /// </summary>
        public override string ToText => HelperEnum.RetornarDescricao(Tipo);
        public string TipoToText => HelperEnum.RetornarDescricaoCurta(Tipo);
        /// <summary>
        /// Defaults to NotaFiscalConsumidor, so a new instance already has a type for ToText and
        /// TipoToText to describe.
        /// </summary>
        public virtual TipoMovimentacao Tipo { get; set; } = TipoMovimentacao.NotaFiscalConsumidor;
    }
    /// <summary>
    /// Only the getters are overridden here, so assignments still pass the inherited null check and
    /// are stored, but reads return the fixed values. Tipo, ToText and TipoToText are not
    /// overridden, so the placeholder still reports NotaFiscalConsumidor or whatever Tipo was later
    /// set to.
    /// </summary>
    public class MovimentacaoReferenciadaDtoNull : MovimentacaoReferenciadaDto
    {
        public override int NumeroEcf
        {
            get { return 0; }
        }

        public override decimal Total
        {
            get { return decimal.Zero; }
        }

        public override long Numero
        {
            get { return 0; }
        }
        /// <summary>
        /// Returns an empty string even after a non-null value was assigned through the inherited
        /// setter.
        /// </summary>
        public override string MovimentacaoReferencia
        {
            get { return string.Empty; }
        }

        public override DateTime DataHoraEmissao
        {
            get { return DateTime.MinValue; }
        }

        public override string NomePessoa
        {
            get { return string.Empty; }
        }
        public override string NomeEmpresa
        {
            get { return string.Empty; }
        }
        public override string MunicipioPessoa
        {
            get { return string.Empty; }
        }
        public override string BairroPessoa
        {
            get { return string.Empty; }
        }
        public override int QuantidadeVolumes
        {
            get { return 0; }
        }
    }
}
