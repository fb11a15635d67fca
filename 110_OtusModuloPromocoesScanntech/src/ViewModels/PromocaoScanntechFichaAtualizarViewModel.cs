/*
 * Sheet for editing a Scanntech promotion. It binds the promotion DTO, principal view model and
 * module service contract to the generic update sheet, which supplies all behaviour.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PromocaoScanntechFichaAtualizarViewModel : FichaBaseAtualizar<PromocaoScanntechDto, PromocaoScanntechViewModel, IPromocaoScanntechModuleService>
    {
        public PromocaoScanntechFichaAtualizarViewModel(IWService service) : base(service) { }
    }
}
