/*
 * Empty prescription: blank text, MinValue issue date, no controle especial and no medication
 * lines.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class ReceituarioDtoNull : ReceituarioDto
    {
        public override string Observacao => string.Empty;
        public override DateTime DataEmissao => DateTime.MinValue;
        public override string VeterinarioReferencia => string.Empty;
        /// <summary>
        /// Every read returns a new empty list. Covariance lets its element type,
        /// MedicamentoReceituarioDtoNull, pass as the base type.
        /// </summary>
        public override IEnumerable<MedicamentoReceituarioDto> MedicamentoReceituario => new List<MedicamentoReceituarioDtoNull>();
        public override bool ControleEspecial => false;
    }
}
