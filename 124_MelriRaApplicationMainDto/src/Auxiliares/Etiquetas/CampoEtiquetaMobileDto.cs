/*
 * Holds the layout and style settings of one field on a mobile label: font, size, colour, box
 * size, position, rotation, alignment, and barcode, text, image and date options. It has no
 * behaviour. Each string property rejects null, and most settings start from a fixed default.
 */
#region Usings
using System;
using System.Runtime.Serialization;
#endregion
namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
	/// <summary>
	/// Lets a data-contract serializer accept a CampoEtiquetaMobileDtoNull wherever this type is
	/// declared.
	/// </summary>
	[KnownType(typeof(CampoEtiquetaMobileDtoNull))]
	public class CampoEtiquetaMobileDto
	{
		#region Atributos Públicos
		public virtual int CodigoCampo { get; set; }
		/// <summary>
		/// Assigning null throws ArgumentNullException, so Fonte is never null and starts as
		/// "Arial". Cor, PadraoCodigoBarra, Texto, Imagem, OrientacaoCodigoBarras and
		/// FormatoDataHora follow the same rule.
		/// </summary>
		public virtual string Fonte { get { return _fonte; } set { _fonte = value ?? throw new ArgumentNullException(nameof(value)); } } private string _fonte = "Arial";
		public virtual decimal TamanhoFonte { get; set; } = 8;
		public virtual string Cor { get { return _cor; } set { _cor = value ?? throw new ArgumentNullException(nameof(value)); } } private string _cor = "Black";
		public virtual bool Negrito { get; set; }
		public virtual bool QuebrarLinha { get; set; }
		public virtual int Angulo { get; set; }
		public virtual decimal Largura { get; set; }
		public virtual decimal Altura { get; set; }
		public virtual decimal PosicaoX { get; set; }
		public virtual decimal PosicaoY { get; set; }
		public virtual int CodigoAlinhamento { get; set; }
		/// <summary>
		/// Starts empty rather than null, so callers can read it without a null check.
		/// </summary>
		public virtual string PadraoCodigoBarra { get { return _padraoCodigoBarra; } set { _padraoCodigoBarra = value ?? throw new ArgumentNullException(nameof(value)); } } private string _padraoCodigoBarra = string.Empty;
		public virtual string Texto { get { return _texto; } set { _texto = value ?? throw new ArgumentNullException(nameof(value)); } } private string _texto = string.Empty;
		public virtual int CasasDecimais { get; set; } = 2;
		public virtual string Imagem { get { return _imagem; } set { _imagem = value ?? throw new ArgumentNullException(nameof(value)); } } private string _imagem = string.Empty;
		/// <summary>
		/// Starts at 1f, while the numeric size and position fields start at zero.
		/// </summary>
		public virtual float Opacidade { get; set; } = 1f;
		public virtual string OrientacaoCodigoBarras { get { return _orientacaoCodigoBarras; } set { _orientacaoCodigoBarras = value ?? throw new ArgumentNullException(nameof(value)); } } private string _orientacaoCodigoBarras = string.Empty;
		public virtual string FormatoDataHora { get { return _formatoDataHora; } set { _formatoDataHora = value ?? throw new ArgumentNullException(nameof(value)); } } private string _formatoDataHora = string.Empty;
		public virtual bool NaoMostrarTextoBarras { get; set; }
		#endregion
	}
}
