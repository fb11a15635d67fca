/*
 * E001 holds a movement flag and three child lists, E100, E200 and E500, each with a factory that
 * returns a record and a separate add method.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    public interface IRegistroE001 : IRegistro
    {
        /// <summary>
        /// Indicador de movimento.
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }

        /// <summary>
        /// Numbering starts at 3 because IND_MOV above is get-only and carries no Ordem, so it
        /// cannot be set through this interface.
        /// </summary>
        [Ordem(3)]
        List<IRegistroE100> RegistroE100 { get; set; }
        IRegistroE100 CriarRegistroE100();
        void AdicionarRegistroE100(IRegistroE100 registroE100);

        [Ordem(4)]
        List<IRegistroE200> RegistroE200 { get; set; }
        IRegistroE200 CriarRegistroE200();
        void AdicionarRegistroE200(IRegistroE200 registroE200);

        [Ordem(5)]
        List<IRegistroE500> RegistroE500 { get; set; }
        IRegistroE500 CriarRegistroE500();
        void AdicionarRegistroE500(IRegistroE500 registroE500);
    }
}
