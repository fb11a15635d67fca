/*
 * Declares the opening record of block B and its children. B020, B030, B420 and B440 are lists,
 * each with a Criar and Adicionar pair, while B470 is a single record. IND_DAD is read-only, so
 * its value comes from the implementing class.
 */
using System.Collections.Generic;
using Enum = MelriRa.Infrastructure.Crosscutting.Enum;
using File = MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IRegistroB001 : File.IRegistro
    {
        Enum.IndicadorDeMovimento IND_DAD { get; }

        // REGISTRO B020
        List<IRegistroB020> RegistroB020 { get; set; }

        // REGISTRO B030
        List<IRegistroB030> RegistroB030 { get; set; }

        // REGISTRO B420
        List<IRegistroB420> RegistroB420 { get; set; }

        // REGISTRO B440
        List<IRegistroB440> RegistroB440 { get; set; }

        // REGISTRO B470
        IRegistroB470 RegistroB470 { get; set; }

        IRegistroB020 CriarRegistroB020();
        void AdicionarRegistroB020(IRegistroB020 registroB020);

        IRegistroB030 CriarRegistroB030();
        void AdicionarRegistroB030(IRegistroB030 registroB030);

        IRegistroB420 CriarRegistroB420();
        void AdicionarRegistroB420(IRegistroB420 registroB420);

        IRegistroB440 CriarRegistroB440();
        void AdicionarRegistroB440(IRegistroB440 registroB440);

        /// <summary>
        /// Returns the new B470, and unlike the list children there is no Adicionar counterpart; a
        /// B470 built elsewhere is attached by setting RegistroB470.
        /// </summary>
        IRegistroB470 CriarRegistroB470();
    }
}
