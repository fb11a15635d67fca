/*
 * Carries one transport operation identifier record for an electronic manifest. It has three
 * groups of fields: the registration, its cancellation and its closure. Two read-only properties
 * derive "SIM"/"NÃO" text from whether the cancellation or closure code is filled. String setters
 * reject null. The nested Null subclass is a placeholder whose getters return fixed blank values
 * whatever has been assigned.
 */
#region Usings
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Runtime.Serialization;
#endregion
namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte
{
	/// <summary>
	/// Lets a data-contract serializer accept the Null subclass wherever this type is declared, so
	/// an empty placeholder can travel in its place.
	/// </summary>
	[KnownType(typeof(CodigoIdentificadorOperacaoTransporteDtoNull))]
	public class CodigoIdentificadorOperacaoTransporteDto
	{
		#region Atributos Públicos
		/// <summary>
		/// A null assignment throws ArgumentNullException, so each string field in this class stays
		/// non-null and starts as string.Empty.
		/// </summary>
		public virtual string Id { get { return _id; } set { _id = value ?? throw new ArgumentNullException(nameof(value)); } } private string _id = string.Empty;
		public virtual long NumeroMdfe { get; set; }
		/// <summary>
		/// An unset date stays DateTime.MinValue, the same value the Null subclass returns for
		/// every date.
		/// </summary>
		public virtual DateTime DataMdfe { get; set; } = DateTime.MinValue;
		public virtual string ManifestoEletronicoDocumentoFiscalReferencia { get { return _manifestoEletronicoDocumentoFiscalReferencia; } set { _manifestoEletronicoDocumentoFiscalReferencia = value ?? throw new ArgumentNullException(nameof(value)); } } private string _manifestoEletronicoDocumentoFiscalReferencia = string.Empty;
		public virtual string IdOperacaoTransporte { get { return _idOperacaoTransporte; } set { _idOperacaoTransporte = value ?? throw new ArgumentNullException(nameof(value)); } } private string _idOperacaoTransporte = string.Empty;
		public virtual string CodigoIdentificacaoOperacao { get { return _codigoIdentificacaoOperacao; } set { _codigoIdentificacaoOperacao = value ?? throw new ArgumentNullException(nameof(value)); } } private string _codigoIdentificacaoOperacao = string.Empty;
		public virtual string CodigoVerificador { get { return _codigoVerificador; } set { _codigoVerificador = value ?? throw new ArgumentNullException(nameof(value)); } } private string _codigoVerificador = string.Empty;
		public virtual string Protocolo { get { return _protocolo; } set { _protocolo = value ?? throw new ArgumentNullException(nameof(value)); } } private string _protocolo = string.Empty;
		public virtual string Codigo { get { return _codigo; } set { _codigo = value ?? throw new ArgumentNullException(nameof(value)); } } private string _codigo = string.Empty;
		public virtual TipoOperacao TipoOperacao { get; set; }


		public virtual string CodigoIdentificacaoOperacaoCancelamento { get { return _codigoIdentificacaoOperacaoCancelamento; } set { _codigoIdentificacaoOperacaoCancelamento = value ?? throw new ArgumentNullException(nameof(value)); } } private string _codigoIdentificacaoOperacaoCancelamento = string.Empty;
		public virtual DateTime DataCancelamento { get; set; } = DateTime.MinValue;
		public virtual string ProtocoloCancelamento { get { return _protocoloCancelamento; } set { _protocoloCancelamento = value ?? throw new ArgumentNullException(nameof(value)); } } private string _protocoloCancelamento = string.Empty;
		public virtual string CodigoCancelamento { get { return _codigoCancelamento; } set { _codigoCancelamento = value ?? throw new ArgumentNullException(nameof(value)); } } private string _codigoCancelamento = string.Empty;
		public virtual string MotivoCancelamento { get { return _motivoCancelamento; } set { _motivoCancelamento = value ?? throw new ArgumentNullException(nameof(value)); } } private string _motivoCancelamento = string.Empty;
		/// <summary>
		/// Derived only from CodigoIdentificacaoOperacaoCancelamento. When
		/// HelperString.IsNullOrEmpty reports it empty, the result is "NÃO"; otherwise it is "SIM".
		/// For example, the default string.Empty gives "NÃO", and setting a code like "123" gives
		/// "SIM". DataCancelamento and the other cancellation fields play no part.
		/// </summary>
		public virtual string CanceladoToText { get { return HelperString.IsNullOrEmpty(CodigoIdentificacaoOperacaoCancelamento) ? "NÃO" : "SIM"; } }

		public virtual string CodigoIdentificacaoOperacaoEncerramento { get { return _codigoIdentificacaoOperacaoEncerramento; } set { _codigoIdentificacaoOperacaoEncerramento = value ?? throw new ArgumentNullException(nameof(value)); } } private string _codigoIdentificacaoOperacaoEncerramento = string.Empty;
		public virtual DateTime DataEncerramento { get; set; } = DateTime.MinValue;
		public virtual string ProtocoloEncerramento { get { return _protocoloEncerramento; } set { _protocoloEncerramento = value ?? throw new ArgumentNullException(nameof(value)); } } private string _protocoloEncerramento = string.Empty;
		public virtual string CodigoEncerramento { get { return _codigoEncerramento; } set { _codigoEncerramento = value ?? throw new ArgumentNullException(nameof(value)); } } private string _codigoEncerramento = string.Empty;
		/// <summary>
		/// Follows the same rule as CanceladoToText, but it checks only
		/// CodigoIdentificacaoOperacaoEncerramento.
		/// </summary>
		public virtual string EncerradoToText { get { return HelperString.IsNullOrEmpty(CodigoIdentificacaoOperacaoEncerramento) ? "NÃO" : "SIM"; } }
		#endregion
	}

	/// <summary>
	/// Stands in for a missing record. Every property is overridden to return a constant: empty
	/// strings, zero, DateTime.MinValue, or the default TipoOperacao.
	/// </summary>
	public class CodigoIdentificadorOperacaoTransporteDtoNull : CodigoIdentificadorOperacaoTransporteDto
	{
		#region Atributos Públicos
		/// <summary>
		/// Only the getter is overridden, so the inherited setter still runs. It stores the value
		/// and still throws on null, but reads keep returning string.Empty.
		/// </summary>
		public override string Id { get { return string.Empty; } }
		public override string ManifestoEletronicoDocumentoFiscalReferencia { get { return string.Empty; } }
		public override long NumeroMdfe { get { return 0; } }
		public override DateTime DataMdfe { get { return DateTime.MinValue; } }
		public override string IdOperacaoTransporte { get { return string.Empty; } }
		public override string CodigoIdentificacaoOperacao { get { return string.Empty; } }
		public override string CodigoVerificador { get { return string.Empty; } }
		public override string Protocolo { get { return string.Empty; } }
		public override string Codigo { get { return string.Empty; } }
		public override TipoOperacao TipoOperacao { get { return default; } }
		public override string CodigoIdentificacaoOperacaoCancelamento { get { return string.Empty; } }
		public override DateTime DataCancelamento { get { return DateTime.MinValue; } }
		public override string ProtocoloCancelamento { get { return string.Empty; } }
		public override string CodigoCancelamento { get { return string.Empty; } }
		public override string MotivoCancelamento { get { return string.Empty; } }
		/// <summary>
		/// Returns string.Empty instead of "NÃO", so a placeholder shows a blank status rather than
		/// "not cancelled". EncerradoToText does the same.
		/// </summary>
		public override string CanceladoToText { get { return string.Empty; } }
		public override string CodigoIdentificacaoOperacaoEncerramento { get { return string.Empty; } }
		public override DateTime DataEncerramento { get { return DateTime.MinValue; } }
		public override string ProtocoloEncerramento { get { return string.Empty; } }
		public override string CodigoEncerramento { get { return string.Empty; } }
		public override string EncerradoToText { get { return string.Empty; } }
		#endregion
	}
}
