/*
 * Holds settings for a Fortes fiscal file: establishment and company text, IPI and FECOP flags,
 * inventory date, reason and valuation, AIDF number, tax regime, file type and flags for optional
 * records. A Null subclass overrides most getters with constants, and most of these match the base
 * defaults. The differences are that MotivoInventario reads 0 instead of 1, and that
 * RegimeTributacao and TipoArquivo return fixed named members where the base holds the enum
 * default.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade
{
	[KnownType(typeof(FortesFiscalDtoNull))]
    public class FortesFiscalDto
	{
		private string _codigoEstabelecimento = string.Empty;
		private string _nomeEmpresa = string.Empty;
		private string _observacao = string.Empty;
		private string _numeroAidf = string.Empty;

		public virtual string CodigoEstabelecimento
        {
            get { return _codigoEstabelecimento; }
            set { _codigoEstabelecimento = value; }
        }

        public virtual string NomeEmpresa
        {
            get { return _nomeEmpresa; }
            set { _nomeEmpresa = value; }
        }

        public virtual string Observacao
        {
            get { return _observacao; }
            set { _observacao = value; }
        }

        public virtual bool EstabelecimentoContribuinteIpi { get; set; }

        public virtual DateTime DataInventario { get; set; } = DateTime.MinValue;

        public virtual bool CalculaFecop { get; set; }
        /// <summary>
        /// Plain int with default 1. No range check is made, and FortesFiscalDtoNull reports 0.
        /// </summary>
        public virtual int MotivoInventario { get; set; } = 1;

        public virtual string NumeroAIDF
        {
            get { return _numeroAidf; }
            set { _numeroAidf = value; }
        }

        /// <summary>
        /// No initializer, so a new instance holds the enum's zero value until set; the same holds
        /// for TipoArquivo below.
        /// </summary>
        public virtual RegimeTributacaoArquivoFortesFiscal RegimeTributacao { get; set; }

        public virtual bool GerarRegistroIiv { get; set; }
        /// <summary>
        /// Defaults to ValorDeVenda. FortesFiscalDtoNull has no override for this property, so on a
        /// Null instance it keeps this default and still accepts assignments.
        /// </summary>
        public virtual ValorEscriturarInventario ValorEscriturarInventario { get; set; } = ValorEscriturarInventario.ValorDeVenda;
        public virtual TipoArquivoFortes TipoArquivo { get; set; }

        public virtual bool RegimeAliquotasEspecificas { get; set; }
		/// <summary>
		/// Defaults to CompoemValorContabil, the same value FortesFiscalDtoNull returns.
		/// </summary>
		public virtual GerarRegistroOutrosValoresEFormasPagamento GerarRegistroOutrosValoresEFormasPagamento { get; set; } = GerarRegistroOutrosValoresEFormasPagamento.CompoemValorContabil;
		public virtual bool GerarSomenteMovimentacoesCompoeTotalFinanceiro { get; set; }
	}

    /// <summary>
    /// Only getters are overridden, so assignments through inherited setters land in base fields
    /// but are not returned by these properties.
    /// </summary>
    public class FortesFiscalDtoNull : FortesFiscalDto
    {
        public override string NumeroAIDF { get { return string.Empty; } }
        public override bool CalculaFecop { get { return false; } }
        public override bool EstabelecimentoContribuinteIpi { get { return false; } }
        public override string Observacao { get { return string.Empty; } }
        public override string NomeEmpresa { get { return string.Empty; } }
        public override string CodigoEstabelecimento { get { return string.Empty; } }
        public override RegimeTributacaoArquivoFortesFiscal RegimeTributacao { get { return RegimeTributacaoArquivoFortesFiscal.Normal; } }
        public override bool GerarRegistroIiv { get { return false; } }
        public override DateTime DataInventario { get { return DateTime.MinValue; } }
        public override int MotivoInventario { get { return 0; } }
        public override TipoArquivoFortes TipoArquivo { get { return TipoArquivoFortes.FortesBalanca; } }
        public override bool RegimeAliquotasEspecificas { get { return false; } }
		public override GerarRegistroOutrosValoresEFormasPagamento GerarRegistroOutrosValoresEFormasPagamento { get { return GerarRegistroOutrosValoresEFormasPagamento.CompoemValorContabil; } }
		public override bool GerarSomenteMovimentacoesCompoeTotalFinanceiro { get { return false; } }
	}
}
