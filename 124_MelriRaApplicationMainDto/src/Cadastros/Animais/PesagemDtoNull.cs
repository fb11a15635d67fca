/*
 * Empty weighing record that reads as zero weight, blank observation and user, and a
 * DateTime.MinValue date.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class PesagemDtoNull : PesagemDto
    {
        public override decimal Peso => decimal.Zero;
        public override string Observacao => string.Empty;
        public override string Usuario => string.Empty;
        public override DateTime DataPesagem => DateTime.MinValue;
    }
}
