/*
 * Port contract that opens, closes, reports Aberta, and writes a command, returning a string.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    public interface ICompanyTecPorta
    {
        bool Aberta { get; }

        void Abrir();

        void Fechar();

        string Escrever(ICompanyTecComando comando);
    }
}
