/*
 * Holds one item line of a person's movement history: code, description, quantity, unit price,
 * discount, total and a cancellation marker. String properties start empty and their setters throw
 * on null, while the numeric values start at zero.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class HistoricoPessoaItemMovimentacaoDto
    {
        public string Codigo
        {
            get { return this.codigo; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.codigo = value;
            }
        }

        public string Descricao
        {
            get { return this.descricao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.descricao = value;
            }
        }

        public decimal Quantidade { get; set; }

        public decimal ValorUnitario { get; set; }

        public decimal Desconto { get; set; }

        /// <summary>
        /// Total is not derived here. With Quantidade 2, ValorUnitario 10 and Desconto 1, Total
        /// stays 0 until it is set.
        /// </summary>
        public decimal Total { get; set; }

        /// <summary>
        /// The cancellation marker is kept as a string, not a bool. An unassigned value reads as an
        /// empty string.
        /// </summary>
        public string Cancelado
        {
            get { return this.cancelado; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.cancelado = value;
            }
        }

        private string codigo = string.Empty;
        private string descricao = string.Empty;
        private string cancelado = string.Empty;
    }
}
