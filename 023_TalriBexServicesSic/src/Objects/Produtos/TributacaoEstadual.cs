/*
 * Derives state tax settings from products. TributacaoEstadualLista groups products that share
 * Pro_aliquota, Pro_csosn and CodigoCfop, and turns each group into a TributacaoEstadual holding
 * one PercentualEstadual and the Pro_seqinterna of its members. The work runs in the constructor,
 * so the list is complete as soon as the object exists. PercentualEstadual reads the company's UF
 * code and tax regime from the static InformacaoPadrao, so those values must be set before a list
 * is built.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.ServicesSic.Objects.Produtos
{
    public class TributacaoEstadualLista
    {
        private readonly IEnumerable<Produto> _produtos;

        public TributacaoEstadualLista(IEnumerable<Produto> produtos)
        {
            _produtos = produtos;
            GerarTributacoesEstaduais();
        }

        private void GerarTributacoesEstaduais()
        {
            TributacoesEstaduais = new List<TributacaoEstadual>();

            // The anonymous-type key compares all three values, so products that differ in any one
            // of them land in separate groups; groups come out in order of first appearance.
            var produtosAgrupados = _produtos.GroupBy(produto => new { produto.Pro_aliquota, produto.Pro_csosn, produto.CodigoCfop });
            // Ids run 1, 2, 3 in group order. For example, products A and B with rate 18, code 102
            // and CFOP 5102, and product C with rate 0, give two entries: Id 1 holding A and B,
            // and Id 2 holding C.
            var Id = 1;
            foreach (var produtos in produtosAgrupados)
            {
                // A positive rate gets a 100 percent calculation base and a zero rate gets 0; the
                // MVA is always zero here.
                var percentual = new PercentualEstadual(InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada,
                                                        TipoCalculo.INICIALIZACAO,
                                                        produtos.Key.Pro_csosn,
                                                        produtos.Key.Pro_aliquota > decimal.Zero ? 100 : 0,
                                                        produtos.Key.Pro_aliquota,
                                                        decimal.Zero);
                var tributacoesEstaduais = new TributacaoEstadual(Id,
                                                                  produtos.Key.Pro_csosn,
                                                                  produtos.Key.CodigoCfop,
                                                                  new List<PercentualEstadual>() { percentual },
                                                                  produtos.Select(x => x.Pro_seqinterna).ToList());
                TributacoesEstaduais.Add(tributacoesEstaduais);

                Id++;
            }
        }

        #region [ Propriedades ]

        /// <summary>
        /// A new list is created on each generation, and the public setter lets callers replace it
        /// later.
        /// </summary>
        public IList<TributacaoEstadual> TributacoesEstaduais { get; set; }

        #endregion
    }

    public class TributacaoEstadual
    {
        #region [ Construtores ]

        public TributacaoEstadual(int id, 
                                  int codigoCst, 
                                  int cfop, 
                                  IEnumerable<PercentualEstadual> percentuais, 
                                  IEnumerable<int> produtos)
        {
            Id = id;
            // With id 1, code 102 and CFOP 5102, this gives Tributação Estadual - 1 (102) - CFOP
            // 5102.
            Descricao = $"Tributação Estadual - {Id} ({codigoCst}) - CFOP {cfop}";
            Cfop = cfop;
            Percentuais = percentuais;
            // Product sequence numbers that ProdutoServico searches to find its taxation Id.
            Produtos = produtos;
        }

        #endregion

        #region [ Propriedades ]

        public int Id { get; }
        public string Descricao { get; }
        public int Cfop { get; }
        public IEnumerable<PercentualEstadual> Percentuais { get; }
        public IEnumerable<int> Produtos { get; }

        #endregion
    }

    public class PercentualEstadual
    {
        #region [ Construtores ]

        public PercentualEstadual(int ufCodigoIbge,
                                  TipoCalculo tipoCalculo,
                                  int codigoSituacaoTributaria,
                                  decimal percentualBaseDeCalculo,
                                  decimal percentual,
                                  decimal mva)
        {
            UfCodigoIbge = ufCodigoIbge;
            TipoCalculo = tipoCalculo;
            CodigoSituacaoTributaria = codigoSituacaoTributaria;
            // Origin is fixed at 0 whatever arguments are passed.
            OrigemMercadoria = 0;
            PercentualBaseDeCalculo = percentualBaseDeCalculo;
            Percentual = percentual;
            // Copies the rate only when the selected company's regime equals 1, so a rate of 3
            // gives 3 there and 0 otherwise. The value is taken at construction, and later regime
            // changes do not update existing objects unless the public setter is used.
            PercentualCreditoSimplesNacional = InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? percentual : decimal.Zero;
            Mva = mva;
        }

        #endregion

        #region [ Propriedades ]

        public int UfCodigoIbge { get; }
        public TipoCalculo TipoCalculo { get; }
        /// <summary>
        /// Both modalities are constant and do not depend on constructor arguments.
        /// </summary>
        public ModalidadeBaseCalculo ModalidadeBaseCalculo => ModalidadeBaseCalculo.MARGEM_VALOR_AGREGADO;
        public ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt => ModalidadeBaseCalculoSt.PERCENTUAL_MARGEM_VALOR_ADICIONADO;
        public int CodigoSituacaoTributaria { get; }
        public int OrigemMercadoria { get; }
        public decimal PercentualBaseDeCalculo { get; }
        public decimal Percentual { get; }
        public decimal PercentualCreditoSimplesNacional { get; set; }
        public decimal Mva { get; }

        #endregion
    }
}
