/*
 * Checks, with xUnit, the values that application DTOs compute from their own state: order and
 * fuelling totals, shift-closing differences, status flags, and which party or person type a DTO
 * reports. Each Fact builds its own DTOs with object initializers, so no state is shared between
 * tests. Several tests change one property on the same object between asserts, so any change in an
 * assert comes from that property alone. A few tests read a nested object such as Situacao without
 * assigning it, so they also require the DTO's constructor to create it.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using Xunit;

namespace Suite.Tests.ApplicationMainDto
{
    public class ApplicationMainDtoTests
    {
        [Fact]
        public void A_new_quotation_starts_drawn_up_in_progress_and_not_yet_open_to_proposals()
        {
            var cotacao = new CotacaoDto();

            // Situacao is never assigned here, so a new CotacaoDto must create it with code 1
            // already set.
            Assert.Equal(1, cotacao.Situacao.Codigo);
            Assert.Equal("Em elaboração", cotacao.Situacao.Descricao);
            Assert.True(cotacao.EmAndamento);
            Assert.False(cotacao.RecebeProposta);
            Assert.False(cotacao.Concluida);
        }

        [Fact]
        public void The_payer_of_a_cte_is_the_party_its_taker_kind_names()
        {
            var expedidor = new PessoaDto { Nome = "Expedidor" };
            var destinatario = new PessoaDto { Nome = "Destinatario" };
            var cte = new ConhecimentoTransporteEletronicoDto { Expedidor = expedidor, Destinatario = destinatario };

            // With TipoTomador left at its default, the recipient is the payer. Assert.Same
            // requires the very instance assigned, not an equal copy.
            Assert.Same(destinatario, cte.ObterTomador());
            cte.TipoTomador = TipoTomador.Expedidor;
            Assert.Same(expedidor, cte.ObterTomador());
        }

        [Fact]
        public void An_online_order_totals_shipping_and_items_less_discount_plus_interest()
        {
            var pedido = new PedidoEcommerceDto
            {
                EnvioValor = 10m,
                Desconto = 5m,
                Pagamento = new PagamentoEcommerceDto { Juros = 2m },
                Itens = new List<ItemPedidoEcommerceDto>
                {
                    new ItemPedidoEcommerceDto { Quantidade = 2m, Preco = 30m },
                    new ItemPedidoEcommerceDto { Quantidade = 1m, Preco = 40m }
                }
            };

            // Items give 2 × 30 + 1 × 40 = 100; shipping 10 makes 110; discount 5 makes 105; the
            // payment's interest 2 makes 107.
            Assert.Equal(107m, pedido.TotalPedido);
        }

        [Fact]
        public void A_shift_closing_shows_what_the_operator_counted_over_what_the_system_expected()
        {
            var fechamento = new FechamentoDto
            {
                EspeciesRecebimento = new[]
                {
                    new DadosRelatorioConferenciaTurnoItemDto { Descricao = "Dinheiro", ValorCalculado = 150m, ValorInformado = 140m },
                    new DadosRelatorioConferenciaTurnoItemDto { Descricao = "Cheque", ValorCalculado = 50m, ValorInformado = 55m }
                }
            };

            Assert.Equal(-10m, fechamento.DiferencaEspecieApurado);
            Assert.Equal(5m, fechamento.DiferencaChequeApurado);
            Assert.Equal(0m, fechamento.DiferencaCartaoApurado);
        }

        [Fact]
        public void A_fuelling_pays_its_total_less_discount_unless_it_never_happened()
        {
            var abastecimento = new AbastecimentoRelatorioDto { Total = 100m, Desconto = 5m, Status = StatusDoAbastecimento.EmitidoCupomFiscal };
            // With a fiscal coupon issued, the amount paid is 100 − 5 = 95.
            Assert.Equal(95m, abastecimento.ValorPago);

            // Total and Desconto stay at 100 and 5 throughout, so the zero comes from each of
            // these three statuses alone.
            foreach (var status in new[] { StatusDoAbastecimento.AguardandoInicioAbastecimento, StatusDoAbastecimento.AbastecimentoCancelado, StatusDoAbastecimento.AbastecimentoNaoRealizado })
            {
                abastecimento.Status = status;
                Assert.Equal(0m, abastecimento.ValorPago);
            }
        }

        [Fact]
        public void Only_a_pending_dav_can_be_invoiced()
        {
            var dav = new MovimentacaoDto { Tipo = TipoMovimentacao.Dav };
            // Situacao is read without being assigned, so a new MovimentacaoDto must create it;
            // code 1 is the pending state.
            dav.Situacao.Codigo = 1;
            Assert.True(dav.PodeFaturarDav);

            dav.Situacao.Codigo = 2;
            Assert.False(dav.PodeFaturarDav);

            // The kind matters as well as the state: a budget (Orcamento) in state 1 still cannot
            // be invoiced.
            var orcamento = new MovimentacaoDto { Tipo = TipoMovimentacao.Orcamento };
            orcamento.Situacao.Codigo = 1;
            Assert.False(orcamento.PodeFaturarDav);
        }

        [Fact]
        public void An_item_counts_as_outgoing_or_auxiliary_by_its_movement_kind()
        {
            // The default movement kind of a new ItemDto counts as neither outgoing nor auxiliary.
            var item = new ItemDto();
            Assert.False(item.Saida);
            Assert.False(item.IsDocumentoAuxiliar);

            item.TipoMovimentacao = TipoMovimentacao.Compras;
            Assert.True(item.IsDocumentoAuxiliar);
            Assert.False(item.Saida);

            // DocumentoVendas80Colunas counts both as a Dav and as outgoing, while Compras is
            // auxiliary but not outgoing.
            item.TipoMovimentacao = TipoMovimentacao.DocumentoVendas80Colunas;
            Assert.True(item.Dav);
            Assert.True(item.Saida);
        }

        [Fact]
        public void An_output_setting_refuses_null_and_keeps_what_it_held()
        {
            var saida = new SaidaDto();
            var sequencia = new SelecaoDto();
            saida.SequenciaMovimentacaoDav = sequencia;

            // The setter throws on null before storing anything, so the earlier instance is still
            // held afterwards.
            Assert.Throws<ArgumentNullException>(() => saida.SequenciaMovimentacaoDav = null);
            Assert.Same(sequencia, saida.SequenciaMovimentacaoDav);
        }

        [Fact]
        public void A_person_reads_as_individual_company_or_foreign_by_which_part_is_real()
        {
            var pessoa = new PessoaDto();
            // With neither Fisica nor Juridica set, a new person reads as foreign and is not a
            // company.
            Assert.Equal("Estrangeira", pessoa.TipoCadastroToText);
            Assert.False(pessoa.IsJuridica);

            pessoa.Juridica = new JuridicaDto();
            Assert.Equal("Jurídica", pessoa.TipoCadastroToText);
            Assert.True(pessoa.IsJuridica);

            // Juridica is still set here, so the expected Física shows that Fisica takes
            // precedence when both parts are present.
            pessoa.Fisica = new FisicaDto();
            Assert.Equal("Física", pessoa.TipoCadastroToText);
        }
    }
}
