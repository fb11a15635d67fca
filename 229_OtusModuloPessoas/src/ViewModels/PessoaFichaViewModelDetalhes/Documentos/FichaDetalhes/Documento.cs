/*
 * Holds one document entry: its type, its number and the UF, RG and CNH data used by specific
 * document kinds. The constructor swaps null UF, RG and CNH arguments for new empty instances, so
 * those members can be dereferenced directly. The type may still be null, and the parameterless
 * form leaves it null with an empty number.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes
{
    public class Documento
    {
        public Documento() : this(string.Empty)
        {
        }

        public Documento(string numero, TipoDocumento tipoDocumento = null, UFDto uf = null, RGDto rgDto = null, CNHDto cnhDto = null)
        {
            TipoDocumento = tipoDocumento;
            Numero = numero;
            Uf = uf ?? new UFDto();
            RgDto = rgDto ?? new RGDto();
            CnhDto = cnhDto ?? new CNHDto();
        }

        public TipoDocumento TipoDocumento { get; set; }
        public string Numero { get; set; }
        public UFDto Uf { get; set; }

        public RGDto RgDto { get; set; }

        public CNHDto CnhDto { get; set; }
    }
}
