/*
 * Contract for a bank account record: account code, country, bank code and name, branch and
 * account number, all as strings.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IRegistro0050 : IRegistro
    {
        string COD_CONTA { get; set; }

        string PAIS_CTA { get; set; }

        string BANCO { get; set; }

        string NOME_BANCO { get; set; }

        string AGENCIA { get; set; }

        string NUM_CONTA { get; set; }
    }
}
