/*
 * Holds a CNPJ number whose format is checked by CnpjAttribute through the Validation base, with
 * value storage and change notification handled by GetProperty and SetProperty.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class Cnpj : Validation
    {
        [CnpjAttribute(ErrorMessage = "CNPJ inválido")]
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
            // Input of 14 characters or fewer clears the number instead of storing it; a null
            // numero throws here.
            if (numero.Length > 14)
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
