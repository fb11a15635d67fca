/*
 * Groups a HistoricoAcumuladoProduto sequence, a set of decimal amounts and a Pessoa. The sequence
 * starts empty and Pessoa starts as a PessoaDtoNull, so readers see no nulls unless one is
 * assigned.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public class PessoaOutrasInformacoesDto
	{
		private IEnumerable<HistoricoAcumuladoProdutoDto> _historicoAcumuladoProduto = Enumerable.Empty<HistoricoAcumuladoProdutoDto>();
		public IEnumerable<HistoricoAcumuladoProdutoDto> HistoricoAcumuladoProduto
		{
			get => _historicoAcumuladoProduto;
			set => _historicoAcumuladoProduto = value;
		}
		/// <summary>
		/// Every amount defaults to zero and is stored on its own; none is computed from another
		/// here, for example SaldoLimiteCredito from LimiteCredito.
		/// </summary>
		public decimal ValorRecebido { get; set; }
		public decimal ValorReceberCorrigido { get; set; }
		public decimal ValorReceber { get; set; }
		public decimal ValorAtrasado { get; set; }
		public decimal LimiteCredito { get; set; }
		public decimal SaldoLimiteCredito { get; set; }
		public decimal ValorPago { get; set; }
		public decimal ValorPagar { get; set; }
		public decimal ValorPagarAtrasado { get; set; }

        private PessoaDto _pessoa = new PessoaDtoNull();
		public PessoaDto Pessoa
		{
			get => _pessoa;
			set => _pessoa = value;
		}
	}
}
