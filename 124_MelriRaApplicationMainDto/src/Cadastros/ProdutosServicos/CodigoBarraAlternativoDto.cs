/*
 * Holds an extra barcode and its sale conversion factor. KnownType lets data-contract
 * serialization accept the Null subtype wherever this type is declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
	[KnownType(typeof(CodigoBarraAlternativoDtoNull))]
	public class CodigoBarraAlternativoDto
	{
		public virtual string CodigoBarras { get; set; } = string.Empty;
		public virtual int FatorConversaoVenda { get; set; } = 0;
	}
}
