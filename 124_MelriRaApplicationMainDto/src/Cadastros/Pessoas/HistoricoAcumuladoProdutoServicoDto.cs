/*
 * Flat record with a movement type, Quantidade, Total, descriptive strings and a last-movement
 * date. Each string field starts empty, so it reads non-null until null is assigned.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public class HistoricoAcumuladoProdutoServicoDto
	{
		private string _tipoMovimentacao = string.Empty;
		public string TipoMovimentacao
		{
			get => _tipoMovimentacao;
			set => _tipoMovimentacao = value;
		}

		/// <summary>
		/// Read-only alias of TipoMovimentacao, so it follows every change to that property.
		/// </summary>
		public string Tipo
		{
			get => TipoMovimentacao;
		}
		public decimal Quantidade { get; set; }
		public decimal Total { get; set; }
		private string _descricao = string.Empty;
		public string Descricao
		{
			get => _descricao;
			set => _descricao = value;
		}
		private string _codigoInterno = string.Empty;
		public string CodigoInterno
		{
			get => _codigoInterno;
			set => _codigoInterno = value;
		}
		private string _unidadeMedida = string.Empty;
		public string UnidadeMedida
		{
			get => _unidadeMedida;
			set => _unidadeMedida = value;
		}
		private string _tabelaPreco = string.Empty;
		public string TabelaPreco
		{
			get => _tabelaPreco;
			set => _tabelaPreco = value;
		}
		/// <summary>
		/// DateTime.MinValue marks an unset date. The text form beside it is stored separately and
		/// is never derived from this value, so both must be set together.
		/// </summary>
		public DateTime DataUltimaMovimentacao { get; set; } = DateTime.MinValue;
		private string _dataUltimaMovimentacaoToText = string.Empty;
		public string DataUltimaMovimentacaoToText
		{
			get => _dataUltimaMovimentacaoToText;
			set => _dataUltimaMovimentacaoToText = value;
		}
	}
}
