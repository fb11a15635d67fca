/*
 * Carries a reusable message template as a DTO: Descricao doubles as its ToText label and Mensagem
 * holds the body, and both start as empty strings.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo
{
    using System.Runtime.Serialization;
    using NullGuard;

    /// <summary>
    /// KnownType lets a data-contract serializer accept the empty subclass where this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(MensagemWhatsappModeloDtoNull))]
    public class MensagemWhatsappModeloDto : EntityDto
    {
        [AllowNull] private string descricao = string.Empty;
        [AllowNull] private string mensagem = string.Empty;

        public virtual string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public virtual string Mensagem
        {
            get { return mensagem; }
            set { mensagem = value; }
        }

        public override string ToText => Descricao;
    }
}
