/*
 * Groups stock rows by ICMS rate, CSOSN and parsed CFOP, and creates one state tax group per
 * distinct combination. Groups are numbered from 1 in grouping order. Each carries a single rate
 * entry for the selected company's state. All of this runs inside the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TributacaoEstadualLista {
        private readonly IEnumerable<TEstoque> _estoques;

        public TributacaoEstadualLista(IEnumerable<TEstoque> estoques) {
            _estoques = estoques;
            GerarTributacoesEstaduais();
        }

        private void GerarTributacoesEstaduais() {
            TributacoesEstaduais = new List<TributacaoEstadual>();
            // Anonymous-type keys compare by value, so rows agreeing on all three fields share one
            // group.
            var grupos = _estoques.GroupBy(produto => new {produto.aliquotaicmsecf, produto.csosn, produto.Cfop});
            var count = 1;
            foreach (var grupo in grupos) {
                var percentual = new PercentualEstadual(InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada,
                    TipoCalculo.NormalTributavam,
                    grupo.Key.csosn.ToInt(),
                    grupo.Key.aliquotaicmsecf > 0 ? 100 : 0,
                    grupo.Key.aliquotaicmsecf, 0);
                var tributacao = new TributacaoEstadual(count, grupo.Key.csosn.ToInt(), grupo.Key.Cfop,
                    new List<PercentualEstadual> {percentual}, grupo.Select(x => x.controle).ToList());
                TributacoesEstaduais.Add(tributacao);
                count++;
            }
        }

        public IList<TributacaoEstadual> TributacoesEstaduais { get; set; }
    }
}
