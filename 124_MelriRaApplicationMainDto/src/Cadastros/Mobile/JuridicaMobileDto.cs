/*
 * Legal-entity data for mobile clients, whose strings default to empty and whose nested issuer
 * object is created up front.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class JuridicaMobileDto
    {
        public string NomeFantasia { get; set; } = string.Empty;
        public string NomeResponsavel { get; set; } = string.Empty;
        public string Cnpj { get; set; } = string.Empty;
        public EmitenteMobileDto Emitente { get; set; } = new EmitenteMobileDto();
    }
}
