/*
 * Holds one route entry whose Uf is never null. The field starts as a UFDtoNull instance and the
 * setter throws ArgumentNullException on null, so readers can use Uf without checking it first.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using NullGuard;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class PercursoDto
    {
        private UFDto ufField = new UFDtoNull();
        public UFDto Uf
        {
            get
            {
                return ufField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                ufField = value;
            }
        }
    }
}
