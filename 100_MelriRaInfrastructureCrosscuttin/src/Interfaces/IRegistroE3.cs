/*
 * Contract identifying the ECF (manufacturing number, MfAdicional, type, brand, model) and the
 * date-time of the stock snapshot, extending IRegistroPafEcf.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroE3 : IRegistroPafEcf
    {
        string NumeroDeFabricacao { get; set; }
        string MfAdicional { get; set; }
        string TipoDeEcf { get; set; }
        string MarcaDoEcf { get; set; }
        string ModeloDoEcf { get; set; }
        DateTime DataHoraDoEstoque { get; set; }
    }
}
