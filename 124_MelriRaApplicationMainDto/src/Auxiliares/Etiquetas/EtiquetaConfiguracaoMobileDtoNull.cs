/*
 * Null-object form of EtiquetaConfiguracaoMobileDto whose getters return empty strings, zero,
 * false, DateTime.MinValue and TimeSpan.Zero, including the EntityDto members. Pagina, Etiqueta
 * and Campos return a new Null object or empty list on every read, so repeated reads are never the
 * same instance.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    public class EtiquetaConfiguracaoMobileDtoNull : EtiquetaConfiguracaoMobileDto
    {
        public override string EmpresaReferencia => string.Empty;

        public override string Descricao => string.Empty;

        public override int CodigoOrigemDado => 0;

        public override PaginaMobileDto Pagina => new PaginaMobileDtoNull();

        public override EtiquetaMobileDto Etiqueta => new EtiquetaMobileDtoNull();

        public override IEnumerable<CampoEtiquetaMobileDto> Campos => new List<CampoEtiquetaMobileDtoNull>();

        public override string Id => string.Empty;

        public override System.DateTime DataInclusao => System.DateTime.MinValue;

        public override System.TimeSpan Versao => System.TimeSpan.Zero;

        public override bool Ativo => false;
    }
}
