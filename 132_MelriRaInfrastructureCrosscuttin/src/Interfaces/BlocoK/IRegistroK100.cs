/*
 * K100 represents one period, from DT_INI to DT_FIN, with ten child lists at Ordem 4 through 13:
 * K200, K210, K220, K230, K250, K260, K270, K280, K290 and K300. Each list has a setter, so it can
 * be replaced whole. Each child type gets a factory that returns a new record and an add method.
 * All of them except K210 also have a second add overload that takes a sequence.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    public interface IRegistroK100 : IRegistro
    {
        /// <summary>
        /// Data em que foi iniciado o período de apuração.ddmmaaaa
        /// </summary>
        [Ordem(2)]
        DateTime DT_INI { get; set; }

        /// <summary>
        /// Data em que foi encerrado o período de apuração. ddmmaaaa
        /// </summary>
        [Ordem(3)]
        DateTime DT_FIN { get; set; }

        /// <summary>
        /// Ordem numbers run consecutively from 4 to 13 in the order the lists are declared,
        /// without the gaps found in the record codes.
        /// </summary>
        [Ordem(4)]
        List<IRegistroK200> RegistroK200 { get; set; }

        [Ordem(5)]
        List<IRegistroK210> RegistroK210 { get; set; }

        [Ordem(6)] 
        List<IRegistroK220> RegistroK220 { get; set; }

        [Ordem(7)]
        List<IRegistroK230> RegistroK230 { get; set; }

        [Ordem(8)]
        List<IRegistroK250> RegistroK250 { get; set; }

        [Ordem(9)]
        List<IRegistroK260> RegistroK260 { get; set; }

        [Ordem(10)]
        List<IRegistroK270> RegistroK270 { get; set; }

        [Ordem(11)]
        List<IRegistroK280> RegistroK280 { get; set; }

        [Ordem(12)]
        List<IRegistroK290> RegistroK290 { get; set; }

        [Ordem(13)]
        List<IRegistroK300> RegistroK300 { get; set; }


        /// <summary>
        /// Each child type uses two separate calls: a factory that returns the record and an add
        /// method that takes one.
        /// </summary>
        IRegistroK200 CriarRegistroK200();
        void AdicionarRegistroK200(IRegistroK200 registroK200);
        void AdicionarRegistroK200(IEnumerable<IRegistroK200> registrosK200);

        /// <summary>
        /// K210 is the only child here with no IEnumerable add overload, so its records must be
        /// added one at a time.
        /// </summary>
        IRegistroK210 CriarRegistroK210();
        void AdicionarRegistroK210(IRegistroK210 registroK210);

        IRegistroK220 CriarRegistroK220();
        void AdicionarRegistroK220(IRegistroK220 registroK220);
        void AdicionarRegistroK220(IEnumerable<IRegistroK220> registrosK220);

        IRegistroK230 CriarRegistroK230();
        void AdicionarRegistroK230(IRegistroK230 registroK230);
        void AdicionarRegistroK230(IEnumerable<IRegistroK230> registrosK230);

        IRegistroK250 CriarRegistroK250();
        void AdicionarRegistroK250(IRegistroK250 registroK250);
        void AdicionarRegistroK250(IEnumerable<IRegistroK250> registrosK250);

        IRegistroK260 CriarRegistroK260();
        void AdicionarRegistroK260(IRegistroK260 registroK260);
        void AdicionarRegistroK260(IEnumerable<IRegistroK260> registrosK260);

        IRegistroK270 CriarRegistroK270();
        void AdicionarRegistroK270(IRegistroK270 registroK270);
        void AdicionarRegistroK270(IEnumerable<IRegistroK270> registrosK270);

        IRegistroK280 CriarRegistroK280();
        void AdicionarRegistroK280(IRegistroK280 registroK280);
        void AdicionarRegistroK280(IEnumerable<IRegistroK280> registrosK280);

        IRegistroK290 CriarRegistroK290();
        void AdicionarRegistroK290(IRegistroK290 registroK290);
        void AdicionarRegistroK290(IEnumerable<IRegistroK290> registrosK290);

        /// <summary>
        /// This is the last child, at Ordem 13, and its methods follow the same three-member
        /// pattern as K200.
        /// </summary>
        IRegistroK300 CriarRegistroK300();
        void AdicionarRegistroK300(IRegistroK300 registroK300);
        void AdicionarRegistroK300(IEnumerable<IRegistroK300> registrosK300);
    }
}
