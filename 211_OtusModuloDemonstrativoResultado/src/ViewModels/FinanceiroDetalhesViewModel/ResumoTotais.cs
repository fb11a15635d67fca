/*
 * Holds one row of monthly totals for a year: a TipoTitulo and a Tipo label, one decimal for each
 * month from Janeiro to Dezembro, a yearly Total computed from those months, and an optional
 * TotalInformado set from outside.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.PlanosContas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    public class ResumoTotais
    {
        public Types.TipoTitulo TipoTitulo { get; set; }
        public string Tipo { get; set; }
        public decimal Janeiro { get; set; }
        public decimal Fevereiro { get; set; }
        public decimal Marco { get; set; }
        public decimal Abril { get; set; }
        public decimal Maio { get; set; }
        public decimal Junho { get; set; }
        public decimal Julho { get; set; }
        public decimal Agosto { get; set; }
        public decimal Setembro { get; set; }
        public decimal Outubro { get; set; }
        public decimal Novembro { get; set; }
        public decimal Dezembro { get; set; }
        /// <summary>
        /// Computed on every read and never stored. For example, 100 in Janeiro and 50 in Dezembro
        /// with the other months at zero gives 150.
        /// </summary>
        public decimal Total
        {
            get
            {
                return Janeiro + Fevereiro + Marco + Abril + Maio + Junho + Julho + Agosto + Setembro + Outubro + Novembro + Dezembro;
            }
        }
        /// <summary>
        /// May be null; nothing in this class derives it from the months or checks it against
        /// Total.
        /// </summary>
        public decimal? TotalInformado { get; set; }
    }
}
