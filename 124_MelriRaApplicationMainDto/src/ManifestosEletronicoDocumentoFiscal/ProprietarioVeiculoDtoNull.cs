/*
 * Null-object owner whose properties always read as empty strings or 0, used as the default owner
 * in ReboqueDto.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using NullGuard;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class ProprietarioVeiculoDtoNull : ProprietarioVeiculoDto
    {
        public override string Documento => string.Empty;
        public override string Rntrc => string.Empty;
        public override string Nome => string.Empty;
        public override string Ie => string.Empty;
        public override string Uf => string.Empty;
        public override int Tipo => 0;
    }
}
