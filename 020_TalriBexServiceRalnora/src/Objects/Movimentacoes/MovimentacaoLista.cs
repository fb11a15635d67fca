/*
 * Builds Movimentacao objects from raw Vendas and Compras rows, using lookups built once in the
 * constructor: products by CodigoInterno, federal taxes by Id and payables/receivables by
 * IdMovimentacao. AdicionarMovimentacoes filters sales by status, then processes sales before
 * purchases. For each row it resolves people from the shared list. Rows yielding no items are
 * dropped, and any exception is logged with its row and skipped, so one bad record does not stop
 * the batch.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Types;
using ProdutoServico = TalriBex.ServiceRalnora.Objects.Estoques.ProdutoServico;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class MovimentacaoLista
    {
        private readonly IEnumerable<Pessoa> _pessoas;
        private readonly ILookup<int, PagarReceber> _pagamentosRecebimentos;
        private readonly ILookup<string, ProdutoServico> _produtosServico;
        private readonly ILookup<int, TributacaoFederal> _tributacoesFederais;

        public MovimentacaoLista(
            IEnumerable<Pessoa> pessoas, IEnumerable<ProdutoServico> produtosServicos, 
            IEnumerable<TributacaoFederal> tributacoesFederais, IEnumerable<PagarReceber> pagamentosRecebimentos
        )
        {
            Movimentacoes = new List<Movimentacao>();
            _pessoas = pessoas;
            // ToLookup takes its contents at this point, groups duplicate keys together, and
            // returns an empty group for a missing key instead of throwing.
            _pagamentosRecebimentos = pagamentosRecebimentos.ToLookup(p => p.IdMovimentacao);
            _produtosServico = produtosServicos.ToLookup(p => p.CodigoInterno);
            _tributacoesFederais = tributacoesFederais.ToLookup(p => p.Id);
        }

        /// <summary>
        /// Nothing here clears the list, so repeated calls to AdicionarMovimentacoes append.
        /// </summary>
        public IList<Movimentacao> Movimentacoes { get; }

        public void AdicionarMovimentacoes(IEnumerable<Vendas> vendas, IEnumerable<Compras> compras)
        {
            // A sale passes only with a non-empty status that contains "autorizado" after
            // lowercasing, or "concluida" after RemoverAcentos and lowercasing, so "Concluída"
            // passes. Other statuses are skipped silently.
            ProcessarVendas(vendas.Where(v => v.Nfe_Status.IsNotNullOrEmpty() && (v.Nfe_Status.ToLower().Contains("autorizado") || v.Nfe_Status.RemoverAcentos().ToLower().Contains("concluida"))));
            ProcessarCompras(compras);
        }

        private void ProcessarVendas(IEnumerable<Vendas> vendas)
        {
            foreach (var venda in vendas)
            {
                try
                {
                    // A customer match needs both the numeric Cliente code and the Cliente type.
                    // With no match, pessoa stays null and is still passed on.
                    var pessoa = _pessoas.FirstOrDefault(p => p.CodigoCliente == venda.Cliente.ToInt() &&
                                                              p.TiposCadastro.Contains(TipoCadastroPessoa.Cliente));

                    // The seller is matched by exact Nome against Vendedor after
                    // RemoverEspacosInicioFim.
                    var vendedor = _pessoas.FirstOrDefault(p => p.TiposCadastro.Contains(TipoCadastroPessoa.Vendedor) &&
                                                                p.Nome == venda.Vendedor.RemoverEspacosInicioFim());

                    // An empty Transportadora_1 makes the predicate false for everyone, giving
                    // null without calling ToInt on empty text.
                    var transportadora = _pessoas.FirstOrDefault(p => venda.Transportadora_1.IsNotNullOrEmpty() &&
                                                                      p.CodigoTransportadora == venda.Transportadora_1.ToInt());

                    // Only technicians with a non-null Comissao are included, and the lookup is
                    // rebuilt for each sale.
                    var tecnicosEquipe = _pessoas.Where(p => p.TiposCadastro.Contains(TipoCadastroPessoa.Tecnico) && p.Comissao.IsNotNull()).ToLookup(p => p.Id);

                    var movimentacao = new Movimentacao(
                        venda,
                        pessoa,
                        vendedor,
                        transportadora,
                        tecnicosEquipe,
                        _produtosServico,
                        _tributacoesFederais,
                        _pagamentosRecebimentos
                    );

                    if (!movimentacao.Itens.Any()) continue;
                    Movimentacoes.Add(movimentacao);
                }
                catch (System.Exception e)
                {
                    ErrorInfo.AdicionarLog("Movimentacao", e.Message, venda);
                }
            }
        }

        private void ProcessarCompras(IEnumerable<Compras> compras)
        {
            foreach (var compra in compras)
            {
                try
                {
                    // Unlike sales, the supplier match checks no registration type, and a purchase
                    // without a supplier is skipped without being logged.
                    var pessoa = _pessoas.FirstOrDefault(p => p.CodigoFornecedor == compra.Fornecedor.ToInt());
                    if (pessoa == null) continue;

                    var transportadora = _pessoas.FirstOrDefault(p => compra.Transportadora_1.IsNotNullOrEmpty() && 
                                                                      p.CodigoTransportadora == compra.Transportadora_1.ToInt());

                    var movimentacao = new Movimentacao(
                        compra,
                        pessoa,
                        transportadora,
                        _produtosServico,
                        _tributacoesFederais,
                        _pagamentosRecebimentos
                    );

                    if (!movimentacao.Itens.Any()) continue;
                    Movimentacoes.Add(movimentacao);
                }
                catch (System.Exception e)
                {
                    ErrorInfo.AdicionarLog("Movimentacao", e.Message, compra);
                }
            }
        }
    }
}
