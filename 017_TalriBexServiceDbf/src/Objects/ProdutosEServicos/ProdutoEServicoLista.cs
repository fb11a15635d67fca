/*
 * Builds ProdutoEServicoCompleto records from source items, numbers them through one counter, and
 * collects them in ProdutoEServicos, which starts empty and only grows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceDbf.Objects.ProdutosEServicos
{
    public class ProdutoEServicoLista
    {
        public ProdutoEServicoLista()
        {
            ProdutoEServicos = new List<ProdutoEServicoCompleto>();
        }

        public void AdicionarProdutosEServicos(IEnumerable<ProdutoEServico> produtosEServicos, IEnumerable<SubGrupoCompleto> subGrupos,
                                               IEnumerable<Marca> marcas, IEnumerable<UnidadeDeMedida> unidadesDeMedida,
                                               IEnumerable<KeyValuePair<string, int>> tributacoesEstaduais)
        {
            // Restarts at 0 on every call, so records from separate calls can share ids.
            int id = 0;
            // Items without a CodigoInterno or Descricao are skipped and use no id.
            foreach (var produtoEServico in produtosEServicos.Where(p => p.CodigoInterno.IsNotNullOrEmpty() && p.Descricao.IsNotNullOrEmpty()))
            {
                try
                {
                    var produtoEServicoEmpresa = new ProdutoEServicoCompleto();

                    // The record is added only after SetarProdutoEServico returns, so a failing
                    // item never enters the list.
                    produtoEServicoEmpresa.SetarProdutoEServico(ref id, subGrupos, unidadesDeMedida, marcas, tributacoesEstaduais, produtoEServico);
                    ProdutoEServicos.Add(produtoEServicoEmpresa);
                }
                catch (Exception excecao)
                {
                    // Logs the source item, then rethrows with its CodigoInterno appended. Items
                    // added before the failure stay in ProdutoEServicos, and later items are not
                    // processed.
                    ErrorInfo.GerarLog(produtoEServico);
                    throw new Exception($"{excecao.Message} - Código Produto/Serviço - {produtoEServico.CodigoInterno}",
                        excecao.InnerException);
                }
            }
        }

        public IList<ProdutoEServicoCompleto> ProdutoEServicos { get; }
    }
}
