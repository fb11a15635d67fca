/*
 * Ficha screen for an object's other information. OutrasInformacoesFichaBase ties
 * ObjetoOutrasInformacoesDto to ObjetosOutrasInformacoesViewModel and to the
 * ObjetosOutrasInformacoesFormulario tabs, and this class only forwards the service and the
 * report-printing service to that base.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Objetos.ViewModels.OutrasInformacoes
{
    public class ObjetosOutrasInformacoesFichaViewModel : OutrasInformacoesFichaBase<ObjetoOutrasInformacoesDto,ObjetosOutrasInformacoesViewModel,ObjetosOutrasInformacoesFormulario>
    {
        public ObjetosOutrasInformacoesFichaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService)
            :base(service, impressaoRelatorioService)            
        {
        }
    }
}
