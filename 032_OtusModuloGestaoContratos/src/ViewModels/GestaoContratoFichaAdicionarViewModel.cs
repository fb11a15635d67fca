/*
 * Saves a new contract. Gravar first asks for a contract-number confirmation and saves nothing if
 * it is declined. Persistir sends the form, converted to a DTO, to the remote module service's add
 * operation. It then hands the returned DTO to an optional selection callback. Memory failures are
 * turned into a message saying there are too many attachments.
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
    public class GestaoContratoFichaAdicionarViewModel : FichaBaseAdicionar<GestaoContratoDto,
        GestaoContratoViewModel, IGestaoContratoModuleService>
    {
        public GestaoContratoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }

        protected override async Task Gravar()
        {
            // Returning here skips base.Gravar, so the add operation is never reached when the
            // confirmation fails.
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
                var retorno = await Service.Canal<IGestaoContratoModuleService, Task<GestaoContratoDto>>(
                    service => service.AdicionarAsync(
                        formulario.ToDto<GestaoContratoDto>()));

                // Because of the null-conditional call, a missing callback is skipped and the
                // saved DTO is still returned.
                SelecaoNavigateParameterCallBack?.CallBack(retorno);

                return retorno;
            }
            catch (OutOfMemoryException)
            {
                throw new Exception("Quantidade de anexos ultrapassa o limite máximo. Utilize resoluções menores nas imagens");
            }
            catch (Exception e)
            {
                // Checks the innermost exception's lowercased message for the Portuguese or
                // English word for memory, so wrapped memory faults get the same message. Any
                // other error is rethrown unchanged with its stack trace.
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
