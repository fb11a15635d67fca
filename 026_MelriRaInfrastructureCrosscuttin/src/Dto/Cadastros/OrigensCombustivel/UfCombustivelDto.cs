using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel
{
    /// <summary>
    /// One origin of a fuel: whether it is imported, the state it comes from and its share.
    /// </summary>
    [KnownType(typeof(UfCombustivelDtoNull))]
    public class UfCombustivelDto : BaseDto
    {
        public virtual int IndicadorImportacao { get; set; }
        public virtual int CodigoUfOrigem { get; set; }
        public virtual decimal PercentualOrigemUf { get; set; }
    }
}
