/*
 * Holds one raw material line (description, unit, unit cost, quantity and total cost) for display.
 * Instances are built fluently: Init returns an empty object, each Com method sets one value and
 * returns that same instance, and Criar copies the five values into a new object through the
 * private constructor. When the unit is "H", the quantity can also be read and written as
 * hours:minutes text.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.SubstituicoesMateriaPrima.ViewModels
{
    public class MateriaPrimaViewModel : BindableBase
    {
        public MateriaPrimaViewModel()
        {
            
        }

        private MateriaPrimaViewModel(string descricao, string unidadeMedida, decimal custoUnitario, decimal quantidade, decimal custoTotal)
        {
            Descricao = descricao;
            UnidadeMedida = unidadeMedida;
            CustoUnitario = custoUnitario;
            Quantidade = quantidade;
            CustoTotal = custoTotal;
        }

        public string Descricao { get; set; }
        public string UnidadeMedida { get; set; }
        public decimal CustoUnitario { get; set; }
        public decimal Quantidade { get; set; }
        public decimal CustoTotal { get; set; }

        public static MateriaPrimaViewModel Init()
        {
            return new MateriaPrimaViewModel();
        }

        public MateriaPrimaViewModel ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public MateriaPrimaViewModel ComUnidadeMedida(string unidadeMedida)
        {
            UnidadeMedida = unidadeMedida;
            return this;
        }

        public MateriaPrimaViewModel ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }
        public MateriaPrimaViewModel ComCustoUnitario(decimal custoUnitario)
        {
            CustoUnitario = custoUnitario;
            return this;
        }

        public MateriaPrimaViewModel ComCustoTotal(decimal custoTotal)
        {
            CustoTotal = custoTotal;
            return this;
        }

        /// <summary>
        /// Splits the decimal quantity into whole hours and rounded minutes. For example, 2.5 gives
        /// 2 hours and Math.Round(0.5*60) = 30 minutes. ToStringLeftZero then writes the two parts
        /// at widths 3 and 2.
        /// </summary>
        public string QuantidadeEmHorasDisplay
        {
            get
            {
                int horas = (int) Quantidade;
                int minutos = (int) Math.Round((Quantidade - horas)*60);
                return horas.ToStringLeftZero(3) + ":" + minutos.ToStringLeftZero(2);
            }

            set
            {
                // Takes the leftmost three characters as hours and the rightmost two as minutes,
                // so "002:30" gives 2 and 30.
                int horas = value.CopiarTexto(Sentido.Esquerda, 3).ToInt();
                int minutos = value.CopiarTexto(Sentido.Direita, 2).ToInt();

                // Converts to total minutes first, e.g. 2*60 + 30 = 150, so that the quantity is
                // derived from a single number.
                int minutoTodo = (horas*60) + minutos;

                // The M suffix keeps the division in decimal, so 150 becomes 2.5 rather than a
                // truncated integer result.
                Quantidade = minutoTodo/60.00M;
            }
        }

        /// <summary>
        /// True only for the exact, case-sensitive string "H". A null unit yields false instead of
        /// throwing.
        /// </summary>
        public bool MostrarQuantidadeEmHora => UnidadeMedida?.Equals("H") ?? false;

        public MateriaPrimaViewModel Criar()
        {
            return new MateriaPrimaViewModel(Descricao, UnidadeMedida, CustoUnitario, Quantidade, CustoTotal);
        }
    }
}
