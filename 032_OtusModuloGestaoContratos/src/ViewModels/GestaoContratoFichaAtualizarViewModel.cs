/*
 * Saves changes to an existing contract. Gravar stops when the contract-number confirmation is
 * declined. Persistir sends the form, converted to a DTO, to the remote module service's update
 * operation and returns the updated DTO. Unlike adding, no selection callback is invoked.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class GestaoContratoFichaAtualizarViewModel : FichaBaseAtualizar<GestaoContratoDto,
        GestaoContratoViewModel, IGestaoContratoModuleService>
    {
        public GestaoContratoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }

        protected override async Task Gravar()
        {
            // An early return leaves base.Gravar uncalled, so the update request is not sent.
            if (!ConfirmacaoNumeroContrato.Confirmar(Service, Formulario as IFormularioEntity))
            {
                return;
            }

            await base.Gravar();
        }

        protected override async Task<GestaoContratoDto> Persistir(IFormularioEntity formulario)
        {
            try
            {
                // The service is reached through the shared channel helper. The form is converted
                // to the DTO type just before the call.
                return await Service.Canal<IGestaoContratoModuleService, Task<GestaoContratoDto>>(
                    service => service.AtualizarAsync(
                        formulario.ToDto<GestaoContratoDto>()));
            }
            catch (OutOfMemoryException)
            {
                throw new Exception("Quantidade de anexos ultrapassa o limite máximo. Utilize resoluções menores nas imagens");
            }
            catch (Exception e)
            {
                // A nested exception whose message mentions memory in either language becomes the
                // attachment-limit message. This mirrors a direct OutOfMemoryException. Other
                // failures propagate as thrown.
                if (HelperException.GetLastException(e).Message.ToLower().Contains("memória") ||
                    HelperException.GetLastException(e).Message.ToLower().Contains("memory"))
                {
                    throw new Exception("Quantidade de anexos ultrapassa o limite máximo. Utilize resoluções menores nas imagens");
                }
                else
                {
                    throw;
                }
            }
        }
    }
}
