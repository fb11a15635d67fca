/*
 * Saves an edited balance of withheld ICMS ST. The form is converted to a DTO and sent through a
 * remote module service channel. The base persistence class decides when Persistir runs, and it
 * gets back the same DTO instance that was sent.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.SaldosIcmsStRetido
{   
    using System.Threading.Tasks;
    using Infraestrutura.Models;
    using Infraestrutura.ViewModels;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    public class GerenciarIcmsStRetidoFichaViewModel : FichaBasePersistir<SaldoIcmsStRetidoDto, SaldoIcmsStRetidoViewModel>
    {        
        private readonly IWService _service;
        public GerenciarIcmsStRetidoFichaViewModel(IWService service) 
            : base("")
        {
            _service = service;
        }
        protected override async Task<SaldoIcmsStRetidoDto> Persistir(IFormularioEntity formulario)
        {
            var dto = formulario.ToDto<SaldoIcmsStRetidoDto>();
            // The save runs inside the service channel and is awaited, so a failure surfaces from
            // Persistir before the DTO is returned.
            await _service.Canal<IProdutoServicoModuleService, Task>(async x =>
            {
                await x.SalvarSaldoIcmsStRetido(dto);
            });            
            return dto;
        }        
    }
}
