/*
 * Stores an item's ISSQN figures with its TributacaoIssqn type and municipality code; only Valor
 * is rounded to two places, so assigning 3.456 stores 3.46.
 */
using System;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemIssqn
    {
        private decimal _valor;

        public int Id { get; set; }
        public TributacaoIssqn TipoTributario { get; set; }
        public decimal PercentualBaseCalculo { get; set; }
        public decimal ValorBaseCalculo { get; set; }
        public decimal Percentual { get; set; }
        public decimal Valor
        {
            get => _valor;
            set => _valor = Math.Round(value, 2);
        }
        public int CodigoMunicipioOcorrencia { get; set; }
    }
}
