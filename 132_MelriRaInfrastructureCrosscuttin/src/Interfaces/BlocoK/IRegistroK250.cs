/*
 * IRegistro record with a DateTime, an item code and a decimal quantity, holding IRegistroK255
 * children in RegistroK255.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK250 : IRegistro
    {
        DateTime DT_PROD { get; set; }

        string COD_ITEM { get; set; }

        decimal QTD { get; set; }

        List<IRegistroK255> RegistroK255 { get; set; }

        /// <summary>
        /// Returns an IRegistroK255 child; the AdicionarRegistroK255 overloads accept one child or
        /// an enumerable of them.
        /// </summary>
        IRegistroK255 CriarRegistroK255();

        void AdicionarRegistroK255(IRegistroK255 registroK255);

        void AdicionarRegistroK255(IEnumerable<IRegistroK255> registrosK255);
    }
}
