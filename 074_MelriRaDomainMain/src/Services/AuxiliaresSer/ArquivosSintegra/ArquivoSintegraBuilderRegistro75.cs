/*
 * Fills a SINTEGRA Registro10 with one Registro75 for each product or service reference that lacks
 * one. Init stores a lookup delegate that turns reference strings into ProdutoServicoEmpresa
 * objects. Build passes it the missing references and builds each record in parallel from the
 * item's NCM, description, unit and IPI rate, adding barcode and ICMS percentages for products.
 * Each record is then added to the shared Registro10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public class ArquivoSintegraBuilderRegistro75
    {
        /// <summary>
        /// Lookup that Build calls once with the reference strings that still lack a record; only
        /// Init sets it.
        /// </summary>
        private readonly Func<IEnumerable<string>, IEnumerable<ProdutoServicoEmpresa>> _obterProdutosServicoEmpresa;
        
        private ArquivoSintegraBuilderRegistro75(Func<IEnumerable<string>, IEnumerable<ProdutoServicoEmpresa>> obterProdutosServicoEmpresa)
        {
            _obterProdutosServicoEmpresa = obterProdutosServicoEmpresa;
        }

        public ArquivoSintegraBuilderRegistro75()
        {
        }
        
        public static ArquivoSintegraBuilderRegistro75 Init(Func<IEnumerable<string>, IEnumerable<ProdutoServicoEmpresa>> obterProdutosServicoEmpresa)
        {
            return new ArquivoSintegraBuilderRegistro75(obterProdutosServicoEmpresa);
        }
        
        public virtual void Build(SintegraDefault sintegra)
        {
           // These are the Ids of records already present. Except drops them and also removes
           // duplicates, so references {A, B, A} with an existing record for A leave only {B}.
           var produtoServicoEmpresaReferencias = sintegra.Registro10.Registro75.Select(x => x.Id);
           var lista = sintegra.Registro10.ProdutoServicoEmpresaReferencias.Except(produtoServicoEmpresaReferencias).ToList();

           // Items are handled concurrently, so records reach the Registro10 in no fixed order.
           Parallel.ForEach(_obterProdutosServicoEmpresa(lista), produtoServicoEmpresa =>
           {
               IRegistro75 registro75 = sintegra.Registro10.CriarRegistro75();

               registro75.CodigoNcm = produtoServicoEmpresa.NcmNbs.Codigo;
               registro75.Descricao = produtoServicoEmpresa.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis();
               registro75.UnidadeDeMedidaDeComercializacao = produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla;
               // If the IPI output setting is not seen as IIPITributado, the ?. yields null and
               // the rate falls back to 0.
               registro75.AliquotaDoIpi = HelperObject.To<IIPITributado>(produtoServicoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida)?.PercentualIpi ?? 0.0M;

               // Barcode and ICMS fields are filled only for products; services keep what
               // CriarRegistro75 set.
               if (produtoServicoEmpresa is ProdutoEmpresa)
               {
                   var produtoEmpresa = (ProdutoEmpresa)produtoServicoEmpresa;

                   registro75.CodigoDeBarra = produtoEmpresa.Produto.CodigoBarras;

                   var percentual = (Percentual) produtoEmpresa.TributacaoEstadual.ObterPercentualNaoContribuinte();
                   registro75.AliquotaDoIcms = HelperObject.To<IPercentualTributado>(percentual)?.PercentualIcms ?? 0.0M;
                   registro75.PercentualReducaoBaseCalculoIcms = HelperObject.To<IPercentualReducaoBaseCalculo>(percentual)?.PercentualReducaoBaseCalculo ?? 0.0M;
                   registro75.PercentualBaseCalculoIcmsSubstituicaoTributaria = HelperObject.To<IPercentualSubstituicaoTributaria>(percentual)?.PercentualBaseCalculoSt ?? 0.0M;
               }

               registro75.CodigoDoProdutoOuServico = produtoServicoEmpresa.ProdutoServico.CodigoInterno;

               // A later Build compares this string with the references, so its format decides
               // whether the item is skipped next time.
               registro75.Id = produtoServicoEmpresa.Id.ToString();
               registro75.DataInicial = sintegra.Registro10.DataInicial;
               registro75.DataFinal = sintegra.Registro10.DataFinal;


               sintegra.Registro10.AdicionarRegistro75(registro75);

           });
        }
    }
}
