/*
 * Maps a numeric file-purpose code to its remessa/retorno object: 1 gives Producao and 2 gives
 * Teste. Any other code, such as 0 or 3, returns null instead of throwing, so callers must check
 * the result.
 */
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadeArquivo;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas.FinalidadesArquivo
{
    public class FinalidadeArquivoRemessaRetornoFactory
    {
        public virtual FinalidadeArquivoRemessaRetorno Criar(int codigo)
        {
            FinalidadeArquivoRemessaRetorno retorno;
            switch (codigo)
            {
                case 1:
                    retorno = new Producao();
                    break;
                case 2:
                    retorno = new Teste();
                    break;
                default:
                    retorno = null;
                    break;
            }

            return retorno;
        }
    }
}
