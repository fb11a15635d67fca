/*
 * Decides whether a contract form may be saved when its number could already be in use. Forms of
 * any other type, and numbers of zero or below, pass at once. Otherwise the service is asked
 * whether a contract with that number exists, and only a match leads to a yes/no prompt.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Windows;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    internal static class ConfirmacaoNumeroContrato
    {
        public static bool Confirmar(IWService service, IFormularioEntity formulario)
        {
            if (!(formulario is GestaoContratoFormulario contratoFormulario))
            {
                return true;
            }

            long numeroContrato = contratoFormulario.ViewModel.NumeroContrato;
            if (numeroContrato <= 0)
            {
                return true;
            }

            bool existe;

            try
            {
                // The form's own Dto Id is sent with the number. If the call fails, the error is
                // shown and false is returned, so the save is blocked instead of going ahead
                // unchecked.
                existe = service.Canal<IGestaoContratoModuleService, bool>(
                    x => x.ExisteContratoComNumero(numeroContrato, contratoFormulario.Dto.Id));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
                return false;
            }

            if (!existe)
            {
                return true;
            }

            string pergunta = $"Já existe um contrato com o número {numeroContrato}. Deseja continuar?";
            return DialogoFactory.MostrarDialogoSimNao(pergunta) == MessageBoxResult.Yes;
        }
    }
}
