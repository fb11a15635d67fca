/*
 * Saves a correction letter for an electronic transport document and then transmits it. Both calls
 * go to the module service through _service.Canal. Persistir turns the form into a
 * CartaCorrecaoCTeDto and sends it to SalvarAsync. Gravar runs the inherited save flow first, and
 * only afterwards asks the service to transmit the record by its id.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.CartasCorrecao
{
    public class CartaCorrecaoCTeFichaViewModel : FichaBasePersistir<CartaCorrecaoCTeDto, CartaCorrecaoCTeViewModel>
    {
        private readonly IWService _service;
        private readonly INotificacao _notificacao;

        public CartaCorrecaoCTeFichaViewModel(IWService service, INotificacao notificacao) : base("Ficha: ")
        {
            _service = service;
            _notificacao = notificacao;
        }

        protected override async Task<CartaCorrecaoCTeDto> Persistir(IFormularioEntity formulario)
        {
            var salvarResult = await _service.Canal<IConhecimentoTransporteEletronicoModuleService, Task<CartaCorrecaoCTeDto>>(service =>
                service.SalvarAsync(formulario.ToDto<CartaCorrecaoCTeDto>()));

            return salvarResult;
        }

        protected override async Task Gravar()
        {
            await base.Gravar();
            // Transmission waits until base.Gravar has finished, so DtoAtualizado.Id is read after
            // the save flow and not before it.
            await _service.Canal<IConhecimentoTransporteEletronicoModuleService, Task<CartaCorrecaoCTeDto>>(service =>
                service.TransmitirCCeCTeAsync(DtoAtualizado.Id));
        }
    }
}
