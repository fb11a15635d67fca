/*
 * Catalogue entry for a product that wraps a ProdutoLocal built from the same selector and company
 * product. Selling is delegated to that wrapped product, so product-specific behaviour such as
 * stock, printer, components and notes lives in ProdutoLocal.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Restaurante;
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ProdutoCatalogoLocal : ProdutoServicoCatalogoLocal
    {
        /// <summary>
        /// Built once in the constructor and used by Vender.
        /// </summary>
        public readonly ProdutoLocal ProdutoLocal;

        public ProdutoCatalogoLocal(Seletor<IPainel> seletor, ProdutoServicoEmpresa produtoServicoEmpresa,
            bool permitirEstoqueNegativo, Impressora impressora, IEnumerable<ComponenteBase> componentes,
            IEnumerable<ObservacaoViewModel> observacoes, decimal valorDescontarBeneficio, string descricaoMenuRapido, decimal valorItemMaiorValor, bool venderComValorZerado,
            decimal quantidadeImprimirAmbienteProducao,
            bool itemBase) : base(seletor, produtoServicoEmpresa)
        {
            // The cast yields null when the company item is not a ProdutoEmpresa; an empty string
            // is passed as the third argument.
            ProdutoLocal = new ProdutoLocal(seletor, produtoServicoEmpresa as ProdutoEmpresa, string.Empty, permitirEstoqueNegativo,
                impressora, componentes, observacoes, valorDescontarBeneficio, descricaoMenuRapido, valorItemMaiorValor, venderComValorZerado, quantidadeImprimirAmbienteProducao, itemBase);
        }

        /// <summary>
        /// The capturouPeso argument is ignored: the wrapped product is always told that no weight
        /// was captured.
        /// </summary>
        public override void Vender(decimal quantidade, bool capturouPeso = false)
        {
            ProdutoLocal.Vender(quantidade, false);
        }
    }
}
