/*
 * Declares leaf record 1400. MUN is a nullable integer that may stay empty, while VALOR always
 * holds a decimal.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
    public interface IRegistro1400 : File.IRegistro
    {
        //2
        string COD_ITEM_IPM { get; set; }
        //3
        Int32? MUN { get; set; }
        //4
        Decimal VALOR { get; set; }
    }
}
