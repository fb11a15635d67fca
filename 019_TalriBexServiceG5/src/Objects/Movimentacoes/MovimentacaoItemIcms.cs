/*
 * Stores an item's ICMS figures: CSOSN/CST code, origin, base modality, base, rates and value,
 * then the St block, Simples credit, deferral, Cest and a linked Observacao. Valor, ValorSt and
 * ValorCreditoSimples go through setters that round to two decimals with banker's rounding, so
 * 4.125 is stored as 4.12.
 */
using System;
using TalriBex.ServiceG5.Types;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemIcms
    {
        private decimal _valor;
        private decimal _valorSt;
        private decimal _valorCreditoSimples;

        public int Id { get; set; }
        public int CodigoCsosnCst { get; set; }
        public int OrigemMercadoria { get; set; }
        public ModalidadeBaseCalculo ModalidadeBaseCalculo { get; set; }
        public decimal ValorBaseCalculo { get; set; }
        public decimal Percentual { get; set; }
        public decimal PercentualReducao { get; set; }
        public decimal PercentualBaseIcms { get; set; }
        public decimal Valor
        {
            get => _valor;
            set => _valor = Math.Round(value, 2);
        }
        public ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt { get; set; }
        public decimal ValorSt
        {
            get => _valorSt;
            set => _valorSt = Math.Round(value, 2);
        }
        public decimal PercentualMva { get; set; }
        public decimal PercentualInterno { get; set; }
        public decimal PercentualBaseCalculoSt { get; set; }
        public decimal PercentualCreditoSimples { get; set; }
        public decimal ValorCreditoSimples
        {
            get => _valorCreditoSimples;
            set => _valorCreditoSimples = Math.Round(value, 2);
        }
        public decimal PercentualDiferimento { get; set; }
        /// <summary>
        /// Unlike the three rounded values, ValorDiferimento is a plain auto-property, so 12.3456
        /// is kept as 12.3456; bases and percentages are likewise stored as given.
        /// </summary>
        public decimal ValorDiferimento { get; set; }
        public string Cest { get; set; }
        public Observacao Observacao { get; set; }
        public int ObservacaoId { get; set; }
    }
}
