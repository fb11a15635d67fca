/*
 * Defines the update-record screen for municipal taxation. It binds TributacaoMunicipalDto, the
 * TributacaoMunicipalViewModel editor and ITributacaoMunicipalModuleService to FichaBaseAtualizar,
 * which does all the work using the injected IWService.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class TributacaoMunicipalFichaAtualizarViewModel : FichaBaseAtualizar<TributacaoMunicipalDto, TributacaoMunicipalViewModel, ITributacaoMunicipalModuleService>
    {
        public TributacaoMunicipalFichaAtualizarViewModel(IWService service) 
            : base(service)
        {
        }
    }
}
