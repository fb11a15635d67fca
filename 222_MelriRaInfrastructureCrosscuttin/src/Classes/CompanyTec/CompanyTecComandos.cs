using System;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    /// <summary>
    /// The controller's commands. Their letters and fields are not in the source, so asking for
    /// one says so instead of sending a guess to the controller.
    /// </summary>
    public static class CompanyTecComandos
    {
        public static ICompanyTecComando ComandoAjustarHora()
        {
            throw new NotSupportedException("O comando de ajuste da hora do concentrador CompanyTec não está disponível.");
        }

        public static ICompanyTecComando ComandoAjustarData()
        {
            throw new NotSupportedException("O comando de ajuste da data do concentrador CompanyTec não está disponível.");
        }
    }
}
