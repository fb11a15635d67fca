/*
 * Search option for the serial list: it filters the serials held in Dados by the typed text and
 * returns them as new SerialDto objects.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Options;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais
{
    public class OpcaoSerial : OpcaoDados<EstoqueSerialDto>
    {
        public override string Descricao => "serial";

        protected override async Task<object> ExecutarPesquisa()
        {
            // When no stock is loaded, this returns an empty result instead of reading
            // Dados.Seriais.
            if (HelperObject.IsNull(Dados))
                return await Task.Factory.StartNew(Enumerable.Empty<SerialDto>);

            // This is a prefix match that ignores case and diacritics on both sides. The query is
            // lazy, so the filtering runs when the result is enumerated.
            return await Task.Factory.StartNew(() => Dados.Seriais.Where(x => 
            HelperString.RemoveDiacritics(x.Codigo).ToLower().StartsWith(HelperString.RemoveDiacritics(Informacao).ToLower()))
            .Select(x => new SerialDto() { Codigo = x.Codigo, Id = x.Id }));
        }
    }
}
