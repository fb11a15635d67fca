/*
 * Holds a technical sheet: production steps, other costs, expected output, time, phases and costs.
 * Raw-material cost and whether any raw material is itself produced are computed from the steps
 * each time they are read. A null-object subclass returns empty or zero values.
 */
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Industrias.FichasTecnicas
{
    [KnownType(typeof(FichaTecnicaDtoNull))]
    public class FichaTecnicaDto
    {
        public virtual string CustoReferencia { get; set; } = string.Empty;
        public virtual IEnumerable<EtapaProducaoDto> EtapasProducao { get; set; } = Enumerable.Empty<EtapaProducaoDto>();
        public virtual decimal OutrosCustos { get; set; }
        /// <summary>
        /// Expected output defaults to 1 for a new sheet, while the null sheet reports zero.
        /// </summary>
        public virtual decimal PrevisaoProducao { get; set; } = 1;
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual TimeSpan Tempo { get; set; } = TimeSpan.Zero;
        public virtual decimal TempoProducao { get; set; }
        public IEnumerable<FaseProducaoDto> FasesProducaoDto { get; set; } = Enumerable.Empty<FaseProducaoDto>();
        public IEnumerable<CustoDto> Custos { get; set; } = Enumerable.Empty<CustoDto>();
        /// <summary>
        /// Sums every step's raw-material total on each read, so an empty step list yields 0.
        /// </summary>
        public decimal ValorCustoMateriaPrima => EtapasProducao.Sum(x => x.TotalMateriasPrimas);
        /// <summary>
        /// False when there are no steps.
        /// </summary>
        public bool PossuiMateriaPrimaProduzida => EtapasProducao.Any(x => x.PossuiMateriaPrimaProduzida);
    }

    /// <summary>
    /// Phases and Custos are not virtual, so they keep their assignable defaults here. The computed
    /// cost and flag read the overridden empty steps and give 0 and false.
    /// </summary>
    public class FichaTecnicaDtoNull : FichaTecnicaDto
    {
        public override string CustoReferencia => string.Empty;
        public override IEnumerable<EtapaProducaoDto> EtapasProducao => Enumerable.Empty<EtapaProducaoDto>();
        public override decimal OutrosCustos => decimal.Zero;
        public override decimal TempoProducao => decimal.Zero;
        public override TimeSpan Tempo => TimeSpan.Zero;
        public override decimal PrevisaoProducao => decimal.Zero;
        public override string Observacao => string.Empty;
    }
}
