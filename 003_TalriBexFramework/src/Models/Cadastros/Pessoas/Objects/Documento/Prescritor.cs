/*
 * Models a prescriber document: a cleaned number, a state and a TipoDocumentoPrescritor. When the
 * document is required and its number or state is empty, validation turns the medical flag off on
 * the registration type passed in.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class Prescritor : DocumentoDetalhe
    {
        public TipoDocumentoPrescritor TipoDocumento { get; }

        public Prescritor(string numero, TipoDocumentoPrescritor tipoDocumento, string uf)
            : base(numero.RetirarCaracterEspecial(), uf)
        {
            TipoDocumento = tipoDocumento;
        }

        /// <summary>
        /// Only tipoCadastro is changed here. The tipo and classificacao parameters are passed by
        /// ref because the overridden base signature requires it, and they are left untouched.
        /// </summary>
        public override void ValidarDocumento(bool documentoObrigatorio, ref TipoPessoaConversao tipo, ref TipoClassificacao classificacao, ref TipoCadastroPessoaConversao tipoCadastro)
        {
            if (documentoObrigatorio)
                if (Numero.IsNullOrEmpty() || Uf.IsNullOrEmpty())
                {
                    tipoCadastro.SetarMedico(false);
                }
        }
    }
}
