/*
 * Holds a property's fiscal registration, CIB code and address for serialization, with KnownType
 * admitting the DadosImovelDtoNull subtype.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(DadosImovelDtoNull))]
    public class DadosImovelDto
    {
        private string inscricaoFiscalImovel = string.Empty;
        private string codigoCib = string.Empty;
        /// <summary>
        /// Each instance gets its own EnderecoDtoNull, so Endereco stays non-null until a caller
        /// assigns null, and callers can read it without a null check.
        /// </summary>
        private EnderecoDto endereco = new EnderecoDtoNull();

        public virtual string InscricaoFiscalImovel
        {
            get { return inscricaoFiscalImovel; }
            set { inscricaoFiscalImovel = value; }
        }

        public virtual string CodigoCib
        {
            get { return codigoCib; }
            set { codigoCib = value; }
        }

        public virtual EnderecoDto Endereco
        {
            get { return endereco; }
            set { endereco = value; }
        }
    }
}
