/*
 * Summarizes a shift closing by comparing two sets of per-payment-type totals. Twelve settable
 * decimals hold the entered totals, and Total adds them. EspeciesRecebimento holds receipt lines,
 * and each derived "Apurado" property picks the first line whose Descricao matches a fixed label
 * and reads its ValorCalculado or Diferenca. TotalApurado and TotalDiferencaApurado add those
 * twelve lookups. Closing stock lines and a free-text note complete the record, and KnownType lets
 * a FechamentoDtoNull be serialized where a FechamentoDto is declared.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Turnos
{
    [KnownType(typeof(FechamentoDtoNull))]
    public class FechamentoDto
    {
        /// <summary>
        /// Stays at DateTime.MinValue until assigned.
        /// </summary>
        public virtual DateTime DataHoraFechamento { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Entered totals for the twelve payment types; Total adds these and never reads
        /// EspeciesRecebimento.
        /// </summary>
        public virtual decimal TotalEspecie { get; set; }
        public virtual decimal TotalCheque { get; set; }
        public virtual decimal TotalCartao { get; set; }
        public virtual decimal TotalVale { get; set; }
        public virtual decimal TotalValePresente { get; set; }
        public virtual decimal TotalCarteirasDigitais { get; set; }
        public virtual decimal TotalOutrasEspecies { get; set; }
        public virtual decimal TotalDepositoBancario { get; set; }
        public virtual decimal TotalTed { get; set; }
        public virtual decimal TotalDoc { get; set; }
        public virtual decimal TotalCreditoLoja { get; set; }
        public virtual decimal TotalPrazo { get; set; }
        /// <summary>
        /// IEnumerable covariance lets an empty sequence of the null subtype serve as the initial
        /// value; it yields no items, and the setter rejects null.
        /// </summary>
        IEnumerable<EstoqueFechamentoDto> estoquesFechamento = Enumerable.Empty<EstoqueFechamentoDtoNull>();
        public virtual IEnumerable<EstoqueFechamentoDto> EstoquesFechamento { get => estoquesFechamento ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Auxiliares.Turnos.EstoqueFechamentoDto> MelriRa.Application.Main.Dto.Auxiliares.Turnos.FechamentoDto::EstoquesFechamento()' is null."); set => estoquesFechamento = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Auxiliares.Turnos.EstoqueFechamentoDto> MelriRa.Application.Main.Dto.Auxiliares.Turnos.FechamentoDto::EstoquesFechamento()' to null."); }
        /// <summary>
        /// Receipt lines searched by the label lookups below; starts empty, so every lookup then
        /// yields zero.
        /// </summary>
        IEnumerable<DadosRelatorioConferenciaTurnoItemDto> especiesRecebimento = Enumerable.Empty<DadosRelatorioConferenciaTurnoItemDto>();
        public virtual IEnumerable<DadosRelatorioConferenciaTurnoItemDto> EspeciesRecebimento { get => especiesRecebimento ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.DadosRelatorioConferenciaTurnoItemDto> MelriRa.Application.Main.Dto.Auxiliares.Turnos.FechamentoDto::EspeciesRecebimento()' is null."); set => especiesRecebimento = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.DadosRelatorioConferenciaTurnoItemDto> MelriRa.Application.Main.Dto.Auxiliares.Turnos.FechamentoDto::EspeciesRecebimento()' to null."); }
        /// <summary>
        /// string.Equals here is ordinal and case-sensitive, and only the first match counts.
        /// Example: a "Dinheiro" line with ValorCalculado 150 and Diferenca -2 gives 150 here and
        /// -2 below. With no match the result is zero.
        /// </summary>
        public decimal TotalEspecieApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Dinheiro"))?.ValorCalculado ?? decimal.Zero;
        /// <summary>
        /// Reads the same first "Dinheiro" line as above, taking Diferenca instead of
        /// ValorCalculado.
        /// </summary>
        public decimal DiferencaEspecieApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Dinheiro"))?.Diferenca ?? decimal.Zero;
        public decimal TotalChequeApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Cheque"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaChequeApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Cheque"))?.Diferenca ?? decimal.Zero;
        /// <summary>
        /// The label includes the accent, so a line described as "Cartao" does not match and the
        /// result is zero.
        /// </summary>
        public decimal TotalCartaoApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Cartão"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaCartaoApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Cartão"))?.Diferenca ?? decimal.Zero;
        public decimal TotalValeApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Vale"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaValeApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Vale"))?.Diferenca ?? decimal.Zero;
        /// <summary>
        /// Must match "Vale Presente" exactly; the separate "Vale" lookup compares the whole
        /// string, so it does not pick up this line.
        /// </summary>
        public decimal TotalValePresenteApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Vale Presente"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaValePresenteApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Vale Presente"))?.Diferenca ?? decimal.Zero;
        public decimal TotalCarteirasDigitaisApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Carteira Digital"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaCarteirasDigitaisApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Carteira Digital"))?.Diferenca ?? decimal.Zero;
        /// <summary>
        /// Case matters: "Outras Espécies" with a capital E would not match.
        /// </summary>
        public decimal TotalOutrasEspeciesApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Outras espécies"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaOutrasEspeciesApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Outras espécies"))?.Diferenca ?? decimal.Zero;
        /// <summary>
        /// Matches only the exact accented, lower-case "Depósito bancário".
        /// </summary>
        public decimal TotalDepositoBancarioApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Depósito bancário"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaDepositoBancarioApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Depósito bancário"))?.Diferenca ?? decimal.Zero;
        /// <summary>
        /// The TED and DOC labels must be upper case to match.
        /// </summary>
        public decimal TotalTedApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("TED"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaTedApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("TED"))?.Diferenca ?? decimal.Zero;
        public decimal TotalDocApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("DOC"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaDocApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("DOC"))?.Diferenca ?? decimal.Zero;
        /// <summary>
        /// Matches only "Crédito loja", with the accent and lower-case "loja".
        /// </summary>
        public decimal TotalCreditoLojaApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Crédito loja"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaCreditoLojaApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Crédito loja"))?.Diferenca ?? decimal.Zero;
        public decimal TotalPrazoApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Prazo"))?.ValorCalculado ?? decimal.Zero;
        public decimal DiferencaPrazoApurado => EspeciesRecebimento.FirstOrDefault(x => x.Descricao.Equals("Prazo"))?.Diferenca ?? decimal.Zero;
        /// <summary>
        /// Adds the twelve ValorCalculado lookups, and each lookup enumerates EspeciesRecebimento
        /// again. Example: "Dinheiro" 150 and "Cartão" 300, with no other labels present, give 450;
        /// lines with unlisted labels are ignored.
        /// </summary>
        public virtual decimal TotalApurado => TotalEspecieApurado + TotalChequeApurado + TotalCartaoApurado + TotalValeApurado + TotalValePresenteApurado + TotalCarteirasDigitaisApurado + TotalOutrasEspeciesApurado + TotalDepositoBancarioApurado + TotalTedApurado + TotalDocApurado + TotalCreditoLojaApurado + TotalPrazoApurado;
        /// <summary>
        /// Adds the twelve Diferenca lookups in the same way. Example: -2 for "Dinheiro" and 5 for
        /// "Cheque" give 3.
        /// </summary>
        public virtual decimal TotalDiferencaApurado => DiferencaEspecieApurado + DiferencaChequeApurado + DiferencaCartaoApurado + DiferencaValeApurado + DiferencaValePresenteApurado + DiferencaCarteirasDigitaisApurado + DiferencaOutrasEspeciesApurado + DiferencaDepositoBancarioApurado + DiferencaTedApurado + DiferencaDocApurado + DiferencaCreditoLojaApurado + DiferencaPrazoApurado;
        /// <summary>
        /// Example: TotalEspecie 100 and TotalCartao 250, with the rest zero, give 350, whatever
        /// EspeciesRecebimento holds.
        /// </summary>
        public virtual decimal Total => TotalEspecie + TotalCheque + TotalCartao + TotalVale + TotalValePresente + TotalCarteirasDigitais + TotalOutrasEspecies + TotalDepositoBancario + TotalTed + TotalDoc + TotalCreditoLoja + TotalPrazo;
        /// <summary>
        /// Note starts empty and its setter throws ArgumentNullException on null.
        /// </summary>
        string observacao = string.Empty;
        public virtual string Observacao { get => observacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Turnos.FechamentoDto::Observacao()' is null."); set => observacao = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Turnos.FechamentoDto::Observacao()' to null."); }
    }
}
