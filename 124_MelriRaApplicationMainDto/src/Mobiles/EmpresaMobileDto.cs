/*
 * Carries company data as a flat set of settable properties (flags, integer codes and text fields)
 * on top of EntityMobileDto, with no logic of its own. Every string property starts as an empty
 * string rather than null, so a reader gets "" for any text field never assigned. The bool and int
 * fields start at false and 0.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Mobiles
{
	public class EmpresaMobileDto : EntityMobileDto
	{
		public bool IsMei { get; set; }

		public bool IsMatriz { get; set; }

		public bool IsSistemaComercial { get; set; }

		public bool IsSistemaAdministrador { get; set; }

		/// <summary>
		/// The integer codes default to 0 when unset, so a stored 0 cannot be told apart from a
		/// code that was never filled in.
		/// </summary>
		public int CodigoClassificacao { get; set; }

		public int CodigoIbgeMunicipio { get; set; }

		public int RamoAtividadeCodigo { get; set; }

		public int AtividadeRestauranteCodigo { get; set; }

		public string Nome { get; set; } = string.Empty;

		public string NomeFantasia { get; set; } = string.Empty;

		public string Cnpj { get; set; } = string.Empty;

		public string Ie { get; set; } = string.Empty;

		public string Email { get; set; } = string.Empty;

		public string Telefone { get; set; } = string.Empty;

		public string Celular { get; set; } = string.Empty;

		public string Uf { get; set; } = string.Empty;

		public string Cep { get; set; } = string.Empty;

		public string Logradouro { get; set; } = string.Empty;

		public string Complemento { get; set; } = string.Empty;

		public string Numero { get; set; } = string.Empty;

		public string Bairro { get; set; } = string.Empty;

		public string Municipio { get; set; } = string.Empty;

		public string NomeResponsavel { get; set; } = string.Empty;

		public string ShipayAccessKey { get; set; } = string.Empty;

		public string ShipaySecretKey { get; set; } = string.Empty;

		public string EmailDePagar { get; set; } = string.Empty;

		public string SenhaDePagar { get; set; } = string.Empty;

		public string TokenDePagar { get; set; } = string.Empty;

		/// <summary>
		/// This is a plain int with no range check, so any value a caller assigns, including a
		/// negative one, is stored as given.
		/// </summary>
		public int QuantidadeMinimaCreditoDePagar { get; set; }

		public string Imagem { get; set; } = string.Empty;

		public bool UtilizarValidacaoTicketConsumo { get; set; }
	}
}
