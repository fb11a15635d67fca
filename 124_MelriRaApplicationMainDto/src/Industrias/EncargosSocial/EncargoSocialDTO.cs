/*
 * Carries a set of social charges as percentage items, each flagged as production or
 * administrative, together with the incidence definitions they relate to. Three computed totals
 * split the items by that flag, so for a given item list the production and administrative totals
 * add up to the overall total. Sequence and string members start empty and reject null on set.
 * EncargoSocialDtoNull pins both lists empty and all three totals at zero, and
 * ItemEncargoSocialDto is the item type summed here.
 */
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasEncargoSocial;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Industrias.EncargosSocial
{
    
    /// <summary>
    /// Allows the null variant to be serialized wherever an EncargoSocialDto is declared.
    /// </summary>
    [KnownType(typeof(EncargoSocialDtoNull))]
    public class EncargoSocialDto : EntityBaseDto
    {
        private IEnumerable<ItemEncargoSocialDto> _incidencias = Enumerable.Empty<ItemEncargoSocialDto>();
        public virtual IEnumerable<ItemEncargoSocialDto> Incidencias
        {
            get => _incidencias;
            set => _incidencias = value ?? throw new System.ArgumentNullException(nameof(value)); 
        }

        private IEnumerable<IncidenciaEncargoSocialDto> _incidenciasIncidenciaEncargoSocial = Enumerable.Empty<IncidenciaEncargoSocialDto>();
        public virtual IEnumerable<IncidenciaEncargoSocialDto> IncidenciasEncargoSocial
        {
            get => _incidenciasIncidenciaEncargoSocial;
            set => _incidenciasIncidenciaEncargoSocial = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        public virtual decimal TotalEncargos => Incidencias.Sum(x => x.Percentual);
        /// <summary>
        /// Items of 20 (Producao), 8 (not Producao) and 5.8 (Producao) give a TotalEncargos of
        /// 33.8, this total 25.8 and a TotalEncargosAdministrativo of 8. Each total enumerates
        /// Incidencias again on every read.
        /// </summary>
        public virtual decimal TotalEncargosProducao => Incidencias.Where(x => x.Producao).Sum(x => x.Percentual);
        public virtual decimal TotalEncargosAdministrativo => Incidencias.Where(x => !x.Producao).Sum(x => x.Percentual);


    }

    public class EncargoSocialDtoNull : EncargoSocialDto
    {
        public override IEnumerable<ItemEncargoSocialDto> Incidencias => Enumerable.Empty<ItemEncargoSocialDto>() ?? throw new System.InvalidOperationException();
        public override IEnumerable<IncidenciaEncargoSocialDto> IncidenciasEncargoSocial => Enumerable.Empty<IncidenciaEncargoSocialDto>() ?? throw new System.InvalidOperationException();

        /// <summary>
        /// Overridden directly to zero; summing the empty Incidencias override would give the same
        /// result.
        /// </summary>
        public override decimal TotalEncargos => decimal.Zero;
        public override decimal TotalEncargosProducao => decimal.Zero;
        public override decimal TotalEncargosAdministrativo => decimal.Zero;
        public override string Id => string.Empty ?? throw new System.InvalidOperationException();
        public override System.DateTime DataInclusao => System.DateTime.MinValue;
        public override string ToText => string.Empty ?? throw new System.InvalidOperationException();
    }

    public class ItemEncargoSocialDto
    {
        private string _incidenciaEncargoSocialReferencia = string.Empty;
        public string IncidenciaEncargoSocialReferencia
        {
            get => _incidenciaEncargoSocialReferencia;
            set => _incidenciaEncargoSocialReferencia = value ?? throw new System.ArgumentNullException(nameof(value));
        }


        private string _descricao = string.Empty;
        public string Descricao
        {
            get => _descricao;
            set => _descricao = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        public decimal Percentual { get; set; }
        public bool Producao { get; set; }
        /// <summary>
        /// Maps the flag to the display labels Sim for true and Não for false.
        /// </summary>
        public string ProducaoText => Producao ? "Sim" ?? throw new System.InvalidOperationException() : "Não" ?? throw new System.InvalidOperationException() ;
    }
}
