/*
 * Turns the winning supplier choices of a quotation into purchase orders, one per winning
 * participant. PodeGerar gates the action on status code 3 or 4 and at least one winner. Gerar
 * checks that no winning item is free-typed and groups the winners by participant. It then
 * confirms with the user, creates each order through GerarPedidoDoFornecedor, and records the
 * orders on the quotation with RegistrarPedidosGeradosAsync or FecharAsync. Quantity rounding to
 * the supplier's sale multiple is computed twice, for the warning and for the order, so the two
 * calculations must stay in step.
 */
namespace Otus.Modulo.Cotacoes.Services
{
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Compras.Cotacoes;
    using MelriRa.Application.Main.Dto.Financeiros.Formas;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Distributed.Wcf.Main.Contracts.ComprasModulo;
    using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// Gera um pedido de compra em rascunho para cada fornecedor vencedor da cotação.
    /// </summary>
    public static class GeradorPedidoCompraCotacao
    {
        /// <summary>
        /// True only for a non-null quotation whose Situacao.Codigo is 3 or 4 and that has at least
        /// one apuração with PossuiVencedor. A null Apuracoes list counts as empty.
        /// </summary>
        public static Boolean PodeGerar(CotacaoDto cotacaoDto)
        {
            if (cotacaoDto != null && (cotacaoDto.Situacao.Codigo == 3 || cotacaoDto.Situacao.Codigo == 4))
            {
                return cotacaoDto.Apuracoes.ToListEmptyWhenNull().Any(x => x.PossuiVencedor);
            }

            return false;
        }

