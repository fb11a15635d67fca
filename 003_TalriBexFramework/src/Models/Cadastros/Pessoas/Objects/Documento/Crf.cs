/*
 * Pharmacist registration document with a number and a state. Validation does nothing unless the
 * document is mandatory; then it calls SetarFamaceutico(false) when the number or the state is
 * empty.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class Crf : DocumentoDetalhe
    {
        public Crf(string numero, string uf) : base(numero.RetirarCaracterEspecial(), uf)
        {
        }

        public override void ValidarDocumento(bool documentoObrigatorio, ref TipoPessoaConversao tipo, ref TipoClassificacao classificacao,
            ref TipoCadastroPessoaConversao tipoCadastro)
        {
            // An optional document never changes any flag, even when it is empty.
            if (documentoObrigatorio == false) return;
            if (Numero.IsNullOrEmpty() || Uf.IsNullOrEmpty()) tipoCadastro.SetarFamaceutico(false);
        }
    }

    public class CrfNull : Crf
    {
        public CrfNull() : base(string.Empty, string.Empty)
        {
        }
    }
}
