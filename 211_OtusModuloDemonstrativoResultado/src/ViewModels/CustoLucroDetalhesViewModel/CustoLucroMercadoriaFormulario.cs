/*
 * Builds a Formulario with a single annual detail tab. That tab wraps a detail view model, which
 * receives the search callback and the report printing service.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.ViewModels.DetalhesViewModel;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.CustoLucroDetalhesViewModel
{
    public class CustoLucroMercadoriaFormulario : Formulario
    {
        public CustoLucroMercadoriaFormulario(Action<CustoLucroMercadoriaDto> pesquisarInventario, IImpressaoRelatorioService impressaoRelatorioService)
        {
            // pesquisarInventario goes to the inner detail view model.
            // CustoLucroMercadoriaViewModel passes its Executar method here, so a search started
            // in the tab runs through that method.
            AdicionarProjetarAbas(new CustoLucroMercadoriaAnualDetalheAbaViewModel(new CustoLucroMercadoriaAnualDetalheViewModel(pesquisarInventario, impressaoRelatorioService)));
        }
    }
}
