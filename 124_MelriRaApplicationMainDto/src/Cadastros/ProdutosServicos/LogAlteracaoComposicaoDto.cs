/*
 * Log entry for a change to a product's composition: the action type, the component's reference,
 * description and quantity, and when and by which user. Strings default to empty.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
	public class LogAlteracaoComposicaoDto
	{
		public string TipoAcaoLogComponenteAlterado {get;set;} = string.Empty;
		public string ComponenteReferencia {get;set;} = string.Empty;
		public string ComponenteDescricao {get;set;} = string.Empty;
		public decimal Quantidade {get;set;}
		/// <summary>
		/// Defaults to DateTime.MinValue until a time is set.
		/// </summary>
		public DateTime DataHora {get;set;} = DateTime.MinValue;
		public string NomeUsuario {get;set;} = string.Empty;
	}
}
