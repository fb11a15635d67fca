/*
 * Blocks or unblocks session input through the Windows BlockInput call, and empties the calling
 * thread's queue of keyboard or mouse messages by peeking with removal until none in the range is
 * left.
 */
using System;
using System.Runtime.InteropServices;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// Keyboard and mouse of the Windows session: blocking them while a card payment runs, and
    /// dropping what was typed or clicked meanwhile.
    /// </summary>
    public static class HelperInput
    {
        /// <summary>
        /// Makes each peek take the message off the queue, so the loop in Descartar moves on
        /// instead of finding the same message again.
        /// </summary>
        private const uint PmRemove = 0x0001;
        /// <summary>
        /// Inclusive bounds of the keyboard and the mouse message codes, given to PeekMessage as
        /// its filter range.
        /// </summary>
        private const uint WmKeyFirst = 0x0100;
        private const uint WmKeyLast = 0x0109;
        private const uint WmMouseFirst = 0x0200;
        private const uint WmMouseLast = 0x020E;

        /// <summary>
        /// Sequential layout keeps the fields in the order of the native record that PeekMessage
        /// fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Mensagem
        {
            public IntPtr Janela;
            public uint Codigo;
            public IntPtr WParam;
            public IntPtr LParam;
            public uint Tempo;
            public int X;
            public int Y;
        }

        [DllImport("user32.dll", EntryPoint = "BlockInput")]
        private static extern bool BloquearEntrada(bool bloquear);

        [DllImport("user32.dll", EntryPoint = "PeekMessage")]
        private static extern bool RetirarMensagem(out Mensagem mensagem, IntPtr janela, uint primeira, uint ultima, uint remover);

        public static bool BlockInput(bool bloquear) => BloquearEntrada(bloquear);

        public static void LimparTeclado() => Descartar(WmKeyFirst, WmKeyLast);

        public static void LimparMouse() => Descartar(WmMouseFirst, WmMouseLast);

        private static void Descartar(uint primeira, uint ultima)
        {
            // A window handle of zero covers every window of the calling thread.
            while (RetirarMensagem(out _, IntPtr.Zero, primeira, ultima, PmRemove))
            {
            }
        }
    }
}
