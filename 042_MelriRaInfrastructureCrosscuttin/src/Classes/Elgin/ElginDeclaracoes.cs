/*
 * Cdecl P/Invoke entry points into Imprecheq.dll used by ElginDefault, each taking the numeric
 * port. Imprecheq_CampoCheque sets one field by its CampoCheque id before Imprecheq_ImprimeCheque
 * prints. Imprecheq_Status is queried with a StatusImpressora code and its answer is compared with
 * 1.
 */
using System.Runtime.InteropServices;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes.Elgin
{
    public class ElginDeclaracoes
    {
        [DllImport("Imprecheq.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Imprecheq_Abre(int porta);

        [DllImport("Imprecheq.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Imprecheq_CampoCheque(int porta, int campo, string valorCampo);

        [DllImport("Imprecheq.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Imprecheq_ImprimeCheque(int porta);

        [DllImport("Imprecheq.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Imprecheq_Fecha(int porta);

        [DllImport("Imprecheq.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Imprecheq_Status(int porta, int status);
    }
}
