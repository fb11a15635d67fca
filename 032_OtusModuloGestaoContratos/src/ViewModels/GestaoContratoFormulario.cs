/*
 * Wraps a contract DTO as a form. The form builds a main view model and three tabs (contract data,
 * attachments and printing) over that same DTO. The attachments view model also receives a service
 * from DadosSistema.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class GestaoContratoFormulario : FormularioEntity<GestaoContratoDto>
    {

        public GestaoContratoFormulario(GestaoContratoDto dto) : base(dto)
        {
            // The main view model is created before the tabs because the first tab receives it.
            // The property is get-only, so it is set only here.
            ViewModel = new GestaoContratoViewModel(Dto);
            AdicionarProjetarAbas(
                // Gestao de Contrato
                new GestaoContratoAbaViewModel(ViewModel),
                // Anexos
                new GestaoContratoAnexosAbaViewModel(new GestaoContratoAnexosViewModel(Dto, DadosSistema.GetService())),
                // Impressão
                new ImpressaoContratoAbaViewModel(new ImpressaoContratoViewModel(Dto))
            );
        }

        public GestaoContratoViewModel ViewModel { get; }
    }
}
