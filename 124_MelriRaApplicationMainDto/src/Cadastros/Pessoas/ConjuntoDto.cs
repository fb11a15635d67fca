/*
 * Holds a vehicle combination: a description, a main vehicle and a sequence of secondary vehicles,
 * with empty or null-object defaults so none of the three starts null. PlacasReboques joins the
 * secondary vehicles' plates, and Resumo puts it after Descricao. ConjuntoDtoNull overrides the
 * three getters to return fresh empty values, so values set on it through the base setters are
 * never read back.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto;

#endregion

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (ConjuntoDtoNull))]
    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class ConjuntoDto : BaseDto
    {
        public ConjuntoDto()
        {
        }

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual VeiculoDto VeiculoPrincipal { get; set; } = new VeiculoDtoNull();

        /// <summary>
        /// The default List&lt;VeiculoDtoNull&gt; can be assigned to IEnumerable&lt;VeiculoDto&gt;
        /// through covariance.
        /// </summary>
        public virtual IEnumerable<VeiculoDto> VeiculosSecundarios { get; set; } = new List<VeiculoDtoNull>();

        public override string ToText => Descricao;

        /// <summary>
        /// Empty or null plates are skipped. For example, plates "ABC1234", "" and "XYZ9876" give
        /// "ABC1234 | XYZ9876", and an empty sequence gives an empty string.
        /// </summary>
        public string PlacasReboques => string.Join(" | ", VeiculosSecundarios.Select(x => x.Placa).Where(x => !string.IsNullOrEmpty(x)));

        public string Resumo => $"{Descricao} - Reboques: {PlacasReboques}";
    }

    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class ConjuntoDtoNull : ConjuntoDto
    {
        public override string Descricao => string.Empty;

        public override VeiculoDto VeiculoPrincipal => new VeiculoDtoNull();

        public override IEnumerable<VeiculoDto> VeiculosSecundarios => new List<VeiculoDtoNull>();
    }
}
