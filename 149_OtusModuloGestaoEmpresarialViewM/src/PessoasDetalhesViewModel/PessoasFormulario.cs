/*
 * Builds the pessoas form: the constructor creates a PessoasDetalheViewModel from the given search
 * delegate and report service, wraps it in a PessoasDetalheAbaViewModel and registers that tab
 * through AdicionarProjetarAbas.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.PessoasDetalhesViewModel
{
    public class PessoasFormulario : Formulario
    {
        public PessoasFormulario(Action<PesquisaDto, Action<IEnumerable<PessoaResumoDto>>> pesquisarPessoas,
            IImpressaoRelatorioService impressaoRelatorioService)
        {
            AdicionarProjetarAbas(new PessoasDetalheAbaViewModel(new PessoasDetalheViewModel(pesquisarPessoas, impressaoRelatorioService)));
        }
    }
}
