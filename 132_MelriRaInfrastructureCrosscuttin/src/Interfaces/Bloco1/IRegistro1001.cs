/*
 * Declares the opening record of block 1 and the records beneath it. Each child kind comes with a
 * settable property, a Criar method that builds one and an Adicionar method that takes one built
 * elsewhere. Record 1010 is a single record. Every other kind (1100, 1300, 1350, 1400, 1600, 1601,
 * 1900) is a list, and only 1350 also offers removal.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;
using Enum = MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
    public interface IRegistro1001 : IRegistro
    {
        /// <summary>
        /// Read-only, so callers cannot set the movement indicator; its value comes from the
        /// implementing class.
        /// </summary>
        Enum.IndicadorDeMovimento IND_MOV { get; }
        IRegistro1010 Registro1010 { get; set; }
        /// <summary>
        /// Returns nothing, so any 1010 it produces can only be reached through Registro1010.
        /// </summary>
        void CriarRegistro1010();
        List<IRegistro1100> Registro1100 { get; set; }
        IRegistro1100 CriarRegistro1100();
        void AdicionarRegistro1100(IRegistro1100 registro1100);
        List<IRegistro1300> Registro1300 { get; set; }
        IRegistro1300 CriarRegistro1300();
        void AdicionarRegistro1300(IRegistro1300 registro1300);
        List<IRegistro1350> Registro1350 { get; set; }
        IRegistro1350 CriarRegistro1350();
        void AdicionarRegistro1350(IRegistro1350 registro1350);
        void RemoverRegistro1350(IRegistro1350 registro1350);
        List<IRegistro1400> Registro1400 { get; set; }
        IRegistro1400 CriarRegistro1400();
        void AdicionarRegistro1400(IRegistro1400 registro1400);
        List<IRegistro1600> Registro1600 { get; set; }
        IRegistro1600 CriarRegistro1600();
        void AdicionarRegistro1600(IRegistro1600 registro1600);
        List<IRegistro1601> Registro1601 { get; set; }
        IRegistro1601 CriarRegistro1601();
        void AdicionarRegistro1601(IRegistro1601 registro1601);
        List<IRegistro1900> Registro1900 { get; set; }
        IRegistro1900 CriarRegistro1900();
        void AdicionarRegistro1900(IRegistro1900 registro1900);
    }
}
