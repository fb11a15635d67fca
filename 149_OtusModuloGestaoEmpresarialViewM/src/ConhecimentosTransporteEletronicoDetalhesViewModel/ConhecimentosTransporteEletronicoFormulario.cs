/*
 * Builds the CT-e form with a single tab that wraps the detail view model. The constructor used
 * decides between a one-record view and a searchable view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.ConhecimentosTransporteEletronicoDetalhesViewModel
{
    public class ConhecimentosTransporteEletronicoFormulario : Formulario
    {
        public ConhecimentosTransporteEletronicoFormulario(ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronico, IImpressaoRelatorioService impressaoRelatorioService)
        {
            // The one-record form adds its tab with AdicionarAba, while the search form below
            // hands its tabs to AdicionarProjetarAbas.
            AdicionarAba(new ConhecimentosTransporteEletronicoDetalheAbaViewModel(new ConhecimentosTransporteEletronicoDetalheViewModel(conhecimentoTransporteEletronico, impressaoRelatorioService)));
        }

        public ConhecimentosTransporteEletronicoFormulario(Action<PesquisaDto, Action<IEnumerable<ConhecimentoTransporteEletronicoDto>>> pesquisarConhecimentosTransporteEletronico, IImpressaoRelatorioService impressaoRelatorioService)
        {
            // The search delegate passes unchanged to the detail view model, which calls it for
            // each page it fetches.
            var abas = new List<IAbaViewModelBase>
            {
                new ConhecimentosTransporteEletronicoDetalheAbaViewModel(new ConhecimentosTransporteEletronicoDetalheViewModel(pesquisarConhecimentosTransporteEletronico, impressaoRelatorioService)),
            };

            AdicionarProjetarAbas(abas.ToArray());
        }
    }
}
