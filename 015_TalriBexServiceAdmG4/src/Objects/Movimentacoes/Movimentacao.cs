/*
 * Converts several kinds of stored business documents into one read-only movement record: invoices
 * and manual invoices from Vendas, purchases, purchase orders, sales orders, ECF receipts, NFC-e
 * notes and service calls. Every constructor raises a caller-owned counter passed by ref and takes
 * the new value as Codigo, so one counter shared across all conversions yields consecutive codes.
 * Related data arrives as caller-built ILookups: products by code, federal taxation by id,
 * payables/receivables by note number, and movements already converted keyed by document number.
 * That last lookup feeds SetarMovimentacoesReferenciadas, so a document can link only to movements
 * already placed in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Cfops;
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Referenciadas;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    /// <summary>
    /// One movement with header, parties, transport, payments, items and references; every property
    /// is fixed at construction except Referenciadas, which stays mutable so later steps in the
    /// NF-e constructor can append to it.
    /// </summary>
    public class Movimentacao
    {
        /// <summary>
        /// Builds a manual invoice (Origem NotaFiscalManual) from a Vendas row; items are looked up
        /// by item.Codigo exactly as stored.
        /// </summary>
        public Movimentacao(ref int codigo, Vendas venda, Pessoa pessoa, Pessoa vendedor, ILookup<string, ProdutoEServico> produtosServicos, ILookup<int, TributacaoFederal> tributacoesFederais, ILookup<int, PagarReceber> pagamentosRecebimentos, ILookup<string, Tuple<int, string, OrigemMovimentacao>> movimentacoesReferenciadas)
        {
            // Increment happens before the read: a caller passing 0 gets Codigo 1 here and holds 1
            // afterwards, ready for the next constructor.
            codigo++;
            Codigo = codigo;
            Numero = venda.Nota;
            DataHoraEmissao = venda.Data_Emissao;
            Origem = OrigemMovimentacao.NotaFiscalManual;
            // Freight modality code: if Frete_Conta_1 is null or blank, it is "1" when item
            // freights sum above zero, else "9"; if it is "9" but items carry freight, it becomes
            // "1"; otherwise it is kept. Example: blank with item freights 5 and 3 gives "1"; "0"
            // with any freight stays "0". The IsNullOrEmpty test runs first so Trim is never
            // called on null.
            var modalidadeFrete = string.IsNullOrEmpty(venda.Frete_Conta_1) || string.IsNullOrEmpty(venda.Frete_Conta_1.Trim()) ? venda.ItensProdutos.Sum(c => c.Frete) > 0 ? "1" : "9" : venda.ItensProdutos.Sum(c => c.Frete) > 0 && venda.Frete_Conta_1 == "9" ? "1" : venda.Frete_Conta_1;
            // Casting an int to an enum does not check that the value is defined, so an unexpected
            // stored code passes through as-is.
            ModalidadeFrete = (ModalidadeFrete)modalidadeFrete.ToInt();
            Modelo = venda.Modelo;
            Serie = venda.Serie;
            Subserie = venda.SubSerie;
            DataHoraSaidaEntrada = venda.Data_Hora_Saida;
            Nsu = venda.Nsu;
            // Nfe may be absent on a manual invoice; the null-conditional then leaves ChaveAcesso
            // null.
            ChaveAcesso = venda.Nfe?.ChaveAcesso;
            // Direction depends only on whether a Saida record is present.
            TipoMovimento = venda.Saida.IsNotNull() ? TipoMovimento.Saida : TipoMovimento.Entrada;
            Pessoa = new PessoaHistorico(pessoa);
            // Vendedor must be set before Itens is built, because each item receives it; with no
            // seller the items get null.
            if (vendedor.IsNotNull()) Vendedor = new PessoaHistorico(vendedor);
            TotalSeguro = venda.Valor_Seguro.ToDecimal();
            Total = venda.Valor_Tot_Nota.ToDecimal();
            EspeciesPagamento = venda.FormasPagamento.Select(formaPagamento => new EspeciePagamento(formaPagamento)).ToList();
            // For each product line: first product with that code, then the first federal taxation
            // under the product's IdTributacaoFederal, whose IPI part goes to the item with a
            // false flag. A missing lookup key yields an empty group, so FirstOrDefault returns
            // null.
            Itens = venda.ItensProdutos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo].FirstOrDefault() })
                .Select(a => new { a, tributacaoFederal = tributacoesFederais[a.produtoServico.IdTributacaoFederal].FirstOrDefault() })
                .Select(a => new MovimentacaoItem(a.a.item, a.a.produtoServico, a.tributacaoFederal.TributacaoIpi, false, Vendedor)).ToList();
            // References come only from the parsed Importacoes text; an empty access key adds no
            // key reference.
            SetarMovimentacoesReferenciadas(ObterPedidosVendaReferenciados(venda.Importacoes), ObterOrdensServicoReferenciados(venda.Importacoes), ObterCuponsReferenciados(venda.Importacoes), string.Empty, movimentacoesReferenciadas);
            // Installments are picked by note number as int, then narrowed to the same modelo,
            // série and subsérie, so equal numbers in other series are not mixed in; only their
            // codes are kept.
            Parcelas = pagamentosRecebimentos[venda.Nota.ToInt()].Where(p => p.ModeloMovimentacao == venda.Modelo && p.SerieMovimentacao == venda.Serie && p.SubSerieMovimentacao == venda.SubSerie).Select(p => p.Codigo).ToList();
            Situacao = venda.Cancelada ? SituacaoMovimentacao.Cancelado : SituacaoMovimentacao.Concluido;
            Observacao = venda.Observacoes;
        }

        /// <summary>
        /// Builds an NF-e movement; Origem is a sale when a Saida record exists and a purchase
        /// otherwise. Unlike the manual variant it reads the NF-e key, finalidade, natureza,
        /// transport and extra references.
        /// </summary>
        public Movimentacao(ref int codigo, Vendas venda, Cfop cfop, Pessoa pessoa, Pessoa vendedor, Pessoa transportadora, ILookup<string, Pessoa> tecnicos, ILookup<string, ProdutoEServico> produtosServicos, ILookup<int, TributacaoFederal> tributacoesFederais, ILookup<int, PagarReceber> pagamentosRecebimentos, ILookup<string, Tuple<int, string, OrigemMovimentacao>> movimentacoesReferenciadas)
        {
            codigo++;
            Codigo = codigo;
            Numero = venda.Nota;
            DataHoraEmissao = venda.Data_Emissao;
            Origem = venda.Saida.IsNotNull() ? OrigemMovimentacao.NotaFiscalDeVenda : OrigemMovimentacao.NotaFiscalDeCompra;
            var modalidadeFrete = string.IsNullOrEmpty(venda.Frete_Conta_1) || string.IsNullOrEmpty(venda.Frete_Conta_1.Trim()) ? venda.ItensProdutos.Sum(c => c.Frete) > 0 ? "1" : "9" : venda.ItensProdutos.Sum(c => c.Frete) > 0 && venda.Frete_Conta_1 == "9" ? "1" : venda.Frete_Conta_1;
            ModalidadeFrete = (ModalidadeFrete)modalidadeFrete.ToInt();
            Modelo = venda.Modelo;
            Serie = venda.Serie;
            Subserie = venda.SubSerie;
            DataHoraSaidaEntrada = venda.Data_Hora_Saida;
            Nsu = venda.Nsu;
            ChaveAcesso = venda.Nfe.ChaveAcesso;
            TipoMovimento = venda.Saida.IsNotNull() ? TipoMovimento.Saida : TipoMovimento.Entrada;
            // The raw finalidade number is read once here and again below for the natureza lookup.
            var flde = venda.Nfe_Flde.ToInt();
            // Only 2, 3 and 6 are kept as finalidade; anything else, e.g. 4 or 0, becomes Normal.
            FinalidadeNota = flde == 2 || flde == 3 || flde == 6 ? (FinalidadeNota)venda.Nfe_Flde.ToInt() : FinalidadeNota.Normal;
            // Natureza code comes from the CFOP abbreviation (null when no CFOP), the direction
            // set just above and the raw finalidade number, so TipoMovimento must be assigned
            // first.
            CodigoNaturezaOperacao = NaturezaOperacao.ObterCodigoNaturezaOperacao(cfop?.Abreviacao, TipoMovimento, venda.Nfe_Flde.ToInt());
            // A natureza code of 7 attaches export information with "EX" and two empty fields.
            if (CodigoNaturezaOperacao == 7) InformacaoExportacao = new InformacaoExportacao("EX", string.Empty, string.Empty);
            Pessoa = new PessoaHistorico(pessoa);
            if (vendedor.IsNotNull()) Vendedor = new PessoaHistorico(vendedor);
            // Transport data is built only with a carrier; the vehicle needs a plate, and the
            // volume needs at least one of espécie, marca or número.
            if (transportadora.IsNotNull())
            {
                Transportadora = new PessoaHistorico(transportadora);
                if (venda.PlacaTra1.IsNotNullOrEmpty()) VeiculoTransportadora = new VeiculoHistorico(venda.Uf_PlacaTra1, transportadora.Transporte.Antt, venda.PlacaTra1);
                // Quantity and weights pass through ApenasNumerosZerado before conversion, unlike
                // the purchase constructor, which only replaces empty weights with "0".
                if (venda.Especie.IsNotNullOrEmpty() || venda.Marca.IsNotNullOrEmpty() || venda.Numero.IsNotNullOrEmpty()) VolumeTransporte = new Volume(venda.Quantidade.ApenasNumerosZerado().ToInt(), venda.Especie, venda.Marca, venda.Numero, venda.Peso_Liquido.ApenasNumerosZerado().ToDecimal(), venda.Peso_Bruto.ApenasNumerosZerado().ToDecimal());
            }
            // Reads indicators from the PessoaHistorico built above, so it must follow the Pessoa
            // assignment.
            IdentificacaoNfe = new IdentificacaoNfe(Pessoa.IndicadorOperacaoConsumidorFinal, venda.Ind_Pres, Pessoa.IndicadorIeDestinatario, venda.Ie_Substituto, venda.PessoasDownloadsNfe);
            TotalSeguro = venda.Valor_Seguro.ToDecimal();
            Total = venda.Valor_Tot_Nota.ToDecimal();
            EspeciesPagamento = venda.FormasPagamento.Select(formaPagamento => new EspeciePagamento(formaPagamento)).ToList();
            // The item code is round-tripped through ToInt before lookup so it matches the
            // lookup's key form; lines whose product is not found are dropped, and the flag passed
            // is whether the natureza code is 6.
            Itens = venda.ItensProdutos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo.ToInt().ToString()].FirstOrDefault() })
                .Where(a => a.produtoServico.IsNotNull())
                .Select(a => new { a, tributacaoFederal = tributacoesFederais[a.produtoServico.IdTributacaoFederal].FirstOrDefault() })
                .Select(a => new MovimentacaoItem(a.a.item, a.a.produtoServico, a.tributacaoFederal.TributacaoIpi, CodigoNaturezaOperacao == 6, Vendedor)).ToList();
            // Service lines are appended after products; the technician is looked up by the item's
            // Tecnico value and becomes null when absent, and the service city code travels with
            // each item.
            Itens = Itens.Concat(venda.ItensServicos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo].FirstOrDefault() })
                .Select(a => new { a, tecnico = tecnicos[a.item.Tecnico].FirstOrDefault() })
                .Select(a => new MovimentacaoItem(a.a.item, a.a.produtoServico, venda.Cod_Cid_Prest_Servico, a.tecnico.IsNotNull() ? new PessoaHistorico(a.tecnico) : null)).ToList());
            Parcelas = pagamentosRecebimentos[venda.Nota.ToInt()].Where(p => p.ModeloMovimentacao == venda.Modelo && p.SerieMovimentacao == venda.Serie && p.SubSerieMovimentacao == venda.SubSerie).Select(p => p.Codigo).ToList();
            // Here the stored referenced NF-e key is passed, so a key reference is added after the
            // document references.
            SetarMovimentacoesReferenciadas(ObterPedidosVendaReferenciados(venda.Importacoes), ObterOrdensServicoReferenciados(venda.Importacoes), ObterCuponsReferenciados(venda.Importacoes), venda.Chave_Nfe_Ref, movimentacoesReferenciadas);
            // Must run after SetarMovimentacoesReferenciadas, which replaces Referenciadas with a
            // new list; added earlier, the producer-note reference would be lost. It reads the raw
            // pessoa's main address and documents.
            if (venda.NNFNfp.IsNotNullOrEmpty()) Referenciadas.Add(new NfpReferenciada(venda.NNFNfp, venda.ModNfp, venda.SerieNfp, pessoa.EnderecoPrincipal.SiglaUf, pessoa.Documento.Cpf, pessoa.Documento.Ie, venda.AaMmNfp));
            // Cancellation comes from the NF-e cancel status code "101" rather than a flag on the
            // sale.
            Situacao = venda.Nfe.Cancela_CodStatus == "101" ? SituacaoMovimentacao.Cancelado : SituacaoMovimentacao.Concluido;
            Observacao = venda.Observacoes;
            ObservacaoDocumentosImportados = venda.Importacoes;
        }

        /// <summary>
        /// Builds a received purchase; direction is always Entrada and natureza is resolved with
        /// finalidade 0.
        /// </summary>
        public Movimentacao(ref int codigo, Compras compra, Cfop cfop, Pessoa pessoa, Pessoa transportadora, ILookup<string, ProdutoEServico> produtosServicos, ILookup<int, TributacaoFederal> tributacoesFederais, ILookup<int, PagarReceber> pagamentosRecebimentos, ILookup<string, Tuple<int, string, OrigemMovimentacao>> movimentacoesReferenciadas)
        {
            codigo++;
            Codigo = codigo;
            Numero = compra.Nota;
            DataHoraEmissao = compra.Data_Emissao;
            Origem = OrigemMovimentacao.Compra;
            var modalidadeFrete = string.IsNullOrEmpty(compra.Frete_Conta_1) || string.IsNullOrEmpty(compra.Frete_Conta_1.Trim()) ? compra.ItensProdutos.Sum(c => c.Frete) > 0 ? "1" : "9" : compra.ItensProdutos.Sum(c => c.Frete) > 0 && compra.Frete_Conta_1 == "9" ? "1" : compra.Frete_Conta_1;
            ModalidadeFrete = (ModalidadeFrete)modalidadeFrete.ToInt();
            Modelo = compra.Modelo;
            Serie = compra.Serie;
            Subserie = compra.SubSerie;
            // DateTime.MinValue marks an unset exit/entry time; the emission date is used instead.
            DataHoraSaidaEntrada = compra.Data_Hora_Saida != DateTime.MinValue ? compra.Data_Hora_Saida : compra.Data_Emissao;
            ChaveAcesso = compra.Chave_NFe;
            TipoMovimento = TipoMovimento.Entrada;
            CodigoNaturezaOperacao = NaturezaOperacao.ObterCodigoNaturezaOperacao(cfop?.Abreviacao, TipoMovimento, 0);
            Pessoa = new PessoaHistorico(pessoa);
            if (transportadora.IsNotNull())
            {
                Transportadora = new PessoaHistorico(transportadora);
                // Empty weight strings become "0" before ToDecimal.
                if (compra.Especie.IsNotNullOrEmpty() || compra.Marca.IsNotNullOrEmpty() || compra.Numero.IsNotNullOrEmpty()) VolumeTransporte = new Volume(compra.Quantidade.ToInt(), compra.Especie, compra.Marca, compra.Numero, (string.IsNullOrEmpty(compra.Peso_Liquido) ? "0" : compra.Peso_Liquido).ToDecimal(), (string.IsNullOrEmpty(compra.Peso_Bruto) ? "0" : compra.Peso_Bruto).ToDecimal());
            }
            // Insurance total is the sum of item insurance values, not a header field.
            TotalSeguro = compra.ItensProdutos.Sum(i => i.Seguro.ToDecimal());
            Total = compra.Valor_Tot_Nota.ToDecimal();
            Itens = compra.ItensProdutos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo].FirstOrDefault() })
                .Where(a => a.produtoServico.IsNotNull())
                .Select(a => new { a, tributacaoFederal = tributacoesFederais[a.produtoServico.IdTributacaoFederal].FirstOrDefault() })
                .Select(a => new MovimentacaoItem(a.a.item, a.a.produtoServico, a.tributacaoFederal.TributacaoIpi)).ToList();
            Parcelas = pagamentosRecebimentos[compra.Nota.ToInt()].Where(p => p.ModeloMovimentacao == compra.Modelo && p.SerieMovimentacao == compra.Serie && p.SubSerieMovimentacao == compra.SubSerie).Select(p => p.Codigo).ToList();
            // The purchase's Pedido number is the only reference candidate, and
            // SetarMovimentacoesReferenciadas matches it only against movements with origin Dav.
            SetarMovimentacoesReferenciadas(new List<string> { compra.Pedido }, Enumerable.Empty<string>(), Enumerable.Empty<string>(), string.Empty, movimentacoesReferenciadas);
            // Purchases are always Concluido; no cancel state is read.
            Situacao = SituacaoMovimentacao.Concluido;
            Observacao = compra.Observacoes;
            ObservacaoDocumentosImportados = compra.Pedido;
        }

        /// <summary>
        /// Builds a purchase order. SetarMovimentacoesReferenciadas is not called and payments are
        /// not read, so Referenciadas, Parcelas and EspeciesPagamento stay null.
        /// </summary>
        public Movimentacao(ref int codigo, PedCompra pedidoCompra, Pessoa pessoa, ILookup<string, ProdutoEServico> produtosServicos, ILookup<int, TributacaoFederal> tributacoesFederais)
        {
            codigo++;
            Codigo = codigo;
            Numero = pedidoCompra.Numero;
            DataHoraEmissao = pedidoCompra.Data_Emissao;
            Origem = OrigemMovimentacao.PedidoDeCompra;
            // Any positive freight value means freight by recipient; otherwise no freight.
            ModalidadeFrete = pedidoCompra.Valor_Frete > 0 ? ModalidadeFrete.FretePorContaDoDestinatario : ModalidadeFrete.SemFrete;
            TipoMovimento = TipoMovimento.Entrada;
            Pessoa = new PessoaHistorico(pessoa);
            TotalSeguro = pedidoCompra.Valor_Seguro.ToDecimal();
            Total = pedidoCompra.Valor_Total.ToDecimal();
            Itens = pedidoCompra.ItensProdutos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo].FirstOrDefault() })
                .Where(a => a.produtoServico.IsNotNull())
                .Select(a => new { a, tributacaoFederal = tributacoesFederais[a.produtoServico.IdTributacaoFederal].FirstOrDefault() })
                .Select(a => new MovimentacaoItem(a.a.item, a.a.produtoServico, a.tributacaoFederal.TributacaoIpi)).ToList();
            // Text status is mapped through ValidarSituacaoPedidoCompra.
            Situacao = ValidarSituacaoPedidoCompra(pedidoCompra.Situacao);
            Observacao = pedidoCompra.Observacao;
        }

        /// <summary>
        /// Builds a sales order with origin Dav; as with purchase orders, references, installments
        /// and payment kinds stay null.
        /// </summary>
        public Movimentacao(ref int codigo, PedVenda pedidoVenda, Pessoa pessoa, Pessoa vendedor, ILookup<string, ProdutoEServico> produtosServicos, ILookup<int, TributacaoFederal> tributacoesFederais)
        {
            codigo++;
            Codigo = codigo;
            Numero = pedidoVenda.Numero;
            DataHoraEmissao = pedidoVenda.Data_Emissao;
            Origem = OrigemMovimentacao.Dav;
            // Freight by sender when Frete_Destinatiario is set and freight is positive; positive
            // freight without that flag gives freight by recipient; zero freight gives SemFrete.
            ModalidadeFrete = pedidoVenda.Frete_Destinatiario && pedidoVenda.Valor_Frete > 0 ? ModalidadeFrete.FretePorContaDoRemetente : pedidoVenda.Valor_Frete > 0 ? ModalidadeFrete.FretePorContaDoDestinatario : ModalidadeFrete.SemFrete;
            TipoMovimento = TipoMovimento.Saida;
            Pessoa = new PessoaHistorico(pessoa);
            if (vendedor.IsNotNull()) Vendedor = new PessoaHistorico(vendedor);
            TotalSeguro = pedidoVenda.Valor_Seguro.ToDecimal();
            Total = pedidoVenda.Valor_Total.ToDecimal();
            // Lines whose product is classified as a service are left out; product lines keep the
            // seller.
            Itens = pedidoVenda.ItensProdutos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo].FirstOrDefault() })
                .Where(a => a.produtoServico.Classificacao != ClassificacaoProdutoServico.Servico)
                .Select(a => new { a, tributacaoFederal = tributacoesFederais[a.produtoServico.IdTributacaoFederal].FirstOrDefault() })
                .Select(a => new MovimentacaoItem(a.a.item, a.a.produtoServico, a.tributacaoFederal.TributacaoIpi, Vendedor)).ToList();
            Situacao = ValidarSituacaoPedidoVenda(pedidoVenda.Situacao);
            Observacao = pedidoVenda.Observacao;
        }

        /// <summary>
        /// Builds an ECF receipt with fixed Modelo "2D"; no federal taxation lookup is used for its
        /// items.
        /// </summary>
        public Movimentacao(ref int codigo, Vendas_Ecf cupomFiscal, Pessoa pessoa, Pessoa vendedor, ILookup<string, Pessoa> tecnicos, ILookup<string, ProdutoEServico> produtosServicos, ILookup<int, PagarReceber> pagamentosRecebimentos, ILookup<string, Tuple<int, string, OrigemMovimentacao>> movimentacoesReferenciadas)
        {
            codigo++;
            Codigo = codigo;
            Numero = cupomFiscal.Nota;
            DataHoraEmissao = cupomFiscal.Data_Emissao;
            Origem = OrigemMovimentacao.CupomFiscal;
            Modelo = "2D";
            DataHoraSaidaEntrada = cupomFiscal.Data_Hora_Saida;
            TipoMovimento = TipoMovimento.Saida;
            // A receipt may have no customer; an empty PessoaHistorico is used so Pessoa is never
            // null.
            Pessoa = pessoa.IsNotNull() ? new PessoaHistorico(pessoa) : new PessoaHistorico();
            if (vendedor.IsNotNull()) Vendedor = new PessoaHistorico(vendedor);
            EspeciesPagamento = cupomFiscal.FormasPagamento.Select(formaPagamento => new EspeciePagamento(formaPagamento)).ToList();
            TotalSeguro = cupomFiscal.Valor_Seguro.ToDecimal();
            Total = cupomFiscal.Valor_Tot_Nota.ToDecimal();
            Itens = cupomFiscal.ItensProdutos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo].FirstOrDefault() })
                .Where(a => a.produtoServico.IsNotNull())
                .Select(a => new MovimentacaoItem(a.item, a.produtoServico, Vendedor)).ToList();
            Itens = Itens.Concat(cupomFiscal.ItensServicos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo].FirstOrDefault() })
                .Select(a => new { a, tecnico = tecnicos[a.item.Tecnico].FirstOrDefault() })
                .Select(a => new MovimentacaoItem(a.a.item, a.a.produtoServico, cupomFiscal.Cod_Cid_Prest_Servico, a.tecnico.IsNotNull() ? new PessoaHistorico(a.tecnico) : null)).ToList());
            // The installment filter compares the receipt's own Modelo field, not the "2D"
            // assigned above.
            Parcelas = pagamentosRecebimentos[cupomFiscal.Nota.ToInt()].Where(p => p.ModeloMovimentacao == cupomFiscal.Modelo && p.SerieMovimentacao == cupomFiscal.Serie && p.SubSerieMovimentacao == cupomFiscal.SubSerie).Select(p => p.Codigo).ToList();
            // Receipts reference sales orders and service orders only, never other receipts or a
            // key.
            SetarMovimentacoesReferenciadas(ObterPedidosVendaReferenciados(cupomFiscal.Importacoes), ObterOrdensServicoReferenciados(cupomFiscal.Importacoes), Enumerable.Empty<string>(), string.Empty, movimentacoesReferenciadas);
            Situacao = cupomFiscal.Cancelada ? SituacaoMovimentacao.Cancelado : SituacaoMovimentacao.Concluido;
            Observacao = cupomFiscal.Observacoes;
            ObservacaoDocumentosImportados = cupomFiscal.Importacoes;
            // With no ECF record, id 0 and empty model and maker strings are stored.
            Ecf = new DadosEcf(cupomFiscal.Ecf?.Id_Ecf ?? 0, cupomFiscal.Ecf?.Ecf_Mod ?? string.Empty, cupomFiscal.Ecf?.Ecf_Fab ?? string.Empty);
        }

        /// <summary>
        /// Builds an NFC-e; it is the only constructor that sets DataHoraEfetivacao, from the
        /// authorization time, and Troco.
        /// </summary>
        public Movimentacao(ref int codigo, Vendas_Nfce notaFiscalDeConsumidorEletronica, Pessoa pessoa, Pessoa vendedor, ILookup<string, ProdutoEServico> produtosServicos, ILookup<int, PagarReceber> pagamentosRecebimentos, ILookup<string, Tuple<int, string, OrigemMovimentacao>> movimentacoesReferenciadas)
        {
            codigo++;
            Codigo = codigo;
            Numero = notaFiscalDeConsumidorEletronica.Nota;
            DataHoraEmissao = notaFiscalDeConsumidorEletronica.Data_Hora;
            DataHoraEfetivacao = notaFiscalDeConsumidorEletronica.Data_Hora_Autorizacao;
            Origem = OrigemMovimentacao.NotaFiscalDeVendaConsumidorFinal;
            Modelo = notaFiscalDeConsumidorEletronica.Modelo;
            Serie = notaFiscalDeConsumidorEletronica.Serie;
            Subserie = notaFiscalDeConsumidorEletronica.SubSerie;
            ChaveAcesso = notaFiscalDeConsumidorEletronica.ChaveAcesso;
            TipoMovimento = TipoMovimento.Saida;
            Pessoa = pessoa.IsNotNull() ? new PessoaHistorico(pessoa) : new PessoaHistorico();
            if (vendedor.IsNotNull()) Vendedor = new PessoaHistorico(vendedor);
            // IdentificacaoNfe gets IndPag in the third slot, an empty substitute IE and no
            // authorized XML download list.
            IdentificacaoNfe = new IdentificacaoNfe(Pessoa.IndicadorOperacaoConsumidorFinal, notaFiscalDeConsumidorEletronica.IndPag, Pessoa.IndicadorIeDestinatario, string.Empty, Enumerable.Empty<Pessoas_Autorizadas_Xml_Nfe>());
            EspeciesPagamento = notaFiscalDeConsumidorEletronica.FormasPagamento.Select(formaPagamento => new EspeciePagamento(formaPagamento)).ToList();
            TotalSeguro = notaFiscalDeConsumidorEletronica.Tot_Seguro.ToDecimal();
            Total = notaFiscalDeConsumidorEletronica.Tot_Nota.ToDecimal();
            Troco = notaFiscalDeConsumidorEletronica.Troco.ToDecimal();
            // Product key is item.Codigo.ToString(); 0 is passed where other constructors pass IPI
            // taxation.
            Itens = notaFiscalDeConsumidorEletronica.ItensProdutos.Select(item => new { item, produtoServico = produtosServicos[item.Codigo.ToString()].FirstOrDefault() })
                .Select(a => new MovimentacaoItem(a.item, a.produtoServico, 0, Vendedor)).ToList();
            Parcelas = pagamentosRecebimentos[notaFiscalDeConsumidorEletronica.Nota.ToInt()].Where(p => p.ModeloMovimentacao == notaFiscalDeConsumidorEletronica.Modelo && p.SerieMovimentacao == notaFiscalDeConsumidorEletronica.Serie && p.SubSerieMovimentacao == notaFiscalDeConsumidorEletronica.SubSerie).Select(p => p.Codigo).ToList();
            SetarMovimentacoesReferenciadas(ObterPedidosVendaReferenciados(notaFiscalDeConsumidorEletronica.Importados), ObterOrdensServicoReferenciados(notaFiscalDeConsumidorEletronica.Importados), Enumerable.Empty<string>(), string.Empty, movimentacoesReferenciadas);
            Situacao = notaFiscalDeConsumidorEletronica.Cancelado ? SituacaoMovimentacao.Cancelado : SituacaoMovimentacao.Concluido;
            Observacao = notaFiscalDeConsumidorEletronica.Obs;
            ObservacaoDocumentosImportados = notaFiscalDeConsumidorEletronica.Importados;
        }

        /// <summary>
        /// Builds a service call as origin DavOs, always without freight; like orders, it leaves
        /// references and installments null.
        /// </summary>
        public Movimentacao(ref int codigo, Chamado chamado, Pessoa pessoa, ILookup<string, ProdutoEServico> produtosServicos, ILookup<string, Pessoa> tecnicos)
        {
            codigo++;
            Codigo = codigo;
            Numero = chamado.Numero;
            DataHoraEmissao = chamado.Data_Hora_Recebimento;
            Origem = OrigemMovimentacao.DavOs;
            ModalidadeFrete = ModalidadeFrete.SemFrete;
            TipoMovimento = TipoMovimento.Saida;
            Pessoa = pessoa.IsNotNull() ? new PessoaHistorico(pessoa) : new PessoaHistorico();
            // Objeto becomes a number only when every character is a digit, otherwise 0;
            // DataHoraEmissao is reused as the opening time, so it must be assigned first.
            InformacaoOrdemServico = new InformacaoOrdemServico(chamado.Objeto.All(Char.IsDigit) ? chamado.Objeto.ToInt() : 0, chamado.Diagnostico, chamado.Defeito, chamado.Data_Hora_Garantia, (LocalAtendimento)chamado.Atendimento_Int_Ext, DataHoraEmissao, chamado.Data_Hora_Previsao);
            Total = chamado.Total_Ordem.ToDecimal();
            // Lines without a code are skipped; codes that are all digits once whitespace is
            // removed are normalized through ToInt, others such as "AB-1" keep their text, and
            // that value is also stored on the item.
            Itens = chamado.ItensPecas.Where(item => item.Codigo.IsNotNullOrEmpty())
                .Select(item => new { item, codigoInterno = item.Codigo.RemoverEspacosEmBranco().All(Char.IsDigit) ? item.Codigo.ToInt().ToString() : item.Codigo })
                .Select(a => new { a, produtoServico = produtosServicos[a.codigoInterno].FirstOrDefault() })
                .Where(a => produtosServicos.IsNotNull())
                .Select(a => new MovimentacaoItem(a.a.codigoInterno, a.a.item, a.produtoServico)).ToList();
            // Service lines follow the same code rule and add a technician, null when not found.
            Itens = Itens.Concat(chamado.ItensServicos.Where(item => item.Codigo.IsNotNullOrEmpty())
                .Select(item => new { item, codigoInterno = item.Codigo.RemoverEspacosEmBranco().All(Char.IsDigit) ? item.Codigo.ToInt().ToString() : item.Codigo })
                .Select(a => new { a, produtoServico = produtosServicos[a.codigoInterno].FirstOrDefault() })
                .Select(a => new { a, tecnico = tecnicos[a.a.item.Tecnico].FirstOrDefault() })
                .Where(a => produtosServicos.IsNotNull())
                .Select(a => new MovimentacaoItem(a.a.a.codigoInterno, a.a.a.item, a.a.produtoServico, a.tecnico.IsNotNull() ? new PessoaHistorico(a.tecnico) : null))).ToList();
            // Text status is mapped through ValidarSituacaoChamado.
            Situacao = ValidarSituacaoChamado(chamado.Situacao);
            Observacao = chamado.Observacoes;
        }

        public int Codigo { get; }
        public string Numero { get; }
        public DateTime DataHoraEmissao { get; }
        /// <summary>
        /// Only the NFC-e constructor sets this; elsewhere it stays DateTime.MinValue.
        /// </summary>
        public DateTime DataHoraEfetivacao { get; }
        public OrigemMovimentacao Origem { get; }
        public ModalidadeFrete ModalidadeFrete { get; }
        public string Modelo { get; }
        public string Serie { get; }
        public string Subserie { get; }
        public DateTime? DataHoraSaidaEntrada { get; }
        public int? Nsu { get; }
        public string ChaveAcesso { get; }
        public SituacaoMovimentacao Situacao { get; }
        public TipoMovimento TipoMovimento { get; }
        public PessoaHistorico Pessoa { get; }
        public PessoaHistorico Vendedor { get; }
        public PessoaHistorico Transportadora { get; }
        public VeiculoHistorico VeiculoTransportadora { get; }
        public InformacaoOrdemServico InformacaoOrdemServico { get; }
        public InformacaoExportacao InformacaoExportacao { get; }
        public Volume VolumeTransporte { get; }
        public IdentificacaoNfe IdentificacaoNfe { get; }
        /// <summary>
        /// Codes of the matching payable/receivable entries; null for orders and service calls.
        /// </summary>
        public IEnumerable<int> Parcelas { get; }
        public IEnumerable<EspeciePagamento> EspeciesPagamento { get; }
        /// <summary>
        /// Private setter because SetarMovimentacoesReferenciadas assigns a fresh list; null where
        /// that method is not called.
        /// </summary>
        public IList<Referenciada> Referenciadas { get; private set; }
        public IEnumerable<MovimentacaoItem> Itens { get; }
        public DadosEcf Ecf { get; }
        /// <summary>
        /// Set only by the NF-e and purchase constructors; 0 elsewhere.
        /// </summary>
        public int CodigoNaturezaOperacao { get; }
        public decimal TotalSeguro { get; }
        public decimal Total { get; }
        public decimal Troco { get; }
        public string Observacao { get; }
        public string ObservacaoDocumentosImportados { get; }
        /// <summary>
        /// Defaults to Normal; only the NF-e constructor overrides it.
        /// </summary>
        public FinalidadeNota FinalidadeNota { get; } = FinalidadeNota.Normal;

        /// <summary>
        /// Splits the import text on "Pedido" and "Orçamento", keeps pieces containing a colon, and
        /// strips ": " and line breaks. Example: "Pedido: 12\nOrçamento: 7" splits into "", ":
        /// 12\n" and ": 7", giving "12" and "7".
        /// </summary>
        private IEnumerable<string> ObterPedidosVendaReferenciados(string importacao)
        {
            if (importacao.IsNullOrEmpty()) return Enumerable.Empty<string>();
            return importacao.Split(new[] { "Pedido", "Orçamento" }, StringSplitOptions.None).Where(i => i.Contains(":")).Select(i => i.Replace(": ", "").RetirarQuebraDeLinha()).ToList();
        }

        private IEnumerable<string> ObterOrdensServicoReferenciados(string importacao)
        {
            if (importacao.IsNullOrEmpty()) return Enumerable.Empty<string>();
            return importacao.Split(new[] { "OS" }, StringSplitOptions.None).Where(i => i.Contains("OS")).Select(i => i.Replace("OS: ", "")).ToList();
        }

        private IEnumerable<string> ObterCuponsReferenciados(string importacao)
        {
            if (importacao.IsNullOrEmpty()) return Enumerable.Empty<string>();
            return importacao.Split(new[] { "Cupom" }, StringSplitOptions.None).Where(i => i.Contains("Cupom")).Select(i => i.Replace("Cupom: ", "")).ToList();
        }

        /// <summary>
        /// Replaces Referenciadas with a new list, then adds references in a fixed order: sales
        /// orders, service orders, receipts, then the access key. Blank and repeated numbers are
        /// skipped, so "12","12","" triggers one lookup. Each number must match an already
        /// converted movement of the expected origin (Dav, DavOs or CupomFiscal); when none
        /// matches, nothing is added. The reference holds the tuple's first int.
        /// </summary>
        private void SetarMovimentacoesReferenciadas(IEnumerable<string> pedidos, IEnumerable<string> ordensServicos, IEnumerable<string> cuponsFiscais, string chaveAcesso, ILookup<string, Tuple<int, string, OrigemMovimentacao>> movimentacoesReferenciadas)
        {
            Referenciadas = new List<Referenciada>();
            foreach (var pedido in pedidos.Where(p => p.IsNotNullOrEmpty()).GroupBy(p => p).Select(p => p.Key))
            {
                var movimentacaoReferenciada = movimentacoesReferenciadas[pedido].FirstOrDefault(m => m.Item3 == OrigemMovimentacao.Dav);
                if (movimentacaoReferenciada != null)
                {
                    Referenciadas.Add(new DocumentoAuxiliarReferenciado(movimentacaoReferenciada.Item1));
                }
            }

            foreach (var ordemServico in ordensServicos.Where(o => o.IsNotNullOrEmpty()).GroupBy(o => o).Select(o => o.Key))
            {
                var movimentacaoReferenciada = movimentacoesReferenciadas[ordemServico].FirstOrDefault(m => m.Item3 == OrigemMovimentacao.DavOs);
                if (movimentacaoReferenciada != null)
                {
                    Referenciadas.Add(new DocumentoAuxiliarReferenciado(movimentacaoReferenciada.Item1));
                }
            }

            foreach (var cupomFiscal in cuponsFiscais.Where(c => c.IsNotNullOrEmpty()).GroupBy(o => o).Select(o => o.Key))
            {
                var movimentacaoReferenciada = movimentacoesReferenciadas[cupomFiscal].FirstOrDefault(m => m.Item3 == OrigemMovimentacao.CupomFiscal);
                if (movimentacaoReferenciada != null)
                {
                    Referenciadas.Add(new DocumentoAuxiliarReferenciado(movimentacaoReferenciada.Item1));
                }
            }

            if (chaveAcesso.IsNotNullOrEmpty()) Referenciadas.Add(new ChaveAcessoReferenciada(chaveAcesso));
        }

        /// <summary>
        /// Pronto, Transferido and Entregue mean Concluido, Pendente means Aguardando and Cancelada
        /// means Rejeitado; other non-empty text is parsed by StringToEnum, and null or empty gives
        /// Aguardando.
        /// </summary>
        private SituacaoMovimentacao ValidarSituacaoChamado(string situacao)
        {
            if (situacao == "Pronto" || situacao == "Transferido" || situacao == "Entregue") return SituacaoMovimentacao.Concluido;
            if (situacao == "Pendente") return SituacaoMovimentacao.Aguardando;
            if (situacao == "Cancelada") return SituacaoMovimentacao.Rejeitado;
            if (situacao.IsNotNullOrEmpty()) return situacao.StringToEnum<SituacaoMovimentacao>();
            return SituacaoMovimentacao.Aguardando;
        }

        /// <summary>
        /// "Cupom" maps to ImportadoDocumentoFiscal; other non-empty text except "Pendente" is
        /// parsed by StringToEnum; "Pendente", null or empty give Aguardando.
        /// </summary>
        private SituacaoMovimentacao ValidarSituacaoPedidoVenda(string situacao)
        {
            if (situacao.IsNotNullOrEmpty() && situacao != "Pendente") return situacao == "Cupom" ? SituacaoMovimentacao.ImportadoDocumentoFiscal : situacao.StringToEnum<SituacaoMovimentacao>();
            return SituacaoMovimentacao.Aguardando;
        }

        /// <summary>
        /// Same rule as sales orders without the "Cupom" case.
        /// </summary>
        private SituacaoMovimentacao ValidarSituacaoPedidoCompra(string situacao)
        {
            if (situacao.IsNotNullOrEmpty() && situacao != "Pendente") return situacao.StringToEnum<SituacaoMovimentacao>();
            return SituacaoMovimentacao.Aguardando;
        }
    }
}
