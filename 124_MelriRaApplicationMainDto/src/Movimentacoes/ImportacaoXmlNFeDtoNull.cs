/*
 * Represents an ImportacaoXmlNFeDto with no import result, optionally carrying only a message.
 * Fornecedor stays settable through a field of its own. ItensNaoImportadosNfe and Caminho always
 * read empty, and the remaining properties keep the base class's settable behaviour.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ImportacaoXmlNFeDtoNull : ImportacaoXmlNFeDto
    {
        /// <summary>
        /// Separate from the base class's private field of the same name; the Fornecedor override
        /// below reads and writes only this field.
        /// </summary>
        private PessoaDto _fornecedor = new PessoaDtoNull();
        public ImportacaoXmlNFeDtoNull()
        {
        }

        /// <summary>
        /// Null is rejected before anything is stored; Mensagem is not overridden, so the base
        /// setter keeps the text and the base getter returns it.
        /// </summary>
        public ImportacaoXmlNFeDtoNull(string mensagem)
        {
            if (mensagem == null)
            {
                throw new ArgumentNullException("mensagem", "[NullGuard] mensagem is null.");
            }
            _fornecedor = new PessoaDtoNull();
            Mensagem = mensagem ?? string.Empty;
        }
        public override PessoaDto Fornecedor
        {
            get => _fornecedor ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDtoNull::Fornecedor()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDtoNull::Fornecedor()' to null.");
                }
                _fornecedor = value;
            }
        }
        /// <summary>
        /// Getter-only override: it returns a new empty list on every read, and a value assigned
        /// through the base setter is never returned here. Caminho below behaves the same way.
        /// </summary>
        public override IEnumerable<ItemNaoImportadoNFeDto> ItensNaoImportadosNfe => new List<ItemNaoImportadoNFeDtoNull>() ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.ItemNaoImportadoNFeDto> MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDtoNull::ItensNaoImportadosNfe()' is null.");

        public override string Caminho => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDtoNull::Caminho()' is null.");
    }
}
