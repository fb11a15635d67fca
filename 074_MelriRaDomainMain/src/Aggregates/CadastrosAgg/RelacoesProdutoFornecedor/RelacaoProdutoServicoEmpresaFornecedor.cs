/*
 * Holds a supplier's item rows, which link its product codes to company products, and picks the
 * row that matches one line (Det) of an incoming electronic invoice. ObterItem narrows by supplier
 * code, then by unit, then by fiscal operation through the CFOP mapping, and finally falls back to
 * barcode or internal-code matches. PreencherTributacoesFederais passes federal tax data to each
 * row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor
{
    public class RelacaoProdutoServicoEmpresaFornecedor : RelacaoProdutoFornecedor
    {
        private readonly IEnumerable<ItemRelacaoProdutoServicoEmpresaFornecedor> _itens;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RelacaoProdutoServicoEmpresaFornecedor()
        {
        }

        public virtual IEnumerable<ItemRelacaoProdutoServicoEmpresaFornecedor> Itens
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _itens; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemRelacaoProdutoServicoEmpresaFornecedor ObterItem(Det det,
            IEnumerable<RelacaoDadosFornecedorEntrada> relacoesDadosFornecedorEntrada)
        {
            // The supplier code is the GTIN when it is present and not the literal "SEM GTIN";
            // otherwise it is the supplier's product code. For example, cEAN "" and cProd "A1"
            // give "A1".
            string codigoFornecedor =
                !string.IsNullOrEmpty(det.Prod.cEAN) && det.Prod.cEAN != "SEM GTIN"
                    ? det.Prod.cEAN
                    : det.Prod.cProd;

            // string.Equals is ordinal and case-sensitive, so codes must match exactly.
            var itensFiltrados = Itens.Where(x => x.CodigoFornecedor.Equals(codigoFornecedor)).ToListEmptyWhenNull();

            // A single code match is returned without further checks.
            if (itensFiltrados.Any() && itensFiltrados.Count == 1)
            {
                return itensFiltrados.FirstOrDefault();
            }

            // When several rows share the code, units are compared case-insensitively, and rows
            // with no unit are skipped by the == true test.
            var itensPorUnidadeMedida = itensFiltrados.Where(
                    x => x.UnidadeMedidaFornecedor?.ToLower().Equals(det.Prod.uCom.ToLower()) == true)
                .ToListEmptyWhenNull();

            // Only a unique unit match is accepted; two or more rows with the same unit fall
            // through to the fiscal-operation check.
            if (itensPorUnidadeMedida.Any() && itensPorUnidadeMedida.Count == 1)
            {
                return itensPorUnidadeMedida.FirstOrDefault();
            }

            if (itensFiltrados.Any())
            {
                // Takes the first mapping whose supplier CFOP equals the line's CFOP.
                var relacaoDadosFornecedorEntrada =
                    relacoesDadosFornecedorEntrada.FirstOrDefault(
                        x => x.CfopFornecedor.Codigo.Equals(det.Prod.CFOP));

                // Picks the first candidate whose fiscal operation is that mapping's inbound
                // operation.
                var itemOperacaoFiscalIgual = itensFiltrados.FirstOrDefault(
                    x => x.OperacaoFiscal.Id.Equals(relacaoDadosFornecedorEntrada?.OperacaoFiscalEntrada?.Id));

                if (HelperObject.IsNotNull(itemOperacaoFiscalIgual))
                {
                    return itemOperacaoFiscalIgual;
                }
            }

            // If code matches exist but no tie-break settled them, the first code match is used.
            if (itensFiltrados.Any())
            {
                return itensFiltrados.FirstOrDefault();
            }

            // With no code match, all rows are scanned for a barcode equal to the GTIN, an
            // internal code equal to cProd, or a supplier code equal to cProd. Null is returned if
            // none match.
            return Itens.FirstOrDefault(item =>
            {
                if (item.ProdutoServicoEmpresa is ProdutoEmpresa)
                {
                    var produtoEmpresa = HelperObject.To<ProdutoEmpresa>(item.ProdutoServicoEmpresa);
                    var produto = HelperObject.To<Produto>(produtoEmpresa.ProdutoServico);

                    if (produto.CodigoBarras == det.Prod.cEAN)
                    {
                        return true;
                    }
                }

                if (HelperObject.To<IProdutoServicoEmpresa>(item.ProdutoServicoEmpresa).ProdutoServico.CodigoInterno == det.Prod.cProd)
                {
                    return true;
                }

                return item.CodigoFornecedor == det.Prod.cProd;
            });
        }

        /// <summary>
        /// Each row resolves its own federal taxation from the supplied list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherTributacoesFederais(IEnumerable<TributacaoFederal> tributacoesFederais)
        {
            foreach (var item in Itens)
            {
                item.PreencherTributacaoFederal(tributacoesFederais);
            }
        }
    }
}
