/*
 * Holds a CPF number whose format is checked by CpfAttribute through the Validation base, with
 * storage and change notification via GetProperty and SetProperty.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class Cpf : Validation
    {
        [CpfAttribute(ErrorMessage = "CPF inválido")]
        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public void Limpar()
        {
            Numero = string.Empty;
        }

        public void SetarNumero(string numero)
        {
            // A formatted CPF of 14 characters is stored; longer input clears the number, and a
            // null numero throws.
            if (numero.Length <= 14)
            {
                Numero = numero;
            }
            else
            {
                Limpar();
            }
        }
    }
}
