/*
 * Holds one raw material line of a technical sheet: description, unit, unit cost, quantity and
 * total cost. Instances are built fluently with Init, the Com* setters and Criar, which copies the
 * values into a new object. When the unit is "H", the quantity can be shown and edited as hours
 * and minutes through QuantidadeEmHorasDisplay.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.AtualizacoesCustoMateriaPrima.ViewModels
{
    public class MateriaPrimaViewModel : BindableBase
    {
        public MateriaPrimaViewModel()
        {
        }

        private MateriaPrimaViewModel(string descricao, string unidadeMedida, decimal custoUnitario,
            decimal quantidade, decimal custoTotal)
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

        #region Serviço Fluente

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

        public string QuantidadeEmHorasDisplay
        {
            get
            {
                //Exibir como ###:##
                var horas = (int)Quantidade;
                // Example: Quantidade 1.5 gives horas 1 and minutos 30; 1.999 gives minutos
                // Math.Round(59.94) = 60, which is not carried into horas.
                var minutos = (int)Math.Round(((Quantidade - horas) * 60));
                return string.Format("{0}:{1}", horas.ToStringLeftZero(3), minutos.ToStringLeftZero(2));
            }
            set
            {
                //Converter ###:## para valor decimal
                var horas = HelperString.ToInt(value.CopiarTexto(Sentido.Esquerda, 3));
                var minutos = HelperString.ToInt(value.CopiarTexto(Sentido.Direita, 2));
                // Example: "001:30" gives horas 1 and minutos 30, so valorTotal is 90 and
                // Quantidade becomes 1.5; dividing by the decimal 60m keeps the fraction that
                // integer division would drop.
                var valorTotal = (horas * 60) + minutos;
                Quantidade = valorTotal / 60m;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on "H"; a null unit gives false.
        /// </summary>
        public bool MostrarQuantidadeEmHora => UnidadeMedida?.Equals("H") == true;

        public MateriaPrimaViewModel Criar()
        {
            // Criar returns a separate object, so the instance from Init serves only as a builder.
            return new MateriaPrimaViewModel(Descricao, UnidadeMedida, CustoUnitario, Quantidade, CustoTotal);
        }

        #endregion
    }
}
