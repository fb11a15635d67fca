/*
 * One dated entry in a quantity's history: a Tipo label, a decimal Quantidade (0 by default) and
 * DataInclusao, MinValue until set.
 */
using System;

namespace MelriRa.Application.Main.Dto.Industrias.EstoquesFisico
{
    public class HistoricoQuantidadeEstoqueFisicoDto
    {
        public string Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }
        private string tipo = String.Empty;

        public decimal Quantidade { get; set; }

        public DateTime DataInclusao { get; set; } = DateTime.MinValue;
    }
}
