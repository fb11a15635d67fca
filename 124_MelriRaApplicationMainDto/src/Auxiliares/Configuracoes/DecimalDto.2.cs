/*
 * Wraps one decimal setting value, with DecimalDtoNull accepted in its place during data-contract
 * serialization.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [KnownType(typeof(DecimalDtoNull))]
    public class DecimalDto : TipoDto
    {
        public virtual decimal Valor { get; set; }
    }
}
