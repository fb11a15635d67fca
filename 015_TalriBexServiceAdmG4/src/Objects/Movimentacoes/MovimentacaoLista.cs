/*
 * Builds one list of Movimentacao records from several kinds of source document: purchase orders,
 * sales orders, service calls, NF-e sales, purchases, ECF coupons, counter-sale notes and NFC-e.
 * The constructor indexes the reference data into lookups once. AdicionarMovimentacoes then sends
 * each source to its own loop in a fixed order. All loops share one running _codigo counter,
 * passed by ref, and a growing list of movimentações that later records may reference. Each loop
 * builds a Movimentacao per record and applies its own acceptance rules. Any record whose
 * processing throws inside the loop is logged and skipped, and the loop continues.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Cfops;
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TalriBex.ServiceAdmG4.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class MovimentacaoLista
    {
        /// <summary>
        /// The getter is read-only, but the list itself is mutable. Each call of
        /// AdicionarMovimentacoes appends to it rather than replacing it.
        /// </summary>
        public IList<Movimentacao> Movimentacoes { get; }

        /// <summary>
        /// Running code passed by ref into every Movimentacao constructor. Whatever value a
        /// constructor writes back is where the next record, and the next call of
        /// AdicionarMovimentacoes, starts.
        /// </summary>
        private int _codigo;
        private readonly IEnumerable<Pessoa> _pessoas;
        /// <summary>
        /// These are lookups, not dictionaries. Indexing a missing key yields an empty sequence
        /// instead of throwing, so `_cfops[venda.Cfop].FirstOrDefault()` gives null for an unknown
        /// CFOP. Duplicate keys are all kept, and FirstOrDefault picks the first in input order.
        /// </summary>
        private readonly ILookup<int, PagarReceber> _pagamentosRecebimentos;
        private readonly ILookup<string, ProdutoEServico> _produtosServico;
        private readonly ILookup<int, TributacaoFederal> _tributacoesFederais;
        private readonly ILookup<string, Cfop> _cfops;
        /// <summary>
        /// Holds (Codigo, Numero, Origem) for movimentações that later ones may refer to. Sales
        /// orders, service calls and ECF coupons fill it. Later processors read it as a lookup
        /// keyed by Numero (Item2).
        /// </summary>
        private readonly List<Tuple<int, string, OrigemMovimentacao>> _movimentacoesReferenciadas;

        public MovimentacaoLista(
            IEnumerable<Pessoa> pessoas,
            IEnumerable<ProdutoEServico> produtosServicos,
            IEnumerable<TributacaoFederal> tributacoesFederais,
            IEnumerable<Cfop> cfops,
            IEnumerable<PagarReceber> pagamentosRecebimentos)
        {
            Movimentacoes = new List<Movimentacao>();
            _movimentacoesReferenciadas = new List<Tuple<int, string, OrigemMovimentacao>>();
            _pessoas = pessoas;
            // The lookups are built once here, so later changes to the source collections are not
            // seen. _pessoas, by contrast, is kept as given and searched linearly on every match.
            _pagamentosRecebimentos = pagamentosRecebimentos.ToLookup(p => p.Codigo);
            _produtosServico = produtosServicos.ToLookup(p => p.CodigoInterno);
            _tributacoesFederais = tributacoesFederais.ToLookup(p => p.Id);
            _cfops = cfops.ToLookup(c => c.Codigo);
        }

        public void AdicionarMovimentacoes(
            IEnumerable<PedCompra> pedidosCompra,
            IEnumerable<PedVenda> pedidosVenda,
            IEnumerable<Chamado> chamados,
            IEnumerable<Compras> compras,
            IEnumerable<Vendas> vendas,
            IEnumerable<Vendas_Ecf> vendasEcf,
            IEnumerable<Vendas_Nfce> vendasNfce)
        {
            // The order matters. Pedidos de venda and chamados register their references before
            // vendas, compras, ECF, manual notes and NFC-e build reference lookups. ECF references
            // are added after vendas and compras have run, so only notas manuais and NFC-e see
            // them.
            ProcessarPedidosCompra(ref _codigo, pedidosCompra);
            ProcessarPedidosVenda(ref _codigo, pedidosVenda);
            ProcessarChamados(ref _codigo, chamados);
            // Only sales that have an NF-e, a non-empty access key and a Recibo_CodStatus of
            // exactly "100" reach ProcessarVendas.
            ProcessarVendas(ref _codigo, vendas.Where(v => v.Nfe.IsNotNull() && v.Nfe.ChaveAcesso.IsNotNullOrEmpty() && v.Nfe.Recibo_CodStatus == "100"));
            ProcessarCompras(ref _codigo, compras);
            // ECF input is the given coupons plus every sale whose note model is Ecf. Each such
            // sale becomes a fresh Vendas_Ecf through TransformarVendaParaVendaEcf. ToList runs
            // this conversion once, before the loop starts.
            ProcessarVendasEcf(ref _codigo, vendasEcf
                .Concat(vendas.Where(venda => venda.ModeloNota.Ecf)
                    .Select(venda => new { venda, vendaEcf = new Vendas_Ecf() })
                    .Select(a => a.vendaEcf.TransformarVendaParaVendaEcf(a.venda))
                    .ToList()));
            // Sales with a Balcao note model go to the manual-note path. This filter is
            // independent of the NF-e and Ecf filters above.
            ProcessarNotasManuais(ref _codigo, vendas.Where(v => v.ModeloNota.Balcao));
            ProcessarVendasNfce(ref _codigo, vendasNfce);
        }

        private void ProcessarPedidosCompra(ref int codigo, IEnumerable<PedCompra> pedidosCompra)
        {
            foreach (var pedidoCompra in pedidosCompra)
            {
                try
                {
                    // Unlike most other paths, there is no item check here. Every purchase order
                    // that constructs without throwing is added, and none is registered as a
                    // reference.
                    var movimentacao = new Movimentacao(ref codigo, pedidoCompra, _pessoas.FirstOrDefault(p => p.CodigoFornecedor.Contains(pedidoCompra.Fornecedor)), _produtosServico, _tributacoesFederais);
                    Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    // The failing record is logged with the exception message, and the loop moves
                    // on to the next one.
                    ErrorInfo.AdicionarLog<PedCompra>("Movimentacao", ex.Message, pedidoCompra);
                }
            }
        }

        private void ProcessarPedidosVenda(ref int codigo, IEnumerable<PedVenda> pedidosVenda)
        {
            foreach (var pedidoVenda in pedidosVenda)
            {
                try
                {
                    var movimentacao = new Movimentacao(
                        ref codigo,
                        pedidoVenda,
                        _pessoas.FirstOrDefault(p => p.CodigoCliente.Contains(pedidoVenda.Cliente)),
                        _pessoas.FirstOrDefault(p => p.CodigoVendedor.Contains(pedidoVenda.Vendedor ?? "00000")),
                        _produtosServico,
                        _tributacoesFederais);

                    // Orders with no items are dropped and are not registered either, so later
                    // documents cannot reference them.
                    if (movimentacao.Itens.Any())
                    {
                        _movimentacoesReferenciadas.Add(new Tuple<int, string, OrigemMovimentacao>(movimentacao.Codigo, movimentacao.Numero, movimentacao.Origem));
                        Movimentacoes.Add(movimentacao);
                    }
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog<PedVenda>("Movimentacao", ex.Message, pedidoVenda);
                }
            }
        }

        private void ProcessarVendas(ref int codigo, IEnumerable<Vendas> vendas)
        {
            foreach (var venda in vendas)
            {
                try
                {
                    var pessoaEncontrada = _pessoas.FirstOrDefault(p => p.CodigoCliente.Contains(venda.Cliente));
                    // A sale whose client matches no person is skipped with no log entry.
                    if (pessoaEncontrada == null)
                        continue;

                    var movimentacao = new Movimentacao(
                        ref codigo,
                        venda,
                        _cfops[venda.Cfop].FirstOrDefault(),
                        pessoaEncontrada,
                        _pessoas.FirstOrDefault(p => p.CodigoVendedor == (venda.Vendedor ?? "00000")),
                        _pessoas.FirstOrDefault(p => p.CodigoTransportadora.Contains(venda.Transportadora_1 ?? "00000")),
                        _pessoas.Where(p => p.Tecnico.IsNotNull()).ToLookup(p => p.CodigoTecnico),
                        _produtosServico,
                        _tributacoesFederais,
                        _pagamentosRecebimentos,
                        _movimentacoesReferenciadas.ToLookup(m => m.Item2));

                    if (movimentacao.Itens.Any())
                    {
                        // Each nature-of-operation rule skips the sale when it fails. Code 8 needs
                        // a non-empty Suframa on the person, code 6 is checked per item below, and
                        // code 7 needs a foreign person.
                        if (movimentacao.CodigoNaturezaOperacao == 8 && movimentacao.Pessoa.Suframa.IsNullOrEmpty())
                            continue;

                        if (movimentacao.CodigoNaturezaOperacao == 6)
                        {
                            // Because && binds tighter than ||, an item passes this test in two
                            // cases. It passes when it is an ImportacaoPorEncomenda with a null
                            // CnpjEncomendante, and it passes whenever SiglaUfEncomendante is
                            // null. The sale is skipped only if every item passes. Itens is
                            // non-empty here, so All cannot be true by default.
                            if (movimentacao.Itens.All(i => i.DeclaracaoImportacao.TipoIntermedio == TipoIntermedio.ImportacaoPorEncomenda && i.DeclaracaoImportacao.CnpjEncomendante == null || i.DeclaracaoImportacao.SiglaUfEncomendante == null))
                                continue;
                        }
                        
                        if (movimentacao.CodigoNaturezaOperacao == 7 && movimentacao.Pessoa.TipoPessoa != TipoPessoa.Estrangeiro)
                            continue;

                        Movimentacoes.Add(movimentacao);
                    }
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog<Vendas>("Movimentacao", ex.Message, venda);
                }
            }
        }

        private void ProcessarCompras(ref int codigo, IEnumerable<Compras> compras)
        {
            foreach (var compra in compras)
            {
                try
                {
                    var movimentacao = new Movimentacao(
                        ref codigo,
                        compra,
                        _cfops[compra.Cfop].FirstOrDefault(),
                        _pessoas.FirstOrDefault(p => p.CodigoFornecedor.Contains(compra.Fornecedor)),
                        _pessoas.FirstOrDefault(p => p.CodigoTransportadora.Contains(compra.Transportadora1 ?? "00000")),
                        _produtosServico,
                        _tributacoesFederais,
                        _pagamentosRecebimentos,
                        _movimentacoesReferenciadas.ToLookup(m => m.Item2));

                    // Purchases are kept only if they have at least one item and a Total other
                    // than zero.
                    if (movimentacao.Itens.Any() && movimentacao.Total != 0)
                        Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog<Compras>("Movimentacao", ex.Message, compra);
                }
            }
        }


        private void ProcessarVendasEcf(ref int codigo, IEnumerable<Vendas_Ecf> cuponsFiscais)
        {
            foreach (var cupomFiscal in cuponsFiscais)
            {
                try
                {
                    var movimentacao = new Movimentacao(
                        ref codigo,
                        cupomFiscal,
                        _pessoas.FirstOrDefault(p => p.CodigoCliente.Contains(cupomFiscal.Cliente)),
                        _pessoas.FirstOrDefault(p => p.CodigoVendedor == cupomFiscal.Vendedor),
                        _pessoas.Where(p => p.Tecnico.IsNotNull()).ToLookup(p => p.CodigoTecnico),
                        _produtosServico,
                        _pagamentosRecebimentos,
                        _movimentacoesReferenciadas.ToLookup(m => m.Item2));

                    // Every coupon is kept and registered whatever its item count, so notas
                    // manuais and NFC-e processed afterwards can refer to it.
                    _movimentacoesReferenciadas.Add(new Tuple<int, string, OrigemMovimentacao>(movimentacao.Codigo, movimentacao.Numero, movimentacao.Origem));
                    Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog<Vendas_Ecf>("Movimentacao", ex.Message, cupomFiscal);
                }
            }
        }

        private void ProcessarVendasNfce(ref int codigo, IEnumerable<Vendas_Nfce> notasFiscaisConsumidorEletronica)
        {
            foreach (var notaFiscalConsumidorEletronica in notasFiscaisConsumidorEletronica)
            {
                try
                {
                    var movimentacao = new Movimentacao(
                        ref codigo,
                        notaFiscalConsumidorEletronica,
                        _pessoas.FirstOrDefault(p => p.CodigoCliente.Contains(notaFiscalConsumidorEletronica.Cliente)),
                        _pessoas.FirstOrDefault(p => p.CodigoVendedor == notaFiscalConsumidorEletronica.Vendedor),
                        _produtosServico,
                        _pagamentosRecebimentos,
                        _movimentacoesReferenciadas.ToLookup(m => m.Item2));

                    // NFC-e notes need at least one item and are never registered as references.
                    if (movimentacao.Itens.Any())
                        Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog<Vendas_Nfce>("Movimentacao", ex.Message, notaFiscalConsumidorEletronica);
                }
            }
        }

        private void ProcessarChamados(ref int codigo, IEnumerable<Chamado> chamados)
        {
            foreach (var chamado in chamados)
            {
                try
                {
                    var movimentacao = new Movimentacao(
                        ref codigo,
                        chamado,
                        _pessoas.FirstOrDefault(p => p.CodigoCliente.Contains(chamado.Cliente)),
                        _produtosServico,
                        _pessoas.Where(p => p.Tecnico.IsNotNull()).ToLookup(p => p.CodigoTecnico));

                    // Every service call that constructs is kept and registered before any sale or
                    // purchase is processed.
                    _movimentacoesReferenciadas.Add(new Tuple<int, string, OrigemMovimentacao>(movimentacao.Codigo, movimentacao.Numero, movimentacao.Origem));
                    Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog<Chamado>("Movimentacao", ex.Message, chamado);
                }
            }
        }

        private void ProcessarNotasManuais(ref int codigo, IEnumerable<Vendas> vendas)
        {
            foreach (var venda in vendas)
            {
                try
                {
                    var movimentacao = new Movimentacao(
                        ref codigo,
                        venda,
                        _pessoas.FirstOrDefault(p => p.CodigoCliente.Contains(venda.Cliente)),
                        _pessoas.FirstOrDefault(p => p.CodigoVendedor == venda.Vendedor),
                        _produtosServico,
                        _tributacoesFederais,
                        _pagamentosRecebimentos,
                        _movimentacoesReferenciadas.ToLookup(m => m.Item2));

                    // Manual notes need at least one item and are not registered, since nothing
                    // runs after them in AdicionarMovimentacoes.
                    if (movimentacao.Itens.Any())
                        Movimentacoes.Add(movimentacao);
                }
                catch (Exception ex)
                {
                    ErrorInfo.AdicionarLog<Vendas>("Movimentacao", ex.Message, venda);
                }
            }
        }
    }
}
