/*
 * Base types for person documents. Documento stores the number after RemoverEspacosEmBranco and
 * offers a no-op validation hook; DocumentoDetalhe adds a state and first reduces the number with
 * ApenasNumeros.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public abstract class Documento
    {
        public string Numero { get; protected set; }

        protected Documento(string numero)
        {
            Numero = numero.RemoverEspacosEmBranco();
        }

        public virtual void ValidarDocumento(bool documentoObrigatorio, ref TipoPessoaConversao tipo, ref TipoClassificacao classificacao,
                                            ref TipoCadastroPessoaConversao tipoCadastro)
        {
        }
    }

    public abstract class DocumentoDetalhe : Documento
    {
        /// <summary>
        /// Subclass constructors run their own cleanup first. For example, Crc's number goes
        /// through RetirarCaracterEspecial, then ApenasNumeros, then RemoverEspacosEmBranco.
        /// </summary>
        protected DocumentoDetalhe(string numero, string uf) : base(numero.ApenasNumeros())
        {
            Uf = uf.ToStringEmpty();
        }

        public string Uf { get; }
    }
}
