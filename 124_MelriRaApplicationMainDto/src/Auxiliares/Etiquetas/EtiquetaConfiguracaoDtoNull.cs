/*
 * Null-object form of EtiquetaConfiguracaoDto: every getter, including Id, DataInclusao, Versao
 * and Ativo inherited from EntityDto, returns a fixed empty value. Pagina, Etiqueta and Campos
 * build a fresh Null object or empty list on each read.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    public class EtiquetaConfiguracaoDtoNull : EtiquetaConfiguracaoDto
    {
        public override string Descricao => string.Empty;

        public override int CodigoOrigemDado => 0;

        public override PaginaDto Pagina => new PaginaDtoNull();

        public override EtiquetaDto Etiqueta => new EtiquetaDtoNull();

        public override IEnumerable<CampoEtiquetaDto> Campos => new List<CampoEtiquetaDtoNull>();

        public override string Id => string.Empty;

        public override System.DateTime DataInclusao => System.DateTime.MinValue;

        public override System.TimeSpan Versao => System.TimeSpan.Zero;

        public override bool Ativo => false;
    }
}
