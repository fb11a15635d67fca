/*
 * Declares the container-control detail sheet by binding the product DTO,
 * ControleVasilhamesViewModel and ControleVasilhamesFormulario as the generic arguments of
 * OutrasInformacoesFichaBase; the constructor only forwards its two services to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ControleVasilhames
{
    public class ControleVasilhamesFichaViewModel :
        OutrasInformacoesFichaBase<ProdutoServicoEmpresaDto, ControleVasilhamesViewModel, ControleVasilhamesFormulario>
    {
        public ControleVasilhamesFichaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService)
            : base(service, impressaoRelatorioService)
        {
        }
    }
}
