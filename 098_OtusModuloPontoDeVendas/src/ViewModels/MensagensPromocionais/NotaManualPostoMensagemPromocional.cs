/*
 * Produces one manual-note line for fuel station receipts. It holds the number padded to nine
 * digits, fixed model and series text, and the current local date. ComNumero returns a new
 * instance carrying that line.
 */
using System;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    public class NotaManualPostoMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private long _numero;

        protected NotaManualPostoMensagemPromocional()
        {
        }

        protected NotaManualPostoMensagemPromocional(long numero)
        {
            _numero = numero;

            // The date is DateTime.Now at the moment ComNumero builds the instance, not a date
            // supplied by the caller. Number 123 gives "#NF:000000123 Modelo:02 Serie:D Data:"
            // followed by the day, month and year as eight digits.
            AdicionarLinha($"#NF:{numero:000000000} Modelo:02 Serie:D Data:{DateTime.Now:ddMMyyyy}");
        }

        public static NotaManualPostoMensagemPromocional Criar()
        {
            return new NotaManualPostoMensagemPromocional();
        }

        public NotaManualPostoMensagemPromocional ComNumero(long numero)
        {
            _numero = numero;
            return new NotaManualPostoMensagemPromocional(_numero);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 4;
    }
}
