/*
 * Adds CNPJ, a total, a table or account number and conference data to the read-only opening
 * date-time of IRegistroS2.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroS2PafEcf : IRegistroS2, IRegistroPafEcf, IRegistro
    {
        string CNPJ { get; set; }
        decimal ValorTotal { get; set; }
        /// <summary>
        /// This is nullable, so null means no COO was set.
        /// </summary>
        int? COOConferenciaDeMesa { get; set; }
        string NumeroDeFabricacaoDoEcfQueEmitiuAConferencia { get; set; }
        long NumeroMesaContaCliente { get; set; }
    }
}
