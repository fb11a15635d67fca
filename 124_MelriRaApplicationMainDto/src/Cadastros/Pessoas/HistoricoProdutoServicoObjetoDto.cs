/*
 * Flat record for one product or service line: Numero, CodigoInterno, description, Quantidade,
 * Preco and Total, with both strings starting empty.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public class HistoricoProdutoServicoObjetoDto
	{
		private string _codigoInterno = string.Empty;
		public long Numero { get; set; }
		public string CodigoInterno
		{
			get => _codigoInterno;
			set => _codigoInterno = value;
		}
		private string _descricaoProdutoServico = string.Empty;
		public string DescricaoProdutoServico
		{
			get => _descricaoProdutoServico;
			set => _descricaoProdutoServico = value;
		}
		public decimal Quantidade { get; set; }
		/// <summary>
		/// Emissao defaults to DateTime.MinValue. Total is a stored value and is not computed from
		/// Quantidade and Preco.
		/// </summary>
		public DateTime Emissao { get; set; } = DateTime.MinValue;
		public decimal Preco { get; set; }
		public decimal Total { get; set; }
	}
}
