/*
 * Carries a natural person's data to mobile clients, and the constructor fills every property so
 * none starts null.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class FisicaMobileDto
    {
        public FisicaMobileDto()
        {
            // Uses the earliest DateTime as the unset birth date, formatted day-first.
            DataNascimento = DateTime.MinValue.ToString("dd/MM/yyyy HH:mm:ss");
            Cpf = string.Empty;
            Rg = string.Empty;
            Vendedor = new VendedorMobileDto();
        }

        public string DataNascimento { get; set; }
        public string Cpf { get; set; }
        public string Rg { get; set; }
        public VendedorMobileDto Vendedor { get; set; }
    }
}
