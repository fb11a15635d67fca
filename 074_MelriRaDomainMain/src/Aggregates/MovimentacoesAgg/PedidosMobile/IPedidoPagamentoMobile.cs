/*
 * Contract for a payment on a mobile order: it holds a Valor and converts itself into the sale's
 * ItemPagamento and into PgtoDto entries for the electronic coupon.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public interface IPedidoPagamentoMobile
    {
        decimal Valor { get; }
        ItemPagamento CriarItemPagamento(decimal valor, IPessoaRepositoryRead pessoaRepositoryRead);
        /// <summary>
        /// Returns a sequence, so one payment can yield more than one PgtoDto.
        /// </summary>
        IEnumerable<PgtoDto> CriarPgtoDto();
    }
}
