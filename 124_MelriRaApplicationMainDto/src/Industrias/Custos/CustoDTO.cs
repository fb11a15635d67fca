/*
 * Carries a cost record between layers: a description, a profit percentage, the cost items and the
 * incidence definitions, plus a total computed from the items. String and sequence members start
 * empty, and their setters throw ArgumentNullException on null, so readers never get null from
 * them. CustoDtoNull overrides the virtual members with fixed empty or zero values for use where
 * no record exists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto;

namespace MelriRa.Application.Main.Dto.Industrias.Custos
{
    
    /// <summary>
    /// Lets a data contract serializer accept a CustoDtoNull instance wherever a CustoDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(CustoDtoNull))]
    public class CustoDto : EntityDto
    {
        private string _descricao = string.Empty;
        public virtual string Descricao
        {
            get => _descricao;
            set => _descricao = value ?? throw new System.ArgumentNullException(nameof(value));
        }
        public virtual decimal PercentualLucro { get; set; }

        private IEnumerable<ItemCustoDto> _incidencias = Enumerable.Empty<ItemCustoDto>();
        public virtual IEnumerable<ItemCustoDto> Incidencias
        {
            get => _incidencias;
            set => _incidencias = value ?? throw new System.ArgumentNullException(nameof(value));

        }

        /// <summary>
        /// IEnumerable covariance lets an empty sequence of the null-object subtype serve as the
        /// default.
        /// </summary>
        private IEnumerable<IncidenciaCustoDto> _incidenciasCusto = Enumerable.Empty<IncidenciaCustoDtoNull>();
        public IEnumerable<IncidenciaCustoDto> IncidenciasCusto
        {
            get => _incidenciasCusto;
            set => _incidenciasCusto = value ?? throw new System.ArgumentNullException(nameof(value));

        }

        /// <summary>
        /// Recomputed on each read by enumerating Incidencias. Items of 10 and 2.5 give 12.5, and
        /// an empty list gives 0.
        /// </summary>
        public decimal TotalIncidencias => Incidencias.Sum(x => x.Percentual);
    }

    /// <summary>
    /// TotalIncidencias is not overridden here, but it still yields 0 because it sums the empty
    /// Incidencias override through virtual dispatch.
    /// </summary>
    public class CustoDtoNull : CustoDto
    {
        public override bool Ativo => false;
        public override System.TimeSpan Versao => System.TimeSpan.Zero;
        public override string Id => string.Empty ?? throw new System.InvalidOperationException();
        public override System.DateTime DataInclusao => System.DateTime.MinValue;
        public override string ToText => string.Empty ?? throw new System.InvalidOperationException();
        public override string Descricao => string.Empty ?? throw new System.InvalidOperationException();
        public override decimal PercentualLucro => decimal.Zero;
        public override IEnumerable<ItemCustoDto> Incidencias => Enumerable.Empty<ItemCustoDto>() ?? throw new System.InvalidOperationException();
    }
}
