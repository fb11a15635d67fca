/*
 * Form for one seller–client link DTO, laid out as a single tab.
 */
#region Using

using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

#endregion

namespace Otus.Modulo.RelacoesVendedorCliente.ViewModels
{
    public class RelacaoVendedorClienteFormulario : FormularioEntity<RelacaoVendedorClienteDto>
    {
        public RelacaoVendedorClienteFormulario(RelacaoVendedorClienteDto dto) : base(dto)
        {
            // The tab's view model is built from the Dto property set by the base constructor.
            var vistaGeral = new RelacaoVendedorClienteViewModel(Dto);

            AdicionarProjetarAbas(new RelacaoVendedorClienteAbaViewModel(vistaGeral));
        }
    }
}
