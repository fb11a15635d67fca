/*
 * Holds a CRFDto that starts as a CRFDtoNull. IsFarmaceutico is true only for an exact
 * FarmaceuticoDto, so the null subtype reports false.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(FarmaceuticoDtoNull))]
    public class FarmaceuticoDto
    {
        CRFDto _crf = new CRFDtoNull();
        public virtual CRFDto Crf
        {
            get => _crf;
            set => _crf = value;
        }

        public bool IsFarmaceutico => GetType() == typeof(FarmaceuticoDto);    
    }

    public class FarmaceuticoDtoNull : FarmaceuticoDto
    {
        /// <summary>
        /// Returns a fresh CRFDtoNull on each read and ignores any assigned value.
        /// </summary>
        public override CRFDto Crf => new CRFDtoNull();
    }
}
