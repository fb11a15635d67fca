/*
 * Contract for reading payment and receipt relations from a file, either from a default source or
 * a given directory, and for writing a list of them back to a directory.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IPagamentoRecebimentoArquivoService
    {
        Task<IEnumerable<PagarReceberArquivo>> ObterRelacaoPagamentoRecebimento();
        Task<IEnumerable<PagarReceberArquivo>> ObterRelacaoPagamentoRecebimento(string diretorioArquivo);
        Task ExportarRelacaoPagamentoRecebimento(string diretorio, IEnumerable<PagarReceberArquivo> projectRelacaoProdutoFornecedorListConversaoAsModel);
    }
}
