/*
 * Pairs the CodigoFornecedor and UnidadeMedidaFornecedor strings with a ProdutoServicoEmpresa,
 * FatorConversao, OperacaoFiscal and SituacaoTributaria object. Each reference member starts as a
 * non-null placeholder, and each setter throws ArgumentNullException on null before the field
 * changes. As a result, code reading these members can chain member access without null checks.
 * The properties are virtual so ItemRelacaoProdutoFornecedorDtoNull can fix their getters to empty
 * values.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor
{
    using System;
    using System.Runtime.Serialization;
    using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;

    /// <summary>
    /// KnownType lets DataContractSerializer accept ItemRelacaoProdutoFornecedorDtoNull, CSTICMSDto
    /// and CSOSNDto instances where a base type is declared; without an entry, serializing such an
    /// instance fails with an unexpected-type error.
    /// </summary>
    [KnownType(typeof(ItemRelacaoProdutoFornecedorDtoNull))]
    [KnownType(typeof(CSTICMSDto))]
    [KnownType(typeof(CSOSNDto))]
    public class ItemRelacaoProdutoFornecedorDto : EntityBaseDto
    {
        /// <summary>
        /// This is a public field, not a property, so the Null subclass cannot override it; it
        /// starts false and is read and written directly.
        /// </summary>
        public bool Remover = false;

        private string codigoFornecedor = string.Empty;
        public virtual string CodigoFornecedor
        {
            get { return this.codigoFornecedor; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.codigoFornecedor = value;
            }
        }

        private ProdutoServicoEmpresaDto produtoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
        public virtual ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get { return this.produtoServicoEmpresa; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.produtoServicoEmpresa = value;
            }
        }

        private FatorConversaoDto fatorConversao = new FatorConversaoDtoNull();
        public virtual FatorConversaoDto FatorConversao
        {
            get { return this.fatorConversao; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.fatorConversao = value;
            }
        }

        private OperacaoFiscalDto operacaoFiscal = new OperacaoFiscalDtoNull();
        public virtual OperacaoFiscalDto OperacaoFiscal
        {
            get { return this.operacaoFiscal; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.operacaoFiscal = value;
            }
        }

        /// <summary>
        /// Unlike the other reference members, this one defaults to a plain SituacaoTributariaDto
        /// instance rather than a Null subclass.
        /// </summary>
        private SituacaoTributariaDto situacaoTributaria = new SituacaoTributariaDto();
        public virtual SituacaoTributariaDto SituacaoTributaria
        {
            get { return this.situacaoTributaria; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.situacaoTributaria = value;
            }
        }

        /// <summary>
        /// For both string members, the empty string, not null, is the unset value; assigning null
        /// throws and leaves the old value in place.
        /// </summary>
        private string unidadeMedidaFornecedor = string.Empty;
        public virtual string UnidadeMedidaFornecedor
        {
            get { return this.unidadeMedidaFornecedor; }
            set
            {
                if (value == null)              
                    throw new ArgumentNullException("value");
                
                this.unidadeMedidaFornecedor = value;
            }
        }
    }
}
