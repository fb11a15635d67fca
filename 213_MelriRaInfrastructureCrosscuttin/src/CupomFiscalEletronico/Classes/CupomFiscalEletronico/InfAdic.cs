/*
 * Converts complementary text between InfAdicDto and the XML InfAdic group. Morfar cleans the text
 * going out, and ProjectedAsDto normalizes it coming back.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Z01;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class InfAdicDto
    {
        public string Texto { get; set; } = string.Empty;
    }

    public static class InfAdicProjections
    {
        public static InfAdic Morfar(this InfAdicDto infAdicDto)
        {
            return new InfAdic
            {
                infCpl = HelperString.RemoverAcentos(infAdicDto.Texto, false).Trim()
            };
        }
        
        public static InfAdicDto ProjectedAsDto(this InfAdic infAdic)
        {
            if (infAdic != null)
            {
                return new InfAdicDto
                {
                    Texto = infAdic.infCpl?.Replace("\n\n", "\n")
                };
            }

            // A null group yields an empty Texto rather than null.
            return new InfAdicDto();
        }
    }
}
