/*
 * Defines a senha situation (code, description, colour) and a null-object subtype that reports
 * code 0 and empty strings. The subtype is registered through KnownType for DataContract
 * serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof (SituacaoSenhaDtoNull))]
    public class SituacaoSenhaDto
    {
        public virtual int Codigo { get; set; }

        public virtual string Descricao
        {
            get;
            set;
        } = string.Empty;

        public virtual string Cor
        {
            get;
            set;
        } = string.Empty;
    }

    public class SituacaoSenhaDtoNull : SituacaoSenhaDto
    {
        public override int Codigo => 0;
        public override string Descricao => string.Empty;

        public override string Cor => string.Empty;
    }
}
