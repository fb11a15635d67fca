/*
 * Groups three report collections into one summary object: romaneios, referenced conhecimentos and
 * volumes. Each collection starts as an empty sequence, so a new instance can be enumerated or
 * counted without null checks, unless a caller assigns null.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class RomaneioConhecimentoTransporteEletronicoResumoRelatorioDto
    {
        public virtual IEnumerable<RomaneioConhecimentoTransporteEletronicoRelatorioDto>
            RomaneiosConhecimentoTransporteEletronico
        {
            get;
            set;
        } = Enumerable.Empty<RomaneioConhecimentoTransporteEletronicoRelatorioDto>();

        public virtual IEnumerable<ConhecimentoTransporteEletronicoReferenciadoDto>
            ConhecimentoTransporteEletronicoReferenciados
        {
            get;
            set;
        } = Enumerable.Empty<ConhecimentoTransporteEletronicoReferenciadoDto>();


        public virtual IEnumerable<VolumeRomaneioConhecimentoTransporteEletronicoRelatorioDto> Volumes
        {
            get;
            set;
        } = Enumerable.Empty<VolumeRomaneioConhecimentoTransporteEletronicoRelatorioDto>();
    }
}
