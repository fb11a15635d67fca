/*
 * IRegistro record with a DateTime range, document and item codes and a decimal quantity, which
 * owns a list of IRegistroK235 children.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK230 : IRegistro
    {
        DateTime DT_INI_OP { get; set; }

        DateTime DT_FIN_OP { get; set; }

        string COD_DOC_OP { get; set; }

        string COD_ITEM { get; set; }

        decimal QTD_ENC { get; set; }

        List<IRegistroK235> RegistroK235 { get; set; }

        /// <summary>
        /// Returns an IRegistroK235 child; the two AdicionarRegistroK235 overloads below take
        /// either one child or a whole sequence.
        /// </summary>
        IRegistroK235 CriarRegistroK235();

        void AdicionarRegistroK235(IRegistroK235 registroK235);

        void AdicionarRegistroK235(IEnumerable<IRegistroK235> registrosK235);
    }
}
