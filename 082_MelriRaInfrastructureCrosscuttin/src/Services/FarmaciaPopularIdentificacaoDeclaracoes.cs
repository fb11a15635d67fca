/*
 * Declares two P/Invoke entry points into gbasmsb_library.dll; each returns a raw IntPtr that
 * callers must interpret.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Services
{
    public class FarmaciaPopularIdentificacaoDeclaracoes
    {
        [DllImport("gbasmsb_library.dll")]
        public static extern IntPtr IdentificaEstacao();

        /// <summary>
        /// Uses Cdecl, unlike IdentificaEstacao; StringBuilder arguments marshal as writable
        /// character buffers.
        /// </summary>
        [DllImport("gbasmsb_library.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr PegaSolicitacao(StringBuilder cpf, StringBuilder cnpj, StringBuilder crm, StringBuilder ufCrm, StringBuilder dataEmissaoPrescricao);
    }
}
