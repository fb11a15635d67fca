/*
 * P/Invoke entry points into BemaDP32.dll that BematechDefault calls. Each returns an int status
 * code, and BematechDefault.TratarRetornoDoComando either turns that code into an exception or
 * lets it pass.
 */
using System.Runtime.InteropServices;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes.Bematech
{
    public class BematechDeclaracoes
    {
        [DllImport("BemaDP32.dll")]
        public static extern int Bematech_DP_IniciaPorta(string porta);

        [DllImport("BemaDP32.dll")]
        public static extern int Bematech_DP_FechaPorta();

        [DllImport("BemaDP32.dll")]
        public static extern int Bematech_DP_ImprimeCheque(string codigoBanco, string valor, string favorecido, string cidade, string data, string mensagem);

        /// <summary>
        /// BematechDefault passes 1 to lock the document and 0 to unlock it, once on each side of
        /// printing.
        /// </summary>
        [DllImport("BemaDP32.dll")]
        public static extern int Bematech_DP_TravaDocumento(int trava);
    }
}
