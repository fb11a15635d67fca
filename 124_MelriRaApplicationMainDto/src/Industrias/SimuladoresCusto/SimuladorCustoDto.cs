/*
 * Gathers the inputs and results of an industrial cost simulation: labour, indirect cost and
 * social-charge objects, headcount and salaries for administration and production, other costs,
 * forecast output, raw-material cost, production time, the desired net-profit percentage and a
 * total of incidences.
 */
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Application.Main.Dto.Industrias.MaosObra;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto
{
    public class SimuladorCustoDto
    {
        /// <summary>
        /// These three start as their Null subtypes, so reading their members never meets a null
        /// reference.
        /// </summary>
        public MaoObraDto MaoObra { get; set; } = new MaoObraDtoNull();
        public CustoIndiretoDto CustoIndireto { get; set; } = new CustoIndiretoDtoNull();
        public EncargoSocialDto EncargoSocial { get; set; } = new EncargoSocialDtoNull();
        /// <summary>
        /// Headcounts are ints while every money and time amount is decimal.
        /// </summary>
        public int NumeroColaboradoresAdministrativo { get; set; }
        public decimal SalarioAdministrativo { get; set; }
        public int NumeroColaboradoresProducao { get; set; }
        public decimal SalarioProducao { get; set; }
        public decimal OutrosCustos { get; set; }
        public decimal PrevisaoProducao { get; set; }
        public decimal ValorCustoMateriaPrima { get; set; }
        public decimal TempoProducao { get; set; }
        public decimal PercentualLucroLiquidoDesejado { get; set; }
        public decimal CustoTotalIncidencias { get; set; }
        /// <summary>
        /// Defaults to false; nothing in this type sets it.
        /// </summary>
        public bool Inconsistencia { get; set; }
    }
}
