/*
 * Converts stock records and service records into one list of ProdutoServico items with sequential
 * ids. ProdutoServicoLista holds the lookups for groups, units and federal and state taxation.
 * AdicionarProdutosEServicos builds one item per stock record through SetarProdutoEServico, then
 * one per service through SetarProdutoServico. One counter, passed by ref, numbers both kinds, so
 * services continue after the products. Services get generated numeric internal codes that start
 * above the highest all-digit product code, and any failure stops the run with an exception naming
 * the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServiceRalnora.Types;

namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class ProdutoServico
    {
        /// <summary>
        /// Increments the caller's counter before using it, so a counter starting at 0 gives ids 1,
        /// 2, 3 and the caller sees the last id handed out.
        /// </summary>
        public ProdutoServico(ref int id)
        {
            id += 1;
            Id = id;
            TipoProdutoServico = new TipoProdutoEServico();
        }

        /// <summary>
        /// Fills the item as a service, with a code supplied by the caller instead of one taken
        /// from the record.
        /// </summary>
        public void SetarProdutoServico(string codigoInterno, SerServicos servico, ILookup<string, UnidadeDeMedida> medidas)
        {
            TipoProdutoServico.SetarTipoServico(true);
            CodigoInterno = codigoInterno;
            DataInclusao = DateTime.Now;
            Ativo = true;
            Descricao = servico.Servico;
            CodigoAtividade = servico.CodAti.ToInt();
            // An empty Und_Nota uses the "UN" unit. Otherwise the upper-cased unit is looked up
            // and falls back to "UN" when absent. A missing key in an ILookup yields an empty
            // sequence, so the result is 0 when neither unit exists.
            IdUnidadeMedida = !servico.Und_Nota.IsNotNullOrEmpty() ? medidas["UN"].FirstOrDefault()?.Id ?? 0 : medidas[servico.Und_Nota.ToUpper()].FirstOrDefault()?.Id ?? (medidas["UN"].FirstOrDefault()?.Id ?? 0);
            PrecoVenda = servico.Preco_Uni.ToDecimal();
        }

        /// <summary>
        /// Fills the item as a product from a stock record, resolving group, unit and taxation ids
        /// through the lookups passed in. Any entry that is not found resolves to 0.
        /// </summary>
        public void SetarProdutoEServico(Estoque estoque, ILookup<string, Grupos> grupos, ILookup<string, UnidadeDeMedida> medidas, ILookup<string, TributacaoFederal> tributacoesFederais, IEnumerable<TributacaoEstadual> tributacoesEstaduais)
        {
            TipoProdutoServico.SetarTipoProduto(true);
            DataInclusao = estoque.Data_Cadastro;
            // Any status starting with "I" marks the product inactive, and every other status
            // marks it active.
            Ativo = !estoque.Situacao.StartsWith("I");
            // All-digit codes are parsed and reprinted, which drops leading zeros, so "00042"
            // becomes "42". RelacaoProdutoFornecedorLista applies the same rule so its lookups
            // match these codes.
            CodigoInterno = estoque.Codigo.All(char.IsDigit) ? estoque.Codigo.ToInt().ToString() : estoque.Codigo;
            CodigoBarra = estoque.Barras;
            Descricao = estoque.Descricao;
            Caracteristica = estoque.Caracteristicas;
            Observacao = estoque.Observacoes;
            IdSubGrupo = !estoque.Grupo.IsNotNullOrEmpty() ? 0 : grupos[estoque.Grupo.ToUpper()].FirstOrDefault()?.Id ?? 0;
            IdUnidadeMedida = !estoque.Und.IsNotNullOrEmpty() ? medidas["UN"].FirstOrDefault()?.Id ?? 0 : medidas[estoque.Und.ToUpper()].FirstOrDefault()?.Id ?? (medidas["UN"].FirstOrDefault()?.Id ?? 0);
            // Federal taxation is keyed by the raw stock code, not by the normalized
            // CodigoInterno.
            IdTributacaoFederal = tributacoesFederais[estoque.Codigo].FirstOrDefault()?.Id ?? 0;
            // Takes the first state taxation whose product list contains the raw code. This is a
            // linear scan over all entries for each product.
            IdTributacaoEstadual = tributacoesEstaduais.FirstOrDefault(t => t.Produtos.Contains(estoque.Codigo))?.Id ?? 0;
            Cest = estoque.Cest?.Codigo;
            // Zero or negative prices are stored as zero.
            PrecoCusto = estoque.Preco_Custo > 0 ? estoque.Preco_Custo.ToDecimal() : decimal.Zero;
            PrecoVenda = estoque.Preco_Venda > 0 ? estoque.Preco_Venda.ToDecimal() : decimal.Zero;
            // Gross and net weight both come from the same Peso field.
            PesoBruto = estoque.Peso.ToDecimal();
            PesoLiquido = estoque.Peso.ToDecimal();
            PercentualComissao = estoque.Comissao.ToDecimal();
            Ncm = estoque.Cod_Ncm;
            Fci = estoque.Cod_Fci;
            Iat = Iat.Truncamento;
            // Only "T", in any case, maps to Terceiro, and every other value maps to Produzido.
            Ippt = estoque.Ippt.ToUpper() == "T" ? Ippt.Terceiro : Ippt.Produzido;
            // Strips accents, letters, special characters and whitespace from Tipo_Item, keeping
            // the digits. If nothing is left, the type is 0. Otherwise the cleaned text is parsed,
            // so "04" becomes 4.
            TipoDoItem = estoque.Tipo_Item.RemoverAcentos()
                                .RemoverLetras()
                                .RetirarCaracterEspecial()
                                .RemoverEspacosEmBranco()
                                .IsNullOrEmpty() ? 0 : estoque.Tipo_Item.RemoverAcentos()
                                                          .RemoverLetras()
                                                          .RetirarCaracterEspecial()
                                                          .RemoverEspacosEmBranco()
                                                          .ToInt();
            Quantidade = estoque.Qtd.ToDecimal();
        }

        public int Id { get; }
        public TipoProdutoEServico TipoProdutoServico { get; private set; }
        public DateTime DataInclusao { get; private set; }
        public bool Ativo { get; private set; }
        public string CodigoInterno { get; private set; }
        public string CodigoBarra { get; private set; }
        public string Descricao { get; private set; }
        public string Caracteristica { get; private set; }
        public string Observacao { get; private set; }
        public bool Pesavel => false;
        public int IdSubGrupo { get; private set; }
        public int IdUnidadeMedida { get; private set; }
        public int IdTributacaoFederal { get; private set; }
        public int IdTributacaoEstadual { get; private set; }
        public string Cest { get; private set; }
        public decimal PrecoCusto { get; private set; }
        public decimal PrecoVenda { get; private set; }
        public string Ncm { get; private set; }
        public int CodigoAtividade { get; private set; }
        public decimal PesoLiquido { get; private set; }
        public decimal PesoBruto { get; private set; }
        public decimal PercentualComissao { get; set; }
        public string Fci { get; private set; }
        public Iat Iat { get; private set; }
        public Ippt Ippt { get; private set; }
        public int TipoDoItem { get; private set; }
        public decimal Quantidade { get; private set; }
    }

    public class ProdutoServicoLista
    {
        /// <summary>
        /// These lookups are supplied once and shared by every item built in
        /// AdicionarProdutosEServicos.
        /// </summary>
        private readonly ILookup<string, TributacaoFederal> _tributacoesFederais;
        private readonly IEnumerable<TributacaoEstadual> _tributacoesEstaduais;
        private readonly ILookup<string, UnidadeDeMedida> _unidadesMedidas;
        private readonly ILookup<string, Grupos> _grupos;

        public ProdutoServicoLista(ILookup<string, TributacaoFederal> tributacoesFederais, IEnumerable<TributacaoEstadual> tributacoesEstaduais, ILookup<string, UnidadeDeMedida> unidadesMedidas, ILookup<string, Grupos> grupos)
        {
            ProdutosServicos = new List<ProdutoServico>();
            _tributacoesFederais = tributacoesFederais;
            _tributacoesEstaduais = tributacoesEstaduais;
            _unidadesMedidas = unidadesMedidas;
            _grupos = grupos;
        }

        /// <summary>
        /// Products are processed first because the service codes depend on the product codes
        /// already in the list.
        /// </summary>
        public void AdicionarProdutosEServicos(IEnumerable<Estoque> estoques, IEnumerable<SerServicos> servicos)
        {
            // The counter is local, so numbering restarts at 1 on each call.
            var id = 0;
            foreach (var estoque in estoques)
            {
                try
                {
                    var produtoServico = new ProdutoServico(ref id);
                    produtoServico.SetarProdutoEServico(estoque, _grupos, _unidadesMedidas, _tributacoesFederais, _tributacoesEstaduais);
                    ProdutosServicos.Add(produtoServico);
                }
                catch (Exception ex)
                {
                    // Rethrows with the product description prepended to the message, which ends
                    // the call at the first failing record.
                    throw new Exception($"Produto {estoque.Descricao}: {ex.Message}");
                }
            }

            // Takes the largest all-digit product code as the base, or 0 if there is none. For
            // example, codes "42", "ABC" and "7" give 42, so services become "43", "44" and so on.
            var proximoCodigo = ProdutosServicos.Any(p => p.CodigoInterno.All(char.IsDigit)) ? ProdutosServicos.Where(p => p.CodigoInterno.All(char.IsDigit)).Max(p => p.CodigoInterno.ToInt()) : 0;
            foreach (var servico in servicos)
            {
                try
                {
                    proximoCodigo += 1;
                    var produtoServico = new ProdutoServico(ref id);
                    produtoServico.SetarProdutoServico(proximoCodigo.ToString(), servico, _unidadesMedidas);
                    ProdutosServicos.Add(produtoServico);
                }
                catch (Exception ex)
                {
                    throw new Exception($"Serviço {servico.Servico}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Holds products in input order, followed by services in input order.
        /// </summary>
        public IList<ProdutoServico> ProdutosServicos { get; }
    }
}
