/*
 * State registration document with a number and a state. When the document is mandatory, its
 * validation adjusts only the tax classification and never the role flags.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class Ie : DocumentoDetalhe
    {
        public Ie(string numero, string uf) 
            : base(numero.RetirarCaracterEspecial(), uf)
        {
        }

        public override void ValidarDocumento(bool documentoObrigatorio, ref TipoPessoaConversao tipo, ref TipoClassificacao classificacao,
            ref TipoCadastroPessoaConversao tipoCadastro)
        {
            if (documentoObrigatorio == false) return;
            // An empty number forces NaoContribuinte; unlike Crc and Crf, the Uf is not checked
            // here.
            if (Numero.IsNullOrEmpty()) classificacao = TipoClassificacao.NaoContribuinte;
        }
    }

    public class IeNull : Ie
    {
        public IeNull() 
            : base(string.Empty, string.Empty)
        {
        }
    }
}
