/*
 * Converts product–supplier relations in both directions between file rows and conversion objects.
 * It also projects stored ItemRelacaoProdutoFornecedor entries into conversion objects. The
 * file-row mappers build their lists immediately, while the stored-entry mapper returns a deferred
 * sequence.
 */
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;
using System.Linq;
using System.Collections.Generic;

namespace TalriBex.FrameworkDfe.Projections.RelacoesProdutoFornecedor
{
    public static class RelacaoProdutoFornecedorProjection
    {
        public static IEnumerable<ItemRelacaoProdutoFornecedorArquivo> ProjectRelacaoProdutoFornecedorListConversaoAsModel(this IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> relacoes)
        {
            // Copies Cnpj, CodigoInterno, CodigoFornecedor and NomeFornecedor. No other fields of
            // the conversion row are carried over.
            return relacoes
                .Select(r => new ItemRelacaoProdutoFornecedorArquivo
                {
                    Cnpj = r.Cnpj,
                    CodigoInterno = r.CodigoInterno,
                    CodigoFornecedor = r.CodigoFornecedor,
                    NomeFornecedor = r.NomeFornecedor
                })
                .ToList();
        }

        public static IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> ProjectRelacaoProdutoFornecedorListModelAsConversao(this IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacaoProdutosFornecedor)
        {
            // Copies Cnpj, CodigoFornecedor, NomeProduto and NomeFornecedor. CodigoInterno stays
            // at its default here, unlike the filtered overload below.
            return relacaoProdutosFornecedor
                .Select(r => new ItemRelacaoProdutoFornecedorArquivoConversao
                {
                    Cnpj = r.Cnpj,
                    CodigoFornecedor = r.CodigoFornecedor,
                    NomeProduto = r.NomeProduto,
                    NomeFornecedor = r.NomeFornecedor
                })
                .ToList();
        }

        public static IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> ProjectRelacaoProdutoServicoListModelAsConversao(this IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacaoProdutosFornecedor, IEnumerable<string> codigosExistentes)
        {
            // Filters on CodigoFornecedor, not CodigoInterno, keeping rows whose supplier code is
            // in codigosExistentes. It then copies all five fields.
            return relacaoProdutosFornecedor
                .Where(r => codigosExistentes.Contains(r.CodigoFornecedor))
                .Select(r => new ItemRelacaoProdutoFornecedorArquivoConversao
                {
                    Cnpj = r.Cnpj,
                    CodigoFornecedor = r.CodigoFornecedor,
                    CodigoInterno = r.CodigoInterno,
                    NomeProduto = r.NomeProduto,
                    NomeFornecedor = r.NomeFornecedor
                })
                .ToList();
        }
        
        public static IEnumerable<ItemRelacaoProdutoFornecedorConversao> ProjectListModelAsConversao(this IEnumerable<ItemRelacaoProdutoFornecedor> relacoesProdutoFornecedor)
        {
            // There is no ToList here, so the Select is deferred. Each enumeration builds new
            // conversion objects, and any exception appears only when the result is iterated.
            return relacoesProdutoFornecedor.Select(ProjectModelAsConversao);
        }

        private static ItemRelacaoProdutoFornecedorConversao ProjectModelAsConversao(this ItemRelacaoProdutoFornecedor relacaoProdutoPessoa)
        {
            var relacaoProdutosFornecedor = new ItemRelacaoProdutoFornecedorConversao();
            // Copies the supplier product code, supplier Id and product/service Id. The last two
            // arguments are always zero.
            relacaoProdutosFornecedor.SetarItemRelacaoProdutoFornecedor(relacaoProdutoPessoa.CodigoProdutoFornecedor, relacaoProdutoPessoa.IdFornecedor, relacaoProdutoPessoa.IdProdutoServico, 0, 0);
            return relacaoProdutosFornecedor;
        }

    }
}
