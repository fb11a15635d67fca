/*
 * Form that holds the account chart tab. The constructor wraps a new GraficoContasViewModel in a
 * GraficoContasAbaViewModel and hands it to AdicionarProjetarAbas, passing the caller's action
 * straight through to the view model.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas
{
    public class GraficoContasFormulario : Formulario
    {
        public GraficoContasFormulario(Action<Action<IEnumerable<ContaMovimentacaoDto>>> atualizarGraficosContasAction)
        {
            AdicionarProjetarAbas(new GraficoContasAbaViewModel((new GraficoContasViewModel(atualizarGraficosContasAction))));
        }
    }
}
