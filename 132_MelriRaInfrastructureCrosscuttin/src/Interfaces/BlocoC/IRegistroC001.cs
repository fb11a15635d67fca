/*
 * Declares the opening record of block C and the seven lists beneath it: C100, C300, C350, C400,
 * C500, C800 and C860. Each kind has a settable list, a Criar method returning a new child and an
 * Adicionar method taking one. IND_MOV is read-only, so the implementing class decides it. Only
 * C100 also accepts a whole sequence at once.
 */
using System.Collections.Generic;
using Enum = MelriRa.Infrastructure.Crosscutting.Enum;
using File = MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    public interface IRegistroC001 : File.IRegistro
    {
        Enum.IndicadorDeMovimento IND_MOV { get; }

        List<IRegistroC100> RegistroC100 { get; set; }
        IRegistroC100 CriarRegistroC100();
        void AdicionarRegistroC100(IRegistroC100 registroC100);
        /// <summary>
        /// Passing a List&lt;IRegistroC100&gt; selects this overload, while a single record selects
        /// the other. A bare null literal fits both and does not compile without a cast.
        /// </summary>
        void AdicionarRegistroC100(IEnumerable<IRegistroC100> registrosC100);

        List<IRegistroC300> RegistroC300 { get; set; }
        IRegistroC300 CriarRegistroC300();
        void AdicionarRegistroC300(IRegistroC300 registroC300);

        List<IRegistroC350> RegistroC350 { get; set; }
        IRegistroC350 CriarRegistroC350();
        void AdicionarRegistroC350(IRegistroC350 registroC350);

        List<IRegistroC400> RegistroC400 { get; set; }
        IRegistroC400 CriarRegistroC400();
        void AdicionarRegistroC400(IRegistroC400 registroC400);

        List<IRegistroC500> RegistroC500 { get; set; }
        IRegistroC500 CriarRegistroC500();
        void AdicionarRegistroC500(IRegistroC500 registroC500);

        List<IRegistroC800> RegistroC800 { get; set; }
        IRegistroC800 CriarRegistroC800();
        void AdicionarRegistroC800(IRegistroC800 registroC800);

        List<IRegistroC860> RegistroC860 { get; set; }
        IRegistroC860 CriarRegistroC860();
        void AdicionarRegistroC860(IRegistroC860 registroC860);
    }
}
