/*
 * Default print layout for one bank: line and column positions for each field a cheque printer
 * places, with CodigoBanco set to 0. BematechDefault.CarregarBancos fills these properties from
 * the Formato section of the Bematech ini.
 */
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes
{
    public class ChequeBanco : IChequeBanco
    {
        /// <summary>
        /// Day, month and year have only columns and no line of their own. CarregarBancos assigns
        /// all fourteen properties, so these defaults only survive on instances built elsewhere.
        /// </summary>
        public ChequeBanco()
        {
            CodigoBanco = 0;
            LinhaValorNumerico = 1;
            ColunaValorNumerico = 92;
            LinhaValorExtensoUm = 5;
            ColunaValorExtensoUm = 17;
            LinhaValorExtensoDois = 7;
            ColunaValorExtensoDois = 9;
            LinhaFavorecido = 10;
            ColunaFavorecido = 11;
            LinhaCidade = 13;
            ColunaCidade = 50;
            ColunaDia = 31;
            ColunaMes = 40;
            ColunaAno = 65;
        }

        public int CodigoBanco { get; set; }
        public int LinhaValorNumerico { get; set; }
        public int ColunaValorNumerico { get; set; }
        public int LinhaValorExtensoUm { get; set; }
        public int ColunaValorExtensoUm { get; set; }
        public int LinhaValorExtensoDois { get; set; }
        public int ColunaValorExtensoDois { get; set; }
        public int LinhaFavorecido { get; set; }
        public int ColunaFavorecido { get; set; }
        public int LinhaCidade { get; set; }
        public int ColunaCidade { get; set; }
        public int ColunaDia { get; set; }
        public int ColunaMes { get; set; }
        public int ColunaAno { get; set; }
    }
}
