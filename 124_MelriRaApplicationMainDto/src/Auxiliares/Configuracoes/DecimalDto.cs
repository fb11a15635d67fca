/*
 * Wraps a decimal setting; DecimalDtoNull supplies an empty Titulo and a Valor of 0, and KnownType
 * lets data-contract serializers accept it where DecimalDto is expected.
 */
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{ 
    [KnownType(typeof(DecimalDtoNull))]
    public  class DecimalDto : TipoDto
    {
        [AllowNull]
        public virtual decimal Valor { get; set; }
    }

    public class DecimalDtoNull : DecimalDto
    {
        public override string Titulo { get; set; } = string.Empty;

        [AllowNull]
        public override decimal Valor { get; set; } = 0;
    }
}
