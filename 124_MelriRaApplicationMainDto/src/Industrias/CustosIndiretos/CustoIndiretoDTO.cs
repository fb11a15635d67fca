/*
 * Carries an indirect-cost record dated by reference month, with its valued items, incidence
 * definitions and an administrative salary figure. It also exposes a display text and a total
 * computed from the items. Sequences start empty and reject null on set. CustoIndiretoDtoNull
 * fixes the virtual members at empty, zero or minimum values for use when no record exists.
 */
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Industrias.CustosIndiretos
{
    [KnownType(typeof(CustoIndiretoDtoNull))]
    public class CustoIndiretoDto : EntityDto
    {
        public virtual System.DateTime DataReferencia { get; set; } = System.DateTime.MinValue;

        private IEnumerable<ItemCustoIndiretoDto> _incidencias = Enumerable.Empty<ItemCustoIndiretoDto>();
        public virtual IEnumerable<ItemCustoIndiretoDto> Incidencias
        {
            get => _incidencias;
            set => _incidencias = value ?? throw new System.ArgumentNullException(nameof(value));

        }

        private IEnumerable<IncidenciaCustoIndiretoDto> _incidenciasCustoIndireto = Enumerable.Empty<IncidenciaCustoIndiretoDtoNull>();
        public IEnumerable<IncidenciaCustoIndiretoDto> IncidenciasCustoIndireto
        {
            get => _incidenciasCustoIndireto;
            set => _incidenciasCustoIndireto = value ?? throw new System.ArgumentNullException(nameof(value));

        }

        public decimal SalarioAdministrativo { get; set; }

        /// <summary>
        /// Renders the month and the four-digit year, giving 01/0001 for the default date. The
        /// slash follows the current culture's date separator because no format provider is passed.
        /// </summary>
        public override string ToText => string.Format("{0:MM/yyyy}", DataReferencia) ?? throw new System.InvalidOperationException();
        /// <summary>
        /// Sums the Valor amounts rather than percentages. It re-enumerates Incidencias on each
        /// read and gives 0 when the list is empty.
        /// </summary>
        public decimal TotalIncidencias => Incidencias.Sum(x => x.Valor);

    }
    /// <summary>
    /// SalarioAdministrativo and IncidenciasCustoIndireto are not virtual, so this type keeps
    /// whatever is assigned to them.
    /// </summary>
    public class CustoIndiretoDtoNull : CustoIndiretoDto
    {
        public override System.DateTime DataReferencia => System.DateTime.MinValue;
        public override IEnumerable<ItemCustoIndiretoDto> Incidencias => Enumerable.Empty<ItemCustoIndiretoDto>() ?? throw new System.InvalidOperationException();
        public override bool Ativo => false;
        public override System.TimeSpan Versao => System.TimeSpan.Zero;
        public override string Id => string.Empty ?? throw new System.InvalidOperationException();

        public override System.DateTime DataInclusao => System.DateTime.MinValue;
        public override string ToText => string.Empty ?? throw new System.InvalidOperationException();
    }
}
