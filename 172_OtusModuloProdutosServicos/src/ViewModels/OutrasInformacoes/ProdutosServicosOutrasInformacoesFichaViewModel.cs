/*
 * Ties the other-information ficha to its DTO, its main view model and its form by passing the
 * three types to the base ficha class, together with the service and the report-printing service.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class ProdutosServicosOutrasInformacoesFichaViewModel : OutrasInformacoesFichaBase<ProdutoServicoEmpresaOutrasInformacoesDto,ProdutosServicosOutrasInformacoesViewModel, ProdutosServicosOutrasInformacoesFormulario>
    {
        public ProdutosServicosOutrasInformacoesFichaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService) : base(service, impressaoRelatorioService)
        {
        }
    }
}
