/*
 * Contract for an items view model: it raises an event when the item list changes and another when
 * a DAV item is cancelled. It also recalculates totals and gives state and tax-reform percentages
 * for a person and a tax setup.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public interface IItensViewModel
    {
        event EventHandler ListaAlteradaEvent;

        event EventHandler<ItemDto> CancelouItemDavEvent;

        void Totalizar();

        PercentualDto ObterPercentual(PessoaDto pessoa, bool calculadoPeloSistema, TributacaoEstadualDto tributacaoEstadual);

        PercentualReformaTributariaDto ObterPercentualReformaTributaria(PessoaDto pessoa, bool calculadoPeloSistema, TributacaoIbsCbsDto tributacaoIbsCbs);
    }
}
