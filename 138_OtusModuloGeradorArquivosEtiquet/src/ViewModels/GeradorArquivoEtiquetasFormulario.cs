/*
 * Builds the form entity around a label-generation DTO and adds a single tab whose view model is
 * created from that same DTO and the client configuration service.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GeradorArquivosEtiquetas.ViewModels
{
    public class GeradorArquivoEtiquetasFormulario : FormularioEntity<GeradorArquivoEtiquetasDto>
    {
        public GeradorArquivoEtiquetasFormulario(GeradorArquivoEtiquetasDto dto, IConfiguracaoClientService configuracaoClientService) 
            : base(dto)
        {
            AdicionarProjetarAbas(new GeradorArquivoAbaViewModel(new GeradorArquivoEtiquetasViewModel(Dto, configuracaoClientService)));
        }
    }
}
