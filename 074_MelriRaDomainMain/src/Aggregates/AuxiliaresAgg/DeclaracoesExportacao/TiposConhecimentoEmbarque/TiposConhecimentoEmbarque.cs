/*
 * Defines the integer code for each conhecimento de embarque type and keeps one instance of every
 * type in a static set. The codes are not contiguous: 5 and 15 are skipped, and the last four jump
 * to 91, 92, 93 and 99. TipoConhecimentoEmbarqueFactory switches on these same constants to build
 * instances.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class TiposConhecimentoEmbarque
    {
        #region Variaveis

        public const int Awb = 1;
        public const int Mawb = 2;
        public const int Hawb = 3;
        public const int Comat = 4;
        public const int RExpressas = 6;
        public const int EtiqRexpressas = 7;
        public const int HrExpressas = 8;
        public const int Av7 = 9;
        public const int Bl = 10;
        public const int Mbl = 11;
        public const int Hbl = 12;
        public const int Crt = 13;
        public const int Dsic = 14;
        public const int ComatBl = 16;
        public const int Rwb = 17;
        public const int Hrwb = 18;
        public const int TifDta = 19;
        public const int Cp2 = 20;
        public const int NaoIata = 91;
        public const int MnaoIata = 92;
        public const int HnaoIata = 93;
        public const int Outros = 99;

        #endregion

        #region Propriedades

        /// <summary>
        /// Filled once by the static constructor, but the public setter lets any code replace the
        /// whole collection afterwards.
        /// </summary>
        public static IEnumerable<TipoConhecimentoEmbarque> Dados { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Runs before Dados is first used; reading the const codes does not trigger it, because
        /// constants are compiled into the code that reads them.
        /// </summary>
        static TiposConhecimentoEmbarque()
        {
            Dados = new HashSet<TipoConhecimentoEmbarque>
            {
                new Awb(),
                new Mawb(),
                new Hawb(),
                new Comat(),
                new RExpressas(),
                new EtiqRexpressas(),
                new HrExpressas(),
                new Av7(),
                new Bl(),
                new Mbl(),
                new Hbl(),
                new Crt(),
                new Dsic(),
                new ComatBl(),
                new Rwb(),
                new Hrwb(),
                new TifDta(),
                new Cp2(),
                new NaoIata(),
                new MnaoIata(),
                new HnaoIata(),
                new Outros()
            };
        }

        #endregion
    }
}
