/*
 * Builds a read-only movement record from either a sale (Vendas) or a purchase (Compras) row,
 * copying header fields, converting text amounts to decimals and wrapping the related people in
 * history objects. Callers pass lookups keyed by product code, federal tax id and movement id.
 * Items whose product code has no match in the product lookup are dropped, and the first matching
 * federal tax entry supplies the IPI data handed to MovimentacaoItem. The sale constructor derives
 * origin, direction, nature of operation, payment species and change from the row. The purchase
 * constructor fixes these to purchase, entry, normal purpose and code 10.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Objects.Movimentacoes.Referenciadas;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class Movimentacao
    {
        /// <summary>
        /// Sale constructor: pessoa is always wrapped, while vendedor and transportadora may be
        /// null and then leave their properties null.
        /// </summary>
        public Movimentacao(Vendas venda, Pessoa pessoa, Pessoa vendedor, Pessoa transportadora, ILookup<int, Pessoa> tecnicos, ILookup<string, ProdutoServico> produtosServicos, ILookup<int, TributacaoFederal> tributacoesFederais, ILookup<int, PagarReceber> pagamentosRecebimentos)
        {

            Id = venda.Id;
            Numero = venda.Nota;
            DataHoraEmissao = venda.Data_Emissao;
            DataHoraEfetivacao = venda.Data_Emissao;
            // Model "55" gives SaidaNFe when Saida is set and EntradaNfe otherwise; any other
            // model gives SaidaNFCe whatever Saida holds.
            Origem = (venda.Modelo == "55" ? (venda.Saida.IsNotNull() ? OrigemMovimentacao.SaidaNFe : OrigemMovimentacao.EntradaNfe) : OrigemMovimentacao.SaidaNFCe);

            // Freight code: a null or blank stored code becomes "1" when the items' Valor_Frete
            // sum is above zero, else "9". A stored "9" is overridden to "1" when freight exists;
            // any other stored code is kept. Example: blank code with item freights 10 and 5 gives
            // "1"; stored "0" with freight 15 stays "0". IsNullOrEmpty runs first, so Trim is
            // never called on null.
            var frete = venda.Frete_Conta_1.IsNullOrEmpty() || venda.Frete_Conta_1.Trim().IsNullOrEmpty() ? venda.ItensProdutos.Sum(c => c.Valor_Frete) > 0 ? "1" : "9" :
                venda.ItensProdutos.Sum(c => c.Valor_Frete) > 0 && venda.Frete_Conta_1 == "9" ? "1" : venda.Frete_Conta_1;

            // The numeric code is cast straight to the enum, with no check that the value is a
            // defined member.
            ModalidadeFrete = (ModalidadeFrete)frete.ToInt();
            Modelo = venda.Modelo;
            Serie = venda.Serie;
            DataHoraSaidaEntrada = venda.Data_Hora_Saida;

            ChaveAcesso = venda.Nfe_Chave;
            TipoMovimento = venda.Saida.IsNotNull() ? TipoMovimento.Saida : TipoMovimento.Entrada;
            // Both natureza lookups are told whether a referenced note exists, so they can pick a
            // different purpose or code for it.
            FinalidadeNota = NaturezaOperacao.ObterFinalidadeNota(venda.Natureza, venda.Referenciada.IsNotNull());
            CodigoNaturezaOperacao = NaturezaOperacao.ObterCodigoNaturezaOperacao(venda.Natureza, TipoMovimento, venda.Referenciada.IsNotNull());

            Pessoa = new PessoaHistorico(pessoa);

            if (vendedor.IsNotNull())
                Vendedor = new PessoaHistorico(vendedor);

            if (transportadora.IsNotNull())
            {
                Transportadora = new PessoaHistorico(transportadora);

                // A vehicle is only recorded when there is a carrier and the plate is non-empty.
                if (venda.Placa.IsNotNullOrEmpty())
                    VeiculoTransportadora = new VeiculoHistorico(venda.Uf_Placa, venda.Rntrc, venda.Placa);
                // A volume is built when any of species, brand or number is present. Quantity and
                // weights go through ApenasNumerosZerado before numeric conversion.
                if (venda.Especie.IsNotNullOrEmpty() || venda.Marca.IsNotNullOrEmpty() || venda.Numero.IsNotNullOrEmpty())
                    VolumeTransporte = new Volume(venda.Quantidade.ApenasNumerosZerado().ToInt(), venda.Especie, venda.Marca, venda.Numero, venda.Peso_Liquido.ApenasNumerosZerado().ToDecimal(), venda.Peso_Bruto.ApenasNumerosZerado().ToDecimal());
            }

            // This reads indicators from the wrapped Pessoa, so it must run after Pessoa is
            // assigned.
            IdentificacaoNfe = new IdentificacaoNfe(Pessoa.IndicadorOperacaoConsumidorFinal, venda.Ind_Presenca, Pessoa.IndicadorIeDestinatario, venda.Ie_Substituto, venda.PessoasDownloadsNfe);

            TotalSeguro = venda.Valor_Seguro.ToDecimal();
            Total = venda.Valor_Tot_Nota.ToDecimal();

            // Model "55" gets a single species covering the whole total. Other models get one
            // entry per operator row whose species does not contain "TROCO" in any letter case.
            if (Modelo == "55")
                EspeciesPagamento = new List<EspeciePagamento>() { new EspeciePagamento(Total, venda.Especie_Pag) };
            else
            {
                EspeciesPagamento = new List<EspeciePagamento>();
                foreach (var mov_item in venda.Operadores.Where(o => !o.Especie.ToUpper().Contains("TROCO")))
                {
                    EspeciesPagamento.Add(new EspeciePagamento(mov_item.Valor.ToDecimal(), mov_item.Especie));
                }
            }

            // Change is the sum of operator rows whose species contains "TROCO". It is computed
            // for every model and is 0 when there are none.
            Troco = venda.Operadores.Where(o => o.Especie.ToUpper().Contains("TROCO")).Sum(o => o.Valor.ToDecimal());

            // Product codes are normalised through ToInt().ToString(), so "007" looks up key "7".
            // Vendedor must already be set here because each item receives it.
            Itens = venda.ItensProdutos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo.ToInt().ToString()].FirstOrDefault() })
                                .Where(c => c.produtoServico.IsNotNull())
                                .Select(c => new { c, tributacaoFederal = tributacoesFederais[c.produtoServico.IdTributacaoFederal].FirstOrDefault() })
                                .Select(c => new MovimentacaoItem(c.c.item, c.c.produtoServico, c.tributacaoFederal.TributacaoIpi, Vendedor))
                                .ToList();

            // A missing key yields an empty group, so Parcelas is then empty; only entries whose
            // IdMovimentacao equals the sale id are kept.
            Parcelas = pagamentosRecebimentos[venda.Id].Where(p => p.IdMovimentacao == venda.Id).Select(p => p.Id).ToList();

            Situacao = (venda.Cancelada ? SituacaoMovimentacao.Cancelado : SituacaoMovimentacao.Concluido);

            Observacao = venda.Observacoes;
            ObservacaoFisco = venda.Obs_Liv_Fisco;

            // Initialised before the early return, so Referenciadas is never null, even when no
            // reference is added.
            Referenciadas= new List<Referenciada>();

            if (venda.Referenciada.IsNull() || venda.Referenciada.Chave.IsNullOrEmpty())
                return;

            Referenciadas.Add(new ChaveDeAcessoReferenciada(venda.Referenciada.Chave));
        }
        /// <summary>
        /// Purchase constructor: there is no seller or vehicle, IdentificacaoNfe stays null and
        /// Troco stays 0.
        /// </summary>
        public Movimentacao(Compras compra, Pessoa pessoa, Pessoa transportadora, ILookup<string, ProdutoServico> produtosServicos, ILookup<int, TributacaoFederal> tributacoesFederais, ILookup<int, PagarReceber> pagamentosRecebimentos)
        {
            Id = compra.Id;
            Numero = compra.Nota;
            DataHoraEmissao = compra.Data_Emissao;
            DataHoraEfetivacao = compra.Data_Emissao;
            Origem = OrigemMovimentacao.Compra;

            var frete = compra.Frete_Conta_1.IsNullOrEmpty() || compra.Frete_Conta_1.Trim().IsNullOrEmpty() ? compra.Itens.Sum(c => c.Valor_Frete) > 0 ? "1" : "9" :
                 compra.Itens.Sum(c => c.Valor_Frete) > 0 && compra.Frete_Conta_1 == "9" ? "1" : compra.Frete_Conta_1;

            ModalidadeFrete = (ModalidadeFrete)frete.ToInt();
            Modelo = compra.Modelo;
            Serie = compra.Serie;
            DataHoraSaidaEntrada = compra.Data_Hora_Entrada;

            ChaveAcesso = compra.Nfe_Chave;
            TipoMovimento = TipoMovimento.Entrada;
            FinalidadeNota = FinalidadeNota.Normal;
            CodigoNaturezaOperacao = 10;

            Pessoa = new PessoaHistorico(pessoa);

            if (transportadora.IsNotNull())
            {
                Transportadora = new PessoaHistorico(transportadora);
                if (compra.Especie.IsNotNullOrEmpty() || compra.Marca.IsNotNullOrEmpty() || compra.Numero.IsNotNullOrEmpty())
                    VolumeTransporte = new Volume(compra.Quantidade.ApenasNumerosZerado().ToInt(), compra.Especie, compra.Marca, compra.Numero, compra.Peso_Liquido.ApenasNumerosZerado().ToDecimal(), compra.Peso_Bruto.ApenasNumerosZerado().ToDecimal());
            }

            TotalSeguro = compra.Valor_Seguro.ToDecimal();
            Total = compra.Valor_Tot_Nota.ToDecimal();
            // One species covers the whole total, with an empty species text.
            EspeciesPagamento = new List<EspeciePagamento>() { new EspeciePagamento(Total, string.Empty) };

            // Uses the same product and tax matching as the sale constructor, but builds items
            // without a seller.
            Itens = compra.Itens.Select(item => new { item, produtoServico = produtosServicos[item.Codigo.ToInt().ToString()].FirstOrDefault() })
                                .Where(c => c.produtoServico.IsNotNull())
                                .Select(c => new { c, tributacaoFederal = tributacoesFederais[c.produtoServico.IdTributacaoFederal].FirstOrDefault() })
                                .Select(c => new MovimentacaoItem(c.c.item, c.c.produtoServico, c.tributacaoFederal.TributacaoIpi))
                                .ToList();

            Parcelas = pagamentosRecebimentos[compra.Id].Where(p => p.IdMovimentacao == compra.Id).Select(p => p.Id).ToList();
            Situacao = SituacaoMovimentacao.Concluido;
            Observacao = compra.Observacoes;
            ObservacaoFisco = compra.Obs_Liv_Fis;
            Referenciadas = new List<Referenciada>();
        }
        public int Id { get; }
        public string Numero { get; }
        public DateTime DataHoraEmissao { get; }
        public DateTime DataHoraEfetivacao { get; }
        public OrigemMovimentacao Origem { get; }
        public ModalidadeFrete ModalidadeFrete { get; }
        public string Modelo { get; }
        public string Serie { get; }
        /// <summary>
        /// A fixed value, not taken from either source row.
        /// </summary>
        public string Subserie => "01";
        public DateTime? DataHoraSaidaEntrada { get; }
        public string ChaveAcesso { get; }
        public FinalidadeNota FinalidadeNota { get; }
        public SituacaoMovimentacao Situacao { get; }
        public TipoMovimento TipoMovimento { get; }
        public PessoaHistorico Pessoa { get; }
        public PessoaHistorico Vendedor { get; }
        public PessoaHistorico Transportadora { get; }
        public VeiculoHistorico VeiculoTransportadora { get; }
        public Volume VolumeTransporte { get; }
        public IdentificacaoNfe IdentificacaoNfe { get; }
        public IEnumerable<int> Parcelas { get; }
        public IList<EspeciePagamento> EspeciesPagamento { get; }
        public IEnumerable<MovimentacaoItem> Itens { get; }
        /// <summary>
        /// Unlike the other properties, this one has a setter, so the list can be replaced after
        /// construction.
        /// </summary>
        public IList<Referenciada> Referenciadas { get; set; }
        public int CodigoNaturezaOperacao { get; }
        public decimal TotalSeguro { get; }
        public decimal Total { get; }
        public decimal Troco { get; }
        public string Observacao { get; }
        public string ObservacaoFisco { get; }

    }
}
