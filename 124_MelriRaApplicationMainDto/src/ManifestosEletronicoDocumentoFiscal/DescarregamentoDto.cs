/*
 * Groups the fiscal documents unloaded in one municipality. Municipio starts as a MunicipioDtoNull
 * instance and DocumentosFiscais as an empty sequence, so a new instance can be read and
 * enumerated before anything is assigned.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class DescarregamentoDto
    {
        private MunicipioDto _municipio = new MunicipioDtoNull();
        public MunicipioDto Municipio { get { return _municipio; } set { _municipio = value; } }

        private IEnumerable<DocumentoFiscalDescarregamentoDto> _documentosFiscais = Enumerable.Empty<DocumentoFiscalDescarregamentoDto>();
        public IEnumerable<DocumentoFiscalDescarregamentoDto> DocumentosFiscais { get { return _documentosFiscais; } set { _documentosFiscais = value; } }
    }
}
