/*
 * IRegistro record with a single DateTime that owns the child lists RegistroK301 and RegistroK302,
 * each filled through its own factory and add overloads.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK300 : IRegistro
    {
        DateTime DT_PROD { get; set; }

        /// <summary>
        /// Both child types declare only COD_ITEM and QTD, so the list that holds a child is what
        /// sets the two apart.
        /// </summary>
        List<IRegistroK302> RegistroK302 { get; set; }

        List<IRegistroK301> RegistroK301 { get; set; }

        IRegistroK301 CriarRegistroK301();

        void AdicionarRegistroK301(IRegistroK301 registroK301);

        void AdicionarRegistroK301(IEnumerable<IRegistroK301> registrosK301);

        IRegistroK302 CriarRegistroK302();

        void AdicionarRegistroK302(IRegistroK302 registroK302);

        void AdicionarRegistroK302(IEnumerable<IRegistroK302> registrosK302);
    }
}
