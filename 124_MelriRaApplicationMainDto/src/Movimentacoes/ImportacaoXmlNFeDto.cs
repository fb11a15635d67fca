/*
 * Holds the data of an NF-e XML import: a supplier, a list of items not imported, a path, a
 * message, and lists of conversion factors, units of measure and fiscal operations. Every property
 * is backed by a field that starts non-null, as a null-object DTO, an empty string or an empty
 * list. Each setter rejects null with ArgumentNullException, so readers can dereference or iterate
 * without null checks. The getters throw InvalidOperationException if a backing field is null. All
 * properties are virtual, so ImportacaoXmlNFeDtoNull can replace some of them with fixed empty
 * values.
 */
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Lets DataContract serialization accept an ImportacaoXmlNFeDtoNull wherever this type is
    /// declared, so the null object survives a round trip as its own type.
    /// </summary>
    [KnownType(typeof(ImportacaoXmlNFeDtoNull))]
    public class ImportacaoXmlNFeDto
    {
        /// <summary>
        /// Starts as a PessoaDtoNull rather than null, so Fornecedor can be read on a fresh
        /// instance without a check.
        /// </summary>
        private PessoaDto _fornecedor = new PessoaDtoNull();
        public virtual PessoaDto Fornecedor
        {
            get => _fornecedor ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::Fornecedor()' is null.");
            set
            {
                // Null is refused rather than stored; the field initializer shows that a
                // PessoaDtoNull is the value that stands for no supplier.
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::Fornecedor()' to null.");
                }
                _fornecedor = value;
            }
        }
        /// <summary>
        /// The default is a List of the Null item subtype, seen as IEnumerable of the base type
        /// through covariance. It is not a List&lt;ItemNaoImportadoNFeDto&gt;, so casting it to
        /// that type or to ICollection&lt;ItemNaoImportadoNFeDto&gt; to add items fails. Callers
        /// replace the whole sequence through the setter instead.
        /// </summary>
        private IEnumerable<ItemNaoImportadoNFeDto> _itensNaoImportadosNfe = new List<ItemNaoImportadoNFeDtoNull>();
        public virtual IEnumerable<ItemNaoImportadoNFeDto> ItensNaoImportadosNfe
        {
            get => _itensNaoImportadosNfe ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.ItemNaoImportadoNFeDto> MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::ItensNaoImportadosNfe()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.ItemNaoImportadoNFeDto> MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::ItensNaoImportadosNfe()' to null.");
                }
                // The given sequence is stored by reference, not copied, so later changes to the
                // caller's list show through this property.
                _itensNaoImportadosNfe = value;
            }
        }
        /// <summary>
        /// Empty string by default; the setter accepts an empty string but not null.
        /// </summary>
        private string _caminho = string.Empty;
        public virtual string Caminho
        {
            get => _caminho ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::Caminho()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::Caminho()' to null.");
                }
                _caminho = value;
            }
        }
        /// <summary>
        /// ImportacaoXmlNFeDtoNull does not override this property, so a message passed to its
        /// constructor is stored here and read back unchanged.
        /// </summary>
        private string _mensagem = string.Empty;
        public virtual string Mensagem
        {
            get => _mensagem ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::Mensagem()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::Mensagem()' to null.");
                }
                _mensagem = value;
            }
        }
        /// <summary>
        /// Uses the same covariant empty-list default as ItensNaoImportadosNfe, here with
        /// FatorConversaoDtoNull; UnidadesMedida and OperacoesFiscais below follow the same
        /// pattern.
        /// </summary>
        private IEnumerable<FatorConversaoDto> _fatoresConversao = new List<FatorConversaoDtoNull>();
        public virtual IEnumerable<FatorConversaoDto> FatoresConversao
        {
            get => _fatoresConversao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.FatoresConversao.FatorConversaoDto> MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::FatoresConversao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.FatoresConversao.FatorConversaoDto> MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::FatoresConversao()' to null.");
                }
                _fatoresConversao = value;
            }
        }
        private IEnumerable<UnidadeMedidaDto> _unidadesMedida = new List<UnidadeMedidaDtoNull>();
        public virtual IEnumerable<UnidadeMedidaDto> UnidadesMedida
        {
            get => _unidadesMedida ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida.UnidadeMedidaDto> MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::UnidadesMedida()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida.UnidadeMedidaDto> MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::UnidadesMedida()' to null.");
                }
                _unidadesMedida = value;
            }
        }
        private IEnumerable<OperacaoFiscalDto> _operacoesFiscais = new List<OperacaoFiscalDtoNull>();
        public virtual IEnumerable<OperacaoFiscalDto> OperacoesFiscais
        {
            get => _operacoesFiscais ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto> MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::OperacoesFiscais()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto> MelriRa.Application.Main.Dto.Movimentacoes.ImportacaoXmlNFeDto::OperacoesFiscais()' to null.");
                }
                _operacoesFiscais = value;
            }
        }
    }
}