        public static async Task<CotacaoDto> Gerar(IWService service, CotacaoDto cotacaoDto)
        {
            // Null is returned for "nothing to do", for a cancelled dialog and for a failure
            // alike, so callers cannot tell these cases apart.
            var apuracoes = cotacaoDto.Apuracoes.ToListEmptyWhenNull().Where(x => x.PossuiVencedor).ToList();
            if (!apuracoes.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum item da cotação possui fornecedor vencedor.", false, HorizontalAlignment.Center);
                return null;
            }

            var itensCotacao = cotacaoDto.Itens.ToListEmptyWhenNull();
            // Each winner is matched to its item by ItemCotacaoReferencia. Winners with no
            // matching item are dropped here and skipped again later rather than blocking. Any
            // free-typed item blocks the whole run, because each order item is later resolved
            // through ProdutoServicoEmpresaReferencia.
            var itensLivres = apuracoes.Select(x => itensCotacao.FirstOrDefault(item => item.Id == x.ItemCotacaoReferencia))
                                       .Where(item => item != null && item.IsItemLivre)
                                       .ToList();
            if (itensLivres.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Os itens abaixo foram digitados livremente e precisam ser vinculados a um produto do cadastro antes de gerar os pedidos (aba Itens, botão 'Vincular produto'):\n" + String.Join(Environment.NewLine, itensLivres.Select(x => x.Descricao)), false, HorizontalAlignment.Left);
                return null;
            }

            var participantes = cotacaoDto.Participantes.ToListEmptyWhenNull();
            // Groups by winning participant id. Groups whose participant is missing from
            // Participantes are dropped silently, so their items are neither ordered nor listed.
            // Example: winners A and B for participant 7 and C for 9 give two groups, 7 with 2
            // items and 9 with 1.
            var grupos = apuracoes.GroupBy(x => x.ParticipanteVencedorReferencia)
                                  .Select(g => new GrupoPedido { Participante = participantes.FirstOrDefault(p => p.Id == g.Key), Apuracoes = g.ToList() })
                                  .Where(g => g.Participante != null)
                                  .ToList();

            var resumoGrupos = String.Join(Environment.NewLine, grupos.Select(g => String.Format("{0}: {1} item(ns)", g.Participante.Fornecedor.Nome, g.Apuracoes.Count)));
            // These lines only warn the user; the real rounding is applied again in
            // GerarPedidoDoFornecedor.
            var ajustes = ObterAjustesPorMultiplo(grupos, itensCotacao);
            var avisoAjustes = ajustes.Any() ? "\n\nOs itens abaixo serão pedidos em quantidade maior, por causa do múltiplo de venda do fornecedor:\n" + String.Join(Environment.NewLine, ajustes) : String.Empty;
            // Earlier generations do not block a new run; the user is only told that confirming
            // will create additional orders.
            var pedidosAnteriores = cotacaoDto.PedidosCompraGerados.ToListEmptyWhenNull();
            var avisoGeracaoAnterior = pedidosAnteriores.Any() ? "\n\nAtenção: esta cotação já gerou os pedidos de compra abaixo. Gerar novamente cria outros pedidos.\n" + String.Join(Environment.NewLine, pedidosAnteriores.Select(x => String.Format("{0} - {1}", x.Numero, x.NomeFornecedor))) : String.Empty;
            var resultadoDialogo = DialogoFactory.MostrarDialogoSimNao(String.Format("Será gerado um pedido de compra para cada fornecedor vencedor:\n{0}{1}{2}\n\nContinuar?", resumoGrupos, avisoAjustes, avisoGeracaoAnterior), false, 0, HorizontalAlignment.Left);
            // Any answer other than Yes stops here, before any service call is made.
            if (resultadoDialogo != MessageBoxResult.Yes)
            {
                return null;
            }

            var pedidosGerados = new List<PedidoCompraGeradoDto>();
            try
            {
                LoaderProcessoService.MostrarLoader("Gerando pedidos de compra...");
                // The logged company is loaded once and passed as the emitting party to every item
                // of every order.
                var emitente = service.Canal<IPessoaModuleService, PessoaDto>(s => s.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

                // Orders are awaited one after another, each saved by AdicionarAsync before the
                // next starts. If a later order throws, pedidosGerados holds exactly the orders
                // already saved.
                foreach (var grupo in grupos)
                {
                    var pedido = await GerarPedidoDoFornecedor(service, cotacaoDto, grupo.Participante, grupo.Apuracoes, itensCotacao, emitente);
                    pedidosGerados.Add(new PedidoCompraGeradoDto { ParticipanteReferencia = grupo.Participante.Id, MovimentacaoReferencia = pedido.Id, Numero = pedido.Numero, NomeFornecedor = grupo.Participante.Fornecedor.Nome });
                }

                var observacao = "Pedidos de compra gerados: " + String.Join(", ", pedidosGerados.Select(x => String.Format("{0} ({1})", x.Numero, x.NomeFornecedor)));
                // Status 4 only records the new orders. Any other status goes through FecharAsync,
                // which also receives the orders and note. The returned quotation is what Gerar
                // hands back to the caller.
                var estavaFechada = cotacaoDto.Situacao.Codigo == 4;
                var cotacaoAtualizada = estavaFechada
                    ? await service.Canal<ICotacaoModuleService, Task<CotacaoDto>>(s => s.RegistrarPedidosGeradosAsync(cotacaoDto.Id, pedidosGerados, observacao))
                    : await service.Canal<ICotacaoModuleService, Task<CotacaoDto>>(s => s.FecharAsync(cotacaoDto.Id, pedidosGerados, observacao));

                // The loader is hidden before the summary dialog so it does not stay on screen
                // behind it. The finally block hides it again on every exit path.
                LoaderProcessoService.EsconderLoader();
                var resumoSucesso = String.Join(Environment.NewLine, pedidosGerados.Select(x => String.Format("{0} - {1}", x.Numero, x.NomeFornecedor)));
                DialogoFactory.MostrarDialogoConfirma(estavaFechada
                    ? String.Format("{0} pedido(s) de compra foram gerados:\n{1}", pedidosGerados.Count, resumoSucesso)
                    : String.Format("A cotação foi fechada e {0} pedido(s) de compra foram gerados:\n{1}", pedidosGerados.Count, resumoSucesso), false, HorizontalAlignment.Left);
                return cotacaoAtualizada;
            }
            catch (Exception erro)
            {
                LoaderProcessoService.EsconderLoader();
                // Order numbers created before the exception are listed so the user can check
                // them. The quotation update runs only after the loop, so it was not reached.
                var pedidosGeradosInfo = pedidosGerados.Any() ? "\nPedidos já criados antes da falha: " + String.Join(", ", pedidosGerados.Select(x => x.Numero.ToString())) + ". A situação da cotação não foi alterada — verifique-os antes de tentar novamente." : String.Empty;
                HelperException.ShowLastException(erro, "Falha ao gerar os pedidos de compra." + pedidosGeradosInfo, false, false);
                return null;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Builds one warning line per winning item whose requested quantity is not already a
        /// multiple of the winning proposal's MultiploVenda. Items with no proposal, or a multiple
        /// of zero or less, produce no line.
        /// </summary>
        private static List<String> ObterAjustesPorMultiplo(IEnumerable<GrupoPedido> grupos, List<ItemCotacaoDto> itensCotacao)
        {
            var avisos = new List<String>();
            foreach (var grupo in grupos)
            {
                var resposta = grupo.Participante.RespostaCorrente;
                foreach (var apuracao in grupo.Apuracoes)
                {
                    var item = itensCotacao.FirstOrDefault(x => x.Id == apuracao.ItemCotacaoReferencia);
                    if (item == null)
                    {
                        continue;
                    }

                    var proposta = resposta.Propostas.ToListEmptyWhenNull().FirstOrDefault(x => x.ItemCotacaoReferencia == item.Id);
                    if (proposta == null || proposta.MultiploVenda <= 0)
                    {
                        continue;
                    }

                    // Rounds up to the next multiple. With Quantidade 10 and MultiploVenda 4: 10/4
                    // = 2.5, Ceiling gives 3, and 3×4 = 12, so the line reports 10 becoming 12.
                    // With Quantidade 8 the result stays 8 and no line is added.
                    var quantidadePedida = (Decimal)Math.Ceiling(item.Quantidade / proposta.MultiploVenda) * proposta.MultiploVenda;
                    if (quantidadePedida != item.Quantidade)
                    {
                        avisos.Add(String.Format("{0} ({1}): {2:N2} passa para {3:N2}", item.Descricao, grupo.Participante.Fornecedor.Nome, item.Quantidade, quantidadePedida));
                    }
                }
            }

            return avisos;
        }

        private static async Task<MovimentacaoDto> GerarPedidoDoFornecedor(IWService service, CotacaoDto cotacaoDto, ParticipanteCotacaoDto participante, List<ApuracaoItemDto> apuracoes, List<ItemCotacaoDto> itensCotacao, PessoaDto emitente)
        {
            // The full supplier record is loaded from the participant's PessoaReferencia. It
            // becomes the order's Pessoa, is attached to each item, and supplies the default
            // payment form.
            var fornecedor = service.Canal<IPessoaModuleService, PessoaDto>(s => s.ObterPessoaPorId(participante.Fornecedor.PessoaReferencia));
            var movimentacaoDto = new MovimentacaoDto(TipoMovimentacao.PedidoCompra);
            // The service fills in a new purchase-order movement. Its CalculadoPeloSistema flag is
            // passed on to every item.
            var baseDto = await service.Canal<IMovimentacaoEntradaModuleService, Task<MovimentacaoBaseDto>>(s => s.AtualizarDtoAsync(movimentacaoDto));
            baseDto.Pessoa = fornecedor;
            var resposta = participante.RespostaCorrente;
            // Holds the largest delivery term among the items. For example, items with 5 and 12
            // days give 12, and the forecast date becomes now plus 12 days.
            var prazoEntrega = 0;
            var itensDto = new List<ItemDto>();
            foreach (var apuracao in apuracoes)
            {
                var itemCotacao = itensCotacao.FirstOrDefault(x => x.Id == apuracao.ItemCotacaoReferencia);
                if (itemCotacao == null)
                {
                    continue;
                }

                var proposta = resposta.Propostas.ToListEmptyWhenNull().FirstOrDefault(x => x.ItemCotacaoReferencia == itemCotacao.Id);
                var quantidadePedida = itemCotacao.Quantidade;
                if (proposta != null && proposta.MultiploVenda > 0)
                {
                    // Same rounding as ObterAjustesPorMultiplo, so the ordered quantity matches
                    // the quantity shown in the confirmation warning.
                    quantidadePedida = (Decimal)Math.Ceiling(quantidadePedida / proposta.MultiploVenda) * proposta.MultiploVenda;
                }

                // With no proposal the term is 0. Otherwise the proposal's own days are used when
                // positive, then the response-level days, and finally 0.
                var prazoItem = proposta == null ? 0 : proposta.PrazoEntregaDias > 0 ? proposta.PrazoEntregaDias : resposta == null ? 0 : resposta.PrazoEntregaDias;
                if (prazoItem > prazoEntrega)
                {
                    prazoEntrega = prazoItem;
                }

                // A missing product throws. This aborts this order and all later ones, and the
                // error is handled by the catch in Gerar.
                var produtoEmpresa = service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(s => s.ObterProdutoServicoEmpresaPorId(new[] { itemCotacao.ProdutoServicoEmpresaReferencia })).FirstOrDefault();
                if (produtoEmpresa.IsNull())
                {
                    throw new Exception(String.Format("O produto do item {0} não foi encontrado no cadastro.", itemCotacao.Descricao));
                }

                var itemDto = CriarItemPedido(service, produtoEmpresa, itemCotacao, quantidadePedida, apuracao.PrecoUnitario, fornecedor, emitente, baseDto.CalculadoPeloSistema);
                // The service signals an item it could not build by returning the ItemDtoNull
                // object, which is treated as a failure.
                if (itemDto.Is<ItemDtoNull>())
                {
                    throw new Exception(String.Format("Não foi possível montar o item {0} do pedido de compra.", itemCotacao.Descricao));
                }

                // Items are numbered 1, 2, 3… in the order they are added, so skipped apurações
                // leave no gaps.
                itemDto.Numero = itensDto.Count + 1;
                itensDto.Add(itemDto);
            }

            baseDto.ToDo<MovimentacaoDto>(x =>
            {
                x.Itens = itensDto;
                x.Observacao = String.Format("Pedido de compra gerado a partir da cotação número {0} - {1}", cotacaoDto.Numero, cotacaoDto.Descricao);
                // The supplier's payment form is copied only when it is not the null object.
                // Otherwise the value set by AtualizarDtoAsync is kept.
                if (fornecedor.Fornecedor.FormaPagamento.IsNot<FormaPagamentoDtoNull>())
                {
                    x.FormaPagamento = fornecedor.Fornecedor.FormaPagamento;
                }

                if (prazoEntrega > 0)
                {
                    // No forecast date is set when no item has a positive delivery term.
                    x.DataHoraPrevisao = DateTime.Now.AddDays(prazoEntrega);
                }
            });

            // Saves the order. The returned Id and Numero are what Gerar stores in
            // PedidoCompraGeradoDto.
            return await service.Canal<IPedidoCompraModuleService, Task<MovimentacaoDto>>(s => s.AdicionarAsync((MovimentacaoDto)baseDto));
        }

        /// <summary>
        /// The rounded quantity fills both QuantidadeInformada and QuantidadeVendidaMovimentacao.
        /// The unit price is the winning price from the apuração. .Result blocks on the service
        /// task until the item is returned.
        /// </summary>
        private static ItemDto CriarItemPedido(IWService service, ProdutoServicoEmpresaDto produtoEmpresa, ItemCotacaoDto itemCotacao, Decimal quantidade, Decimal precoUnitario, PessoaDto fornecedor, PessoaDto emitente, Boolean calculadoPeloSistema)
        {
            var estoque = MontarEstoquePedido(produtoEmpresa, itemCotacao, quantidade);
            var itemDto = new ItemDto
            {
                ProdutoServicoEmpresaReferencia = produtoEmpresa.Id,
                PrecoUnitarioInformado = precoUnitario,
                QuantidadeInformada = quantidade,
                Estoque = estoque,
                CondicaoEspecial = produtoEmpresa.CondicaoEspecial,
                LimiteDesconto = produtoEmpresa.LimiteDesconto,
                CalculadoPeloSistema = calculadoPeloSistema,
                PessoaMovimentacao = fornecedor,
                EmpresaMovimentacao = emitente,
                QuantidadeVendidaMovimentacao = quantidade,
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                TipoMovimentacao = TipoMovimentacao.PedidoCompra,
            };

            return service.Canal<IMovimentacaoEntradaModuleService, Task<ItemDto>>(s => s.CriarItemMovimentacao(itemDto)).Result;
        }

        private static EstoqueDto MontarEstoquePedido(ProdutoServicoEmpresaDto produtoEmpresa, ItemCotacaoDto itemCotacao, Decimal quantidade)
        {
            // Only grades with a positive quantity are passed on, keyed by EstoqueReferencia.
            // ToDictionary throws if two grades share the same EstoqueReferencia.
            var gradesItem = itemCotacao.Grades.ToListEmptyWhenNull().Where(x => x.Quantidade > 0).ToDictionary(x => x.EstoqueReferencia, x => x.Quantidade);
            return EstoquePedidoCompra.Montar(produtoEmpresa, gradesItem, quantidade);
        }

        /// <summary>
        /// Agrupa os itens vencedores de cotação por fornecedor, mantendo o participante vencedor.
        /// </summary>
        private class GrupoPedido
        {
            public ParticipanteCotacaoDto Participante { get; set; }
            /// <summary>
            /// Every apuração in this list has the same winning participant as Participante.
            /// </summary>
            public List<ApuracaoItemDto> Apuracoes { get; set; }
        }
    }
}
