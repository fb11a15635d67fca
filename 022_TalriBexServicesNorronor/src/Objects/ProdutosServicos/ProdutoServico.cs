/*
 * Turns one raw stock row into a product record, resolving group, unit and tax rows into numeric
 * ids through lookups supplied by the caller. The properties hold data only after
 * SetarProdutoEServico runs, since it is the only place that sets them. ProdutoServicoLista calls
 * it once per stock row. Group and unit lookups are keyed by uppercased text, federal taxes by the
 * stock row's controle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesNorronor.Types;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class ProdutoServico {
        public void SetarProdutoEServico(
            TEstoque estoque, ILookup<string, TGrupoEstoque> grupos, ILookup<string, TUnidadeMedida> medidas,
            ILookup<int, TributacaoFederal> tributacoesFederais, IEnumerable<TributacaoEstadual> tributacoesEstaduais) {
            Id = estoque.controle;
            DataInclusao = estoque.datahoracadastro;
            Ativo = estoque.Ativo;
            // A positive controle becomes the code as text, so 42 gives "42"; zero or a negative
            // value falls back to referencia.
            CodigoInterno = estoque.controle > 0 ? estoque.controle.ToString() : estoque.referencia;
            CodigoBarra = estoque.codbarras;
            Descricao = estoque.produto;
            Caracteristica = estoque.descricaocomplementar;
            Observacao = estoque.obs;
            // The group text is uppercased before lookup, so the lookup keys must be uppercase. A
            // missing key yields an empty ILookup sequence and therefore id 0.
            IdSubGrupo = estoque.grupo.IsNotNullOrEmpty() ? grupos[estoque.grupo.ToUpper()].FirstOrDefault()?.Controle ?? 0 : 0;
            // An empty unit goes straight to the "UN" entry. An unknown unit also falls back to
            // "UN", and if "UN" is missing too the id is 0.
            IdUnidadeMedida = estoque.unidade.IsNotNullOrEmpty() ? medidas[estoque.unidade.ToUpper()].FirstOrDefault()?.Controle ?? medidas["UN"].FirstOrDefault()?.Controle ?? 0 : medidas["UN"].FirstOrDefault()?.Controle ?? 0;
            // Takes the Id of the first federal record under this controle. The result is 0 when
            // there is none, or when that record's Id was never set through SetarId.
            IdTributacaoFederal = tributacoesFederais[estoque.controle].FirstOrDefault()?.Id ?? 0;
            // Linear search through every state group for the one whose Produtos contains this
            // controle. Each call costs roughly groups times products per group.
            IdTributacaoEstadual = tributacoesEstaduais.FirstOrDefault(t => t.Produtos.Contains(estoque.controle))?.Id ?? 0;
            Cest = estoque.cest;
            PrecoCusto = estoque.precocusto;
            CustoMedio = estoque.customedio;
            PrecoVenda = estoque.precovenda;
            // Both weights come from the single stored peso, so gross and net are always equal.
            PesoBruto = estoque.peso;
            PesoLiquido = estoque.peso;
            PercentualComissao = estoque.perccomissao;
            Ncm = estoque.ncm;
            // The stored text is matched against the enum's descriptions, and the helper's result
            // is cast back to the enum type.
            Iat = (Iat) HelperExtensions.GetEnumFromDescription<Iat>(estoque.iat);
            Ippt = (Ippt) HelperExtensions.GetEnumFromDescription<Ippt>(estoque.ippt);
            // A null, empty or whitespace-only code gives 0. Otherwise the unstripped original
            // text is passed to ToInt.
            TipoDoItem = estoque.codaplicacaoproduto.RemoverEspacosEmBranco().IsNullOrEmpty() ? 0 : estoque.codaplicacaoproduto.ToInt();
            QuantidadeMinima = estoque.qtdeminima;
            QuantidadeMaxima = estoque.qtdemaxima;
            Quantidade = estoque.qtdereal;
            DiasValidade = estoque.diasvalidadeproduto;
            // Must follow the DiasValidade assignment, because the validity type is derived from
            // it.
            SetarTipoValidade(DiasValidade);
            PercentualLimiteDesconto = estoque.percmaximodesconto;
            Pesavel = estoque.Pesavel;
        }

        /// <summary>
        /// More than 31 days gives Kit, so 45 gives Kit while 31 gives Normal.
        /// </summary>
        private void SetarTipoValidade(int dias) => TipoValidade = dias > 31 ? TipoValidade.Kit : TipoValidade.Normal;

        public int Id { get; private set; }
        public DateTime DataInclusao { get; private set; }
        public bool Ativo { get; private set; }
        public string CodigoInterno { get; private set; }
        public string CodigoBarra { get; private set; }
        public string Descricao { get; private set; }
        public string Caracteristica { get; private set; }
        public string Observacao { get; private set; }
        public bool Pesavel { get; private set; }

        public int IdSubGrupo { get; private set; }
        public int IdUnidadeMedida { get; private set; }
        public int IdTributacaoFederal { get; private set; }
        public int IdTributacaoEstadual { get; private set; }
        /// <summary>
        /// Never assigned anywhere, so it is always 0.
        /// </summary>
        public int IdTributacaoMunicipal { get; }
        public string Cest { get; private set; }
        public decimal PrecoCusto { get; private set; }
        public decimal CustoMedio { get; private set; }
        public decimal PrecoVenda { get; private set; }
        public string Ncm { get; private set; }
        public decimal PesoLiquido { get; private set; }
        public decimal PesoBruto { get; private set; }
        public decimal PercentualComissao { get; set; }
        public Iat Iat { get; private set; }
        public Ippt Ippt { get; private set; }
        public int TipoDoItem { get; private set; }
        public decimal QuantidadeMinima { get; set; }
        public decimal QuantidadeMaxima { get; set; }
        public decimal Quantidade { get; set; }
        public TipoValidade TipoValidade { get; private set; }
        public int DiasValidade { get; private set; }
        public decimal PercentualLimiteDesconto { get; private set; }
    }
}
