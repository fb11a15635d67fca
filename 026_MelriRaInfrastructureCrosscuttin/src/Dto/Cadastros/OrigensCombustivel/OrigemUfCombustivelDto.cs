using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel
{
    /// <summary>
    /// The origins of a fuel by state, as the NF-e writes them (origComb).
    /// </summary>
    [KnownType(typeof(OrigemUfCombustivelDtoNull))]
    public class OrigemUfCombustivelDto : BaseDto
    {
        public virtual IEnumerable<UfCombustivelDto> UfOrigemCombustivel { get; set; } = new List<UfCombustivelDto>();
    }
}
