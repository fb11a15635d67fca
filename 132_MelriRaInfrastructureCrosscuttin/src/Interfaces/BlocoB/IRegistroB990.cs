/*
 * Declares block B's closing record, whose only field QTD_LIN_B is an Int32 line count.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IRegistroB990 : File.IRegistro
    {
        Int32 QTD_LIN_B { get; set; }
    }
}
