/*
 * Report row holding admission date, salary and production flag as plain auto-properties, without
 * null checks.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class ColaboradorIndustriaRelatorioDto
    {
        public DateTime DataAdmissao { get; set; }
        public decimal Salario { get; set; }
        public bool Producao { get; set; }
    }
}
