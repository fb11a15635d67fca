/*
 * Builds the movements form in one of two shapes. Given a single movement, it holds one movements
 * tab showing just that record. Given search delegates, it builds a movements tab and an items
 * tab. It adds a fuel-dispensing tab only when DadosSistema.IsPostoCombustivel is true, then adds
 * all the tabs at once through AdicionarProjetarAbas.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel
{
    public class MovimentacoesFormulario : Formulario
    {
        /// <summary>
        /// Single-record shape, which adds its one tab through AdicionarAba rather than
        /// AdicionarProjetarAbas.
        /// </summary>
        public MovimentacoesFormulario(MovimentacaoGestaoEmpresarialDto movimentacao, IImpressaoRelatorioService impressaoRelatorioService)
        {
            // Movimentacoes
            AdicionarAba(new MovimentacoesDetalheAbaViewModel(new MovimentacoesDetalheViewModel(movimentacao, impressaoRelatorioService)));
        }

        public MovimentacoesFormulario(Action<PesquisaDto, Action<IEnumerable<MovimentacaoGestaoEmpresarialDto>>> pesquisarMovimentacoes,
                                       Action<PesquisaDto, Action<IEnumerable<ItemMovimentacaoDto>>> pesquisarItensMovimentacoes, 
                                       Action<PesquisaDto, Action<IEnumerable<AbastecimentoResumoDto>>> pesquisarAbastecimentos, 
                                       Action<Action<IEnumerable<BicoDto>>> obterBicos, 
                                       IImpressaoRelatorioService impressaoRelatorioService)

        {
            var abas = new List<IAbaViewModelBase>
            {
                // Movimentacoes
                new MovimentacoesDetalheAbaViewModel(new MovimentacoesDetalheViewModel(
                    pesquisarMovimentacoes, impressaoRelatorioService)),

                // Itens Movimentacoes
                new MovimentacoesItensDetalheAbaViewModel(new MovimentacoesItensDetalheViewModel(
                    pesquisarItensMovimentacoes, impressaoRelatorioService))
            };

            // When this flag is false, the pesquisarAbastecimentos and obterBicos delegates are
            // accepted but never used.
            if (DadosSistema.IsPostoCombustivel)
            {
                // Abastecimentos
                abas.Add( new MovimentacoesAbastecimentosDetalheAbaViewModel(new MovimentacoesAbastecimentosDetalheViewModel(
                    pesquisarAbastecimentos, obterBicos, impressaoRelatorioService)));
            }

            // Tabs go in list order: movements, items, then abastecimentos when present.
            AdicionarProjetarAbas(abas.ToArray());
        }
    }
}
