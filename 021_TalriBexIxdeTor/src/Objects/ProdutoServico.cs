/*
 * Maps one Estoque stock record into a product or service entry, resolving its group, unit of
 * measure and federal and state tax ids through lookups passed in by the caller.
 * SetarProdutoEServico is where most properties get their values, so a new instance holds only
 * defaults until it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.IxdeTor.Types;

namespace TalriBex.IxdeTor.Objects
{
    public class ProdutoServico
    {
        public int Id { get; private set; }
        public DateTime DataInclusao { get; private set; }
        public bool Ativo { get; private set; }
        public string CodigoInterno { get; private set; }
        public string CodigoBarra { get; private set; }
        public string Descricao { get; private set; }
        public string Localizacao { get; private set; }
        public string Observacao { get; private set; }
        /// <summary>
        /// Pesavel has no backing value and is false for every item.
        /// </summary>
        public bool Pesavel { get { return false; } }
        public int IdSubGrupo { get; private set; }
        public int IdUnidadeMedida { get; private set; }
        public int IdTributacaoFederal { get; private set; }
        public int IdTributacaoEstadual { get; private set; }
        public int IdTributacaoMunicipal { get; }
        public string Cest { get; private set; }
        public decimal PrecoCusto { get; private set; }
        public decimal PrecoVenda { get; private set; }
        public string Ncm { get; private set; }
        public decimal PesoLiquido { get; private set; }
        public decimal PesoBruto { get; private set; }
        /// <summary>
        /// PercentualComissao, QuantidadeMinima and Quantidade keep public setters, so callers can
        /// change them after mapping.
        /// </summary>
        public decimal PercentualComissao { get; set; }
        public string Fci { get; private set; }
        public Iat Iat { get; private set; }
        public Ippt Ippt { get; private set; }
        public int TipoDoItem { get; private set; }
        public decimal QuantidadeMinima { get; set; }
        public decimal Quantidade { get; set; }

        public void SetarProdutoEServico(Estoque estoque,
                                         ILookup<string, Grupo> grupos,
                                         ILookup<string, Medida> medidas,
                                         ILookup<int, TributacaoFederal> tributacoesFederais,
                                         IEnumerable<TributacaoEstadual> tributacoesEstaduais)
        {
            this.Id = estoque.Registro.ToInt();
            this.DataInclusao = estoque.Dat_Inicio;
            // A null Ativo counts as active; otherwise the stored flag is inverted, so a stored
            // true yields an inactive item.
            this.Ativo = estoque.Ativo == null ? true : !estoque.Ativo.Value;
            // A code made only of digits goes through ToInt and back to text, so a value such as
            // 000123 comes out in the integer form ToInt gives.
            this.CodigoInterno = estoque.Codigo.All(char.IsDigit) ? estoque.Codigo.ToInt().ToString() : estoque.Codigo;
            this.CodigoBarra = estoque.Referencia;
            this.Descricao = estoque.Descricao;
            this.Localizacao = estoque.Local;
            this.Observacao = estoque.Obs;
            // An ILookup indexer returns an empty sequence for an unknown key, so a missing name
            // makes FirstOrDefault yield null and the id falls back to 0; with duplicate names the
            // first group wins.
            this.IdSubGrupo = estoque.Nome.IsNotNullOrEmpty() ? (grupos[estoque.Nome.ToUpper()].FirstOrDefault()?.Registro ?? "0").ToInt() : 0;
            this.IdUnidadeMedida = estoque.Medida.IsNotNullOrEmpty() ? (medidas[estoque.Medida.ToUpper()].FirstOrDefault()?.Registro ?? "0").ToInt() : 0;
            this.IdTributacaoFederal = tributacoesFederais[estoque.Registro.ToInt()].FirstOrDefault()?.Id ?? 0;
            // Each call scans the state taxations in order and takes the first whose Produtos
            // contains this item's Registro, or 0 when none does.
            this.IdTributacaoEstadual = tributacoesEstaduais.FirstOrDefault(t => t.Produtos.Contains(estoque.Registro.ToInt()))?.Id ?? 0;
            this.Cest = estoque.Cest;
            this.PrecoCusto = estoque.CustoCompr.ToDecimal();
            this.PrecoVenda = estoque.Preco.ToDecimal();
            this.PesoBruto = estoque.Peso.ToDecimal();
            // Gross and net weight both come from the single Peso value.
            this.PesoLiquido = estoque.Peso.ToDecimal();
            this.PercentualComissao = estoque.Comissao.ToDecimal();
            this.Ncm = estoque.Cf;
            this.Fci = estoque.Fci;
            this.Iat = (Iat)estoque.Iat.GetEnumFromDescription<Iat>();
            this.Ippt = (Ippt)estoque.Ippt.GetEnumFromDescription<Ippt>();
            // A Tipo_Item that is empty or only whitespace maps to 0 instead of being parsed.
            this.TipoDoItem = estoque.Tipo_Item.RemoverEspacosEmBranco().IsNullOrEmpty() ? 0 : estoque.Tipo_Item.ToInt();
            this.QuantidadeMinima = estoque.Qtd_Minim.ToDecimal();
            this.Quantidade = estoque.Qtd_Atual.ToDecimal();
        }
    }
}
