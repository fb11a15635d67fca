/*
 * Accountant registration document with a number and a state. Validation matters only when the
 * document is mandatory, and then it withdraws the accountant role if either field is empty.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class Crc : DocumentoDetalhe
    {
        public Crc(string numero, string uf) : base(numero.RetirarCaracterEspecial(), uf)
        {
        }

        public override void ValidarDocumento(bool documentoObrigatorio, ref TipoPessoaConversao tipo, ref TipoClassificacao classificacao,
            ref TipoCadastroPessoaConversao tipoCadastro)
        {
            if (documentoObrigatorio == false) return;
            // For example, a present number with an empty Uf still clears Contabilista.
            if (Numero.IsNullOrEmpty() || Uf.IsNullOrEmpty()) tipoCadastro.SetarContabilista(false);
        }
    }

    public class CrcNull : Crc
    {
        public CrcNull() : base(string.Empty, string.Empty)
        {
        }
    }
}
