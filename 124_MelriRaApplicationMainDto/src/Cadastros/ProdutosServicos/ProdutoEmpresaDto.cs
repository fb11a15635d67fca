namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    using System;
    using System.Runtime.Serialization;

    using MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
    using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
    using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;

    /// <inheritdoc />
    [KnownType(typeof(ProdutoEmpresaDtoNull))]
    public class ProdutoEmpresaDto
        {
        /// <summary>
        /// Gets or sets o estoque.
        /// </summary>
        public virtual EstoqueDto Estoque
            {
            get
                {
                // The value returned is either the starting placeholder or an object a caller set.
                // It is never null, because the setter below refuses null.
                return this.estoque;
                }

            set
                {
                // Null is refused here, and the backing field starts as an EstoqueDtoNull. So
                // Estoque never returns null through this class, and readers can go straight into
                // it without a null check.
                if (value == null)
                    {
                    // The exception names "value" as the parameter. The message gives the full
                    // property signature, so a failed assignment can be traced to this property.
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::Estoque()' to null.");
                    }

                this.estoque = value;
                }
            }

        /// <summary>
        /// Gets or sets a localização.
        /// </summary>
        public virtual LocalizacaoDto Localizacao
            {
            get
                {
                return this.localizacao;
                }

            set
                {
                // Location follows the same rule as stock: it starts as LocalizacaoDtoNull and
                // cannot be set to null. A product with no location holds the placeholder.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Localizacoes.LocalizacaoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::Localizacao()' to null.");
                    }

                this.localizacao = value;
                }
            }

        /// <summary>
        /// Gets or sets o número da ficha de conteúdo de importação.
        /// </summary>
        public virtual string NumeroFichaConteudoImportacao
            {
            get
                {
                return this.numeroFichaConteudoImportacao;
                }

            set
                {
                // Strings here cannot be null, and they start as string.Empty. "Not filled in" is
                // shown by an empty string, never by null, and an empty string is accepted.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::NumeroFichaConteudoImportacao()' to null.");
                    }

                this.numeroFichaConteudoImportacao = value;
                }
            }

        /// <summary>
        /// Gets or sets a consumo próprio.
        /// </summary>
        public virtual bool ConsumoProprio { get; set; }

        /// <summary>
        /// Gets or sets a tributação estadual.
        /// </summary>
        public virtual EntityDescricaoDto TributacaoEstadual
            {
            get
                {
                return this.tributacaoEstadual;
                }

            set
                {
                // The state tax object starts as a placeholder and refuses null. Its key and
                // reference strings below are held in separate fields, and this setter does not
                // keep them in step.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::TributacaoEstadual()' to null.");
                    }

                this.tributacaoEstadual = value;
                }
            }

        /// <summary>
        /// Gets or sets a tributação IS.
        /// </summary>
        public virtual EntityDescricaoDto TributacaoIs
            {
            get
                {
                return this.tributacaoIs;
                }

            set
                {
                // Same rule as the state tax object: the IS tax object starts as a placeholder and
                // cannot be set to null.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::TributacaoIs()' to null.");
                    }

                this.tributacaoIs = value;
                }
            }

        /// <summary>
        /// Gets or sets a referência da tributação estadual do produto.
        /// </summary>
        public virtual string TributacaoEstadualReferencia
            {
            get
                {
                return this.tributacaoEstadualReferencia;
                }

            set
                {
                // The reference string is separate from the TributacaoEstadual object. Setting one
                // does not change the other.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::TributacaoEstadualReferencia()' to null.");
                    }

                this.tributacaoEstadualReferencia = value;
                }
            }

        /// <summary>
        /// Gets or sets a referência da tributação IS do produto.
        /// </summary>
        public virtual string TributacaoIsReferencia
            {
            get
                {
                return this.tributacaoIsReferencia;
                }

            set
                {
                // The IS tax reference refuses null and starts empty. It is not tied to
                // TributacaoIs in any way.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::TributacaoIsReferencia()' to null.");
                    }

                this.tributacaoIsReferencia = value;
                }
            }

        /// <summary>
        /// Gets or sets a chave da tributação estadual do produto.
        /// </summary>
        public virtual string ChaveTributacaoEstadual
            {
            get
                {
                return this.chaveTributacaoEstadual;
                }

            set
                {
                // The state tax key refuses null and starts empty. Nothing in this class checks
                // that it matches TributacaoEstadual.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::ChaveTributacaoEstadual()' to null.");
                    }

                this.chaveTributacaoEstadual = value;
                }
            }

        /// <summary>
        /// Gets or sets o valor custo medio.
        /// </summary>
        public virtual decimal ValorCustoMedio { get; set; }

        /// <summary>
        /// Gets or sets o valor preco ultima compra.
        /// </summary>
        public virtual decimal ValorPrecoUltimaCompra { get; set; }

        /// <summary>
        /// Gets or sets o data ultima compra.
        /// </summary>
        public virtual DateTime DataUltimaCompra { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Gets or sets o data ultima venda.
        /// </summary>
        public virtual DateTime DataUltimaVenda { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Gets or sets a data ultima alteração tributação estadual.
        /// </summary>
        public virtual DateTime DataUltimaAlteracaoTributacaoEstadual { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Gets or sets a data ultima alteração tributação IS.
        /// </summary>
        public virtual DateTime DataUltimaAlteracaoTributacaoIs { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Gets or sets a referência de preço da etiqueta.
        /// </summary>
        public virtual ReferenciaPrecoEtiquetaDto ReferenciaPrecoEtiqueta
            {
            get
                {
                return this.referenciaPrecoEtiqueta;
                }

            set
                {
                // The label price reference starts as ReferenciaPrecoEtiquetaDtoNull. Assigning
                // null throws instead of clearing it.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ReferenciaPrecoEtiquetaDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::ReferenciaPrecoEtiqueta()' to null.");
                    }

                this.referenciaPrecoEtiqueta = value;
                }
            }

        /// <summary>
        /// Gets or sets o código especificador substituição tributaria.
        /// </summary>
        public virtual string CodigoEspecificadorSubstituicaoTributaria
            {
            get
                {
                return this.codigoEspecificadorSubstituicaoTributaria;
                }

            set
                {
                // The tax substitution code refuses null. An empty string is the "no code" value.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::CodigoEspecificadorSubstituicaoTributaria()' to null.");
                    }

                this.codigoEspecificadorSubstituicaoTributaria = value;
                }
            }

        /// <summary>
        /// Gets or sets o código do benefício fiscal apurado pela UF.
        /// </summary>
        public virtual string CodigoBeneficioFiscalUf
            {
            get
                {
                return this.codigoBeneficioFiscalUf;
                }

            set
                {
                // The state tax benefit code starts empty and refuses null. Its content and format
                // are not checked here.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::CodigoBeneficioFiscalUf()' to null.");
                    }

                this.codigoBeneficioFiscalUf = value;
                }
            }

        /// <summary>
        /// Gets or sets a sistemica atacadista.
        /// </summary>
        public virtual bool SistematicaAtacadista { get; set; }

        /// <summary>
        /// Gets or sets o código do benefício fiscal de crédito presumido.
        /// </summary>
        public virtual string CodigoBeneficioFiscalCreditoPresumido
            {
            get
                {
                return this.codigoBeneficioFiscalCreditoPresumido;
                }

            set
                {
                // The presumed credit benefit code refuses null. PercentualCreditoPresumido is a
                // separate decimal and is not checked against this code.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::CodigoBeneficioFiscalCreditoPresumido()' to null.");
                    }

                this.codigoBeneficioFiscalCreditoPresumido = value;
                }
            }

        /// <summary>
        /// Gets or sets o percentual de crédito presumido.
        /// </summary>
        public virtual decimal PercentualCreditoPresumido { get; set; }

        /// <summary>
        /// Gets or sets o código da informação adicional uf.
        /// </summary>
        public virtual string CodigoInformacaoAdicionalUf
            {
            get
                {
                return this.codigoInformacaoAdicionalUf;
                }

            set
                {
                // The additional state information code starts empty and refuses null.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::CodigoInformacaoAdicionalUf()' to null.");
                    }

                this.codigoInformacaoAdicionalUf = value;
                }
            }

        /// <summary>
        /// Gets or sets o código do item do indice de participação do municipio.
        /// </summary>
        public virtual string CodigoItemIndiceParticipacaoMunicipio
            {
            get
                {
                return this.codigoItemIndiceParticipacaoMunicipio;
                }

            set
                {
                // The municipal participation index item code starts empty and refuses null.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::CodigoItemIndiceParticipacaoMunicipio()' to null.");
                    }

                this.codigoItemIndiceParticipacaoMunicipio = value;
                }
            }

        /// <summary>
        /// Gets or sets a referência do ajuste e informação do valor proveniente do documento fiscal.
        /// </summary>
        public virtual string AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia
            {
            get
                {
                return this.ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia;
                }

            set
                {
                // The reference string is kept apart from the
                // AjusteEInformacaoValorProvenienteDocumentoFiscal object. The two are not kept in
                // step.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia()' to null.");
                    }

                this.ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia = value;
                }
            }

        /// <summary>
        /// Gets or sets o ajuste e informação do valor proveniente documento fiscal.
        /// </summary>
        public virtual AjusteEInformacaoValorProvenienteDocumentoFiscalDto AjusteEInformacaoValorProvenienteDocumentoFiscal
            {
            get
                {
                return this.ajusteEInformacaoValorProvenienteDocumentoFiscal;
                }

            set
                {
                // The adjustment object starts as a placeholder, and null is refused. To leave it
                // unset, keep the placeholder.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal.AjusteEInformacaoValorProvenienteDocumentoFiscalDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::AjusteEInformacaoValorProvenienteDocumentoFiscal()' to null.");
                    }

                this.ajusteEInformacaoValorProvenienteDocumentoFiscal = value;
                }
            }

        /// <summary>
        /// Gets or sets a ficha técnica.
        /// </summary>
        public FichaTecnicaDto FichaTecnica
            {
            get
                {
                return this.fichaTecnica;
                }

            set
                {
                // Unlike most properties in this class, FichaTecnica is not virtual, so a subclass
                // cannot override it. It still starts as a placeholder and refuses null.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Industrias.FichasTecnicas.FichaTecnicaDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::FichaTecnica()' to null.");
                    }

                this.fichaTecnica = value;
                }
            }

        /// <summary>
        /// Gets or sets a tara.
        /// </summary>
        public virtual decimal Tara { get; set; }

        /// <summary>
        /// Gets or sets a descrição do conjunto de vasilhames.
        /// </summary>
        public virtual EntityDescricaoDto VasilhameDescricao
            {
            get
                {
                return this.vasilhameDescricao;
                }

            set
                {
                // The container description starts as EntityDescricaoDtoNull and refuses null. The
                // same description type is used for the tax objects above.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EntityDescricaoDto MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::VasilhameDescricao()' to null.");
                    }

                this.vasilhameDescricao = value;
                }
            }

        /// <summary>
        /// Gets or sets o código interno do produto que tratará o vasilhame.
        /// </summary>
        public virtual string VasilhameProdutoServicoEmpresaReferencia
            {
            get
                {
                return this.vasilhameProdutoServicoEmpresaReferencia;
                }

            set
                {
                // This reference points to the product that handles the container. It starts empty
                // and refuses null, and nothing here checks that the product exists.
                if (value == null)
                    {
                    throw new ArgumentNullException("value", @"[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto::VasilhameProdutoServicoEmpresaReferencia()' to null.");
                    }

                this.vasilhameProdutoServicoEmpresaReferencia = value;
                }
            }

        /// <summary>
        /// Limpar estoque
        /// </summary>
        public void LimparEstoque()
            {
            // Resetting stock swaps in a fresh placeholder instead of null, because the Estoque
            // setter rejects null. Only the stock object, the last purchase and sale dates and the
            // last purchase price are reset. ValorCustoMedio, location, tax settings, label price,
            // technical sheet and containers keep their values.
            this.Estoque = new EstoqueDtoNull();
            // DateTime.MinValue is the same value the property starts with. After a reset, "no
            // purchase recorded" looks the same as on a new instance, so code that checks for
            // MinValue treats both alike.
            this.DataUltimaCompra = DateTime.MinValue;
            // The last sale date goes back to its starting value, DateTime.MinValue, just like the
            // purchase date above.
            this.DataUltimaVenda = DateTime.MinValue;
            // The price is set to zero together with the purchase date. A cleared product
            // therefore never shows a last purchase price without a matching date.
            this.ValorPrecoUltimaCompra = decimal.Zero;
            }

        /// <summary>
        /// The estoque.
        /// </summary>
        private EstoqueDto estoque = new EstoqueDtoNull();

        /// <summary>
        /// The localizacao.
        /// </summary>
        private LocalizacaoDto localizacao = new LocalizacaoDtoNull();

        /// <summary>
        /// The numero ficha conteudo importacao.
        /// </summary>
        private string numeroFichaConteudoImportacao = string.Empty;

        /// <summary>
        /// The tributacao estadual.
        /// </summary>
        private EntityDescricaoDto tributacaoEstadual = new EntityDescricaoDtoNull();

        /// <summary>
        /// The tributacao IS.
        /// </summary>
        private EntityDescricaoDto tributacaoIs = new EntityDescricaoDtoNull();

        /// <summary>
        /// The tributacao estadual referencia.
        /// </summary>
        private string tributacaoEstadualReferencia = string.Empty;

        /// <summary>
        /// The tributacao IS referencia.
        /// </summary>
        private string tributacaoIsReferencia = string.Empty;

        /// <summary>
        /// The chave tributacao estadual.
        /// </summary>
        private string chaveTributacaoEstadual = string.Empty;

        /// <summary>
        /// The referencia preco etiqueta.
        /// </summary>
        private ReferenciaPrecoEtiquetaDto referenciaPrecoEtiqueta = new ReferenciaPrecoEtiquetaDtoNull();

        /// <summary>
        /// The codigo especificador substituicao tributaria.
        /// </summary>
        private string codigoEspecificadorSubstituicaoTributaria = string.Empty;

        /// <summary>
        /// The codigo beneficio fiscal UF.
        /// </summary>
        private string codigoBeneficioFiscalUf = string.Empty;

        /// <summary>
        /// The codigo beneficio fiscal credito presumido.
        /// </summary>
        private string codigoBeneficioFiscalCreditoPresumido = string.Empty;

        /// <summary>
        /// The codigo informacao adicional UF.
        /// </summary>
        private string codigoInformacaoAdicionalUf = string.Empty;

        /// <summary>
        /// The codigo item indice participacao municipio.
        /// </summary>
        private string codigoItemIndiceParticipacaoMunicipio = string.Empty;

        /// <summary>
        /// The ajuste e informacao valor proveniente documento fiscal referencia.
        /// </summary>
        private string ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia = string.Empty;

        /// <summary>
        /// The ajuste e informacao valor proveniente documento fiscal.
        /// </summary>
        private AjusteEInformacaoValorProvenienteDocumentoFiscalDto ajusteEInformacaoValorProvenienteDocumentoFiscal = new AjusteEInformacaoValorProvenienteDocumentoFiscalDtoNull();

        /// <summary>
        /// The ficha tecnica.
        /// </summary>
        private FichaTecnicaDto fichaTecnica = new FichaTecnicaDtoNull();

        /// <summary>
        /// The vasilhame descricao.
        /// </summary>
        private EntityDescricaoDto vasilhameDescricao = new EntityDescricaoDtoNull();

        /// <summary>
        /// The vasilhame produto servico empresa referencia.
        /// </summary>
        private string vasilhameProdutoServicoEmpresaReferencia = string.Empty;
        }
}
