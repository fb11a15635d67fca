/*
 * Checks the fueling record: how its constructors derive litres and meter readings, how a fueling
 * that passes the meter's million is split in two, and how a nozzle price is applied only when the
 * fueling has none.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using Xunit;

namespace Suite.Tests.Concentrador
{
    public class AbastecimentoTests
    {
        [Fact]
        public void A_fueling_read_from_the_controller_takes_the_litres_that_give_its_total_at_its_price()
        {
            var abastecimento = new Abastecimento("01", new DateTime(2024, 1, 5, 14, 25, 30), TimeSpan.Zero, 5.99m, 8.30m, 50.00m, 1000.00m, "", "");

            // The litres are derived from the total and price (8.348), not taken from the 8.30
            // argument.
            Assert.Equal(8.348m, abastecimento.Litros);
            // The expected 991.65 equals the final 1000.00 minus 8.35, the litres rounded to two
            // places.
            Assert.Equal(991.65m, abastecimento.EncerranteInicial);
            Assert.True(abastecimento.Valido);
            Assert.False(abastecimento.PossuiViradaMilhao);
        }

        [Fact]
        public void A_fueling_across_the_million_of_the_meter_is_split_at_the_million()
        {
            var ultimo = new Abastecimento("a0", "b1", "p1", 1, 10m, 999980m, 999990m, 5m, 50m, 1, "1");
            // This fueling ends at meter 20 after 30 litres, while the last one ended at 999990,
            // so it crosses the million.
            var atual = new Abastecimento("01", new DateTime(2024, 1, 5, 14, 25, 30), TimeSpan.Zero, 5m, 30m, 150m, 20m, "", "");
            Assert.True(atual.PossuiViradaMilhao);

            // The split-off part covers 999990 up to the million: 10 litres at 5 = 50. The current
            // fueling keeps the rest from 0: 20 litres and 100, so 50 + 100 still equals the
            // original 150.
            var ateMilhao = atual.GerarAbastecimentoViradaMilhao(ultimo);

            Assert.Equal(10m, ateMilhao.Litros);
            Assert.Equal(999990m, ateMilhao.EncerranteInicial);
            Assert.Equal(1000000m, ateMilhao.EncerranteFinal);
            Assert.Equal(50m, ateMilhao.ValorTotal);
            // The split-off part gets an earlier timestamp so it sorts before the current fueling.
            Assert.True(ateMilhao.DataHora < atual.DataHora);
            Assert.Equal(0m, atual.EncerranteInicial);
            Assert.Equal(20m, atual.Litros);
            Assert.Equal(100m, atual.ValorTotal);
        }

        [Fact]
        public void The_nozzle_price_fills_only_a_fueling_without_price()
        {
            var abastecimento = new Abastecimento("a1", "b1", "p1", 1, 10m, 0m, 10m, 0m, 0m, 1, "1");

            abastecimento.SetarPrecoUnitario(5.555m);
            // The second price is ignored because the first already set one. The total is 10 ×
            // 5.555 = 55.55.
            abastecimento.SetarPrecoUnitario(6m);

            Assert.Equal(5.555m, abastecimento.PrecoUnitario);
            Assert.Equal(55.55m, abastecimento.ValorTotal);
        }
    }
}
