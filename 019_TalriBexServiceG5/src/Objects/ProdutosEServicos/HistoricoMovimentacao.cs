/*
 * History entry for one stock movement of a ProdutoEmpresa: the movement and movement-item ids,
 * the TipoMovimento, the quantity moved, the value charged, a reversal flag, and the inclusion,
 * movement and effective timestamps.
 */
using TalriBex.ServiceG5.Types;
using System;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class HistoricoMovimentacao
    {
        public int Id { get; set; }

        public bool Ativo { get; set; }

        /// <summary>
        /// These DateTime fields are not nullable, so an unset one holds DateTime.MinValue.
        /// </summary>
        public DateTime DataInclusao { get; set; }

        public DateTime DataHoraMovimento { get; set; }

        public int IdMovimentacao { get; set; }

        public TipoMovimento TipoMovimento { get; set; }

        public decimal QuantidadeMovimentada { get; set; }

        public DateTime DataHoraEfetivacao { get; set; }

        public decimal ValorPraticado { get; set; }

        public bool Estorno { get; set; }

        public ProdutoEmpresa ProdutoEmpresa { get; set; }

        public int IdMovimentacaoItem { get; set; }
    }
}
