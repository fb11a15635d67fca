/*
 * Converts payment lines between PgtoDto and the XML MP group in both directions, singly or as
 * sequences. The sequence methods use lazy Select, so conversion runs only on enumeration.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class PgtoProjections
    {
        public static MP Morfar(this PgtoDto pgtoDto)
        {
            // Descricao is dropped, and cAdmC keeps its "001" default.
            return new MP
            {
                cMP = pgtoDto.Codigo,
                vMP = pgtoDto.Valor
            };
        }

        public static IEnumerable<MP> MorfarCollection(this IEnumerable<PgtoDto> pgtosDto)
        {
            return pgtosDto.Select(Morfar);
        }
        
        
        public static IEnumerable<PgtoDto> ProjectedAsCollectionDto(this IEnumerable<MP> pagamentos)
        {
            // Descricao comes from MP.DescricaoMP, so an unlisted code such as 1 reads as
            // "Dinheiro".
            return pagamentos.Select(x => new PgtoDto
            {
                Codigo = x.cMP,
                Descricao = x.DescricaoMP,
                Valor = x.vMP
            });
        }
    }
}
