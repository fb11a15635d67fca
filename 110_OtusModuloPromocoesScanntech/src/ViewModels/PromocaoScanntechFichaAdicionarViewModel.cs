/*
 * Sheet for adding a Scanntech promotion. It binds the promotion DTO, principal view model and
 * module service contract to the generic add sheet, which supplies all behaviour.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PromocaoScanntechFichaAdicionarViewModel : FichaBaseAdicionar<PromocaoScanntechDto, PromocaoScanntechViewModel, IPromocaoScanntechModuleService>
    {
        public PromocaoScanntechFichaAdicionarViewModel(IWService service) : base(service) { }
    }
}
