/*
 * Defines the editable form for the ICMS-ST return file generator, built around the parameters
 * object. On construction it adds the information tab, whose view model receives the same object.
 * The items tab is added later by the generation step.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.ViewModels
{
    public class GeradorArquivoDevolucaoIcmsStSimplesNacionalFormulario : FormularioEditavel<GeradorArquivoDevolucaoIcmsStSimplesNacionalDto>
    {
        public GeradorArquivoDevolucaoIcmsStSimplesNacionalFormulario(GeradorArquivoDevolucaoIcmsStSimplesNacionalDto dto)
            : base(dto)
        {
            // The tab's view model gets the same dto instance that is passed to the base
            // constructor.
            AdicionarProjetarAbas(new InformacaoGeradorDevolucaoIcmsStSimplesNacionalAbaViewModel(
                new InformacaoGeradorDevolucaoIcmsStSimplesNacionalViewModel(dto)));
        }
    }
}
