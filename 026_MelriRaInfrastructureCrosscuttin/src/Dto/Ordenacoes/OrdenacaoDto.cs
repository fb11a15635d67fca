using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes
{
    /// <summary>
    /// The order a search asks for: the option's code (which field) and the direction.
    /// </summary>
    [KnownType(typeof(OrdenacaoDtoNull))]
    public class OrdenacaoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual SortType SortType { get; set; }
    }
}
