/*
 * Empty placeholder for a message template, where each overridden member returns a fixed empty,
 * false, minimum or zero value, so ToText yields an empty string.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo
{
    using System;

    public class MensagemWhatsappModeloDtoNull : MensagemWhatsappModeloDto
    {
        /// <summary>
        /// Only getters are overridden, so assigning Descricao or Mensagem still writes the base
        /// field, but reads keep returning empty.
        /// </summary>
        public override string Descricao => string.Empty;
        public override string Mensagem => string.Empty;
        public override bool Ativo => false;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
    }
}
