/*
 * Holds one line item of a stock or sales movement: quantities, prices, discounts and expenses,
 * tax data, import and export details, fuel-pump readings and a copy of some header data of the
 * parent movement. Most reference properties start as the matching null-object subtype or an empty
 * sequence instead of null, so the text getters read nested members without null checks. The
 * computed properties read the current field values on every call. They build display, tooltip and
 * normalized text, and they sort the item by TipoMovimentacao into the Dav, auxiliary-document and
 * outgoing groups.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using Auxiliares.Autorizacoes;
    using Cadastros.FatoresConversao;
    using Cadastros.Grupos;
    using Cadastros.Localizacoes;
    using Cadastros.NaturezasOperacao;
    using Cadastros.NsCMNsBS;
    using Cadastros.Pessoas;
    using Cadastros.ProdutosServicos;
    using Cadastros.ReformasTributarias;
    using Cadastros.Segmentacoes;
    using SegmentacaoDto = Cadastros.Segmentacoes.SegmentacaoDto;
    using SegmentacaoDtoNull = Cadastros.Segmentacoes.SegmentacaoDtoNull;
    using Cadastros.Setor;
    using Cadastros.TabelasPreco;
    using Cadastros.TributacoesEstadual;
    using Cadastros.TributacoesFederal.IsPI;
    using Cadastros.TributacoesFederal.PsISCOFINS;
    using Cadastros.TributacoesMunicipal;
    using Cadastros.UnidadesMedida;
    using Infrastructure.Crosscutting.Dto;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text.RegularExpressions;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Registers ItemDtoNull with the data-contract serializer, so an ItemDtoNull instance can
    /// travel where an ItemDto is declared.
    /// </summary>
    [KnownType(typeof(ItemDtoNull))]
    public class ItemDto : BaseDto
    {
        #region Properties

        public virtual int Numero { get; set; }
        public virtual decimal Quantidade { get; set; }
        public virtual decimal PrecoUnitario { get; set; }
        public virtual decimal DescontoDigitado { get; set; }
        public virtual decimal DescontoProporcional { get; set; }
        public virtual decimal TotalDesconto { get; set; }
        /// <summary>
        /// Divides by 1 when TotalBruto is zero, which avoids a DivideByZeroException. For example,
        /// TotalDesconto 5 and TotalBruto 50 give 10, while TotalDesconto 5 and TotalBruto 0 give
        /// 500.
        /// </summary>
        public virtual decimal TotalDescontoPercentual => TotalDesconto * 100 / (TotalBruto == 0 ? 1 : TotalBruto);

        public virtual decimal OutrasDespesasProporcional { get; set; }
        public virtual decimal OutrasDespesasDigitado { get; set; }
        public virtual decimal TotalOutrasDespesas { get; set; }
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual string ProdutoServicoEmpresaReferencia { get; set; } = string.Empty;
        public virtual ProdutoServicoDto ProdutoServico { get; set; } = new ProdutoServicoDtoNull();
        /// <summary>
        /// Returns the product's image when ProdutoServico.IsServico is false, otherwise the
        /// service's image, so it depends on the matching Produto or Servico member being
        /// populated.
        /// </summary>
        public virtual byte[] ImagemProdutoServico => ProdutoServico.IsServico == false ? ProdutoServico.Produto.Imagem : ProdutoServico.Servico.Imagem;

        public virtual decimal QuantidadeInformada { get; set; }
        public virtual decimal PrecoUnitarioInformado { get; set; }
        public virtual EstoqueDto EstoqueInformado { get; set; } = new EstoqueDtoNull();
        public virtual NCMNBSDto NcmNbs { get; set; } = new NCMNBSDtoNull();
        public virtual UnidadeMedidaDto UnidadeMedida { get; set; } = new UnidadeMedidaDtoNull();
        public virtual SubGrupoDto SubGrupo { get; set; } = new SubGrupoDtoNull();
        public virtual decimal Total { get; set; }
        public virtual decimal TotalLiquido { get; set; }
        public virtual decimal TotalBruto { get; set; }
        public virtual FatorConversaoDto FatorConversao { get; set; } = new FatorConversaoDtoNull();
        public virtual decimal Frete { get; set; }
        public virtual decimal Seguro { get; set; }
        public virtual PISCOFINSDto Pis { get; set; } = new PISCOFINSDtoNull();
        public virtual PISCOFINSDto Cofins { get; set; } = new PISCOFINSDtoNull();
        public virtual IPIDto Ipi { get; set; } = new IPIDtoNull();
        public virtual PercentualDto Percentual { get; set; } = new PercentualDtoNull();
        public virtual PercentualDto PercentualOriginal { get; set; } =
            new PercentualDtoNull();
        public virtual ISSDto Iss { get; set; } = new ISSDtoNull();
        public virtual decimal ValorBaseCalculoImportacao { get; set; }
        public virtual decimal ValorDespesaAduaneira { get; set; }
        public virtual decimal ValorImportacao { get; set; }
        public virtual decimal ValorIof { get; set; }
        public virtual string NumeroControleFichaConteudoImportacao { get; set; } = string.Empty;
        /// <summary>
        /// Starts as an empty sequence of the null subtype, which IEnumerable covariance allows to
        /// be stored as IEnumerable&lt;DeclaracaoImportacaoDto&gt;.
        /// </summary>
        public virtual IEnumerable<DeclaracaoImportacaoDto> DeclaracoesImportacao { get; set; } =
            Enumerable.Empty<DeclaracaoImportacaoDtoNull>();
        public virtual bool CalculadoPeloSistema { get; set; }
        public virtual bool VendaGovernamental { get; set; }
        /// <summary>
        /// DateTime.MinValue is the default, so an item whose time was never assigned carries that
        /// value rather than the current time.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public virtual PessoaDto VendedorResponsavel { get; set; } = new PessoaDtoNull();
        public virtual PessoaDto TecnicoResponsavel { get; set; } = new PessoaDtoNull();
        public virtual string ObservacaoDigitada { get; set; } = string.Empty;
        public virtual string NumeroPedidoCompra { get; set; } = string.Empty;
        public virtual string NumeroItemPedidoCompra { get; set; } = string.Empty;
        public virtual TabelaPrecoDto TabelaPreco { get; set; } = new TabelaPrecoDtoNull();
        public virtual MovimentacaoObjetoDto MovimentacaoObjeto { get; set; } = new MovimentacaoObjetoDtoNull();
        public virtual MovimentacaoAnimalDto MovimentacaoAnimal { get; set; } = new MovimentacaoAnimalDtoNull();
        public virtual OperacaoFiscalDto OperacaoFiscal { get; set; } = new OperacaoFiscalDtoNull();
        /// <summary>
        /// Unlike EstoqueInformado, this starts as a plain EstoqueDto instead of the null-object
        /// subtype. ToText and DetalhesItem read it directly.
        /// </summary>
        public virtual EstoqueDto Estoque { get; set; } = new EstoqueDto();
        public virtual int CodigoIbgeMunicipioOcorrencia { get; set; }
        public virtual int CodigoIbgeMunicipioIncidencia { get; set; }
        public virtual bool Cancelado { get; set; }
        /// <summary>
        /// Yields "Sim" when Cancelado is true and "Não" otherwise.
        /// </summary>
        public virtual string CanceladoToText => Cancelado == true ? "Sim" : "Não";
        public virtual SetorDto Setor { get; set; } = new SetorDtoNull();
        public virtual LocalizacaoDto Localizacao { get; set; } = new LocalizacaoDtoNull();
        public virtual string VasilhameReferencia { get; set; } = string.Empty;
        public virtual int NumeroMesaOrigem { get; set; }
        public virtual bool CanceladoPorDevolucao { get; set; }
        public virtual IEnumerable<AutorizacaoDto> Autorizacoes { get; set; } = Enumerable.Empty<AutorizacaoDtoNull>();
        public virtual TimeSpan VersaoMovimentacao { get; set; } = TimeSpan.Zero;
        public virtual decimal PercentualComissao { get; set; }
        public virtual string CodigoEspecificadorSubstituicaoTributaria { get; set; } = string.Empty;
        public virtual CondicaoEspecialDto CondicaoEspecial { get; set; } = new CondicaoEspecialDtoNull();
        public virtual decimal LimiteDesconto { get; set; }
        public virtual decimal ValorLimiteDesconto { get; set; }
        public virtual string AbastecimentoReferencia { get; set; } = string.Empty;
        public virtual int NumeroBico { get; set; }
        public virtual int NumeroBomba { get; set; }
        public virtual string NumeroTanque { get; set; } = string.Empty;
        public virtual decimal EncerranteInicial { get; set; }
        public virtual decimal EncerranteFinal { get; set; }
        public virtual decimal ValorAbastecimento { get; set; }
        public virtual decimal AliquotaEcf { get; set; }
        public virtual IEnumerable<TanqueCombustivelDto> Tanques { get; set; } = Enumerable.Empty<TanqueCombustivelDto>();
        public virtual long NumeroMovimentacao { get; set; }
        public virtual string IdMovimentacao { get; set; } = string.Empty;
        public virtual IEnumerable<DetalheExportacaoDto> DetalhesExportacao { get; set; } = Enumerable.Empty<DetalheExportacaoDtoNull>();
        public virtual PercentualDto PercentualPartilhaIcms { get; set; } = new PercentualDtoNull();
        public virtual decimal PesoBruto { get; set; }
        public virtual decimal PesoLiquido { get; set; }
        public virtual decimal TotalPesoLiquido { get; set; }
        public virtual decimal TotalPesoBruto { get; set; }
        public virtual CodigoDescricaoDto IndicadorEscalaRelevante { get; set; } = new CodigoDescricaoDto();
        public virtual string CnpjFabricante { get; set; } = string.Empty;
        public virtual string CodigoBeneficioFiscalUf { get; set; } = string.Empty;
        public virtual string CodigoTributacaoMunicipio { get; set; } = string.Empty;
        public virtual bool BloquearAlteracaoOperacaoFiscal { get; set; }
        public virtual decimal QuantidadeImportadaImportacaoParcial { get; set; }
        /// <summary>
        /// Remaining quantity for a partial import, with no clamping. For example, Quantidade 10
        /// with 4 already imported gives 6, and 12 imported gives -2.
        /// </summary>
        public decimal QuantidadeRestanteImportacaoParcial => Quantidade - QuantidadeImportadaImportacaoParcial;
        public virtual bool PropriedadesValidas { get; set; } = true;
        /// <summary>
        /// Both decimal-place counts default to 2 until they are set.
        /// </summary>
        public virtual int CasasDecimaisQuantidade { get; set; } = 2;
        public virtual int CasasDecimaisValorUnitario { get; set; } = 2;
        public virtual bool DescontarValorIcmsDesonerado { get; set; }
        public decimal QuantidadeVendidaMovimentacao { get; set; }
        public virtual PessoaDto PessoaMovimentacao { get; set; } = new PessoaDtoNull();
        public virtual PessoaDto EmpresaMovimentacao { get; set; } = new PessoaDtoNull();
        public virtual CodigoDescricaoDto IndicadorPresencaCompradorMovimentacao { get; set; } = new CodigoDescricaoDto();
        public virtual CodigoDescricaoDto IndicadorOperacaoMovimentacao { get; set; } = new CodigoDescricaoDto();
        /// <summary>
        /// Defaults to Vendas. Dav, IsDocumentoAuxiliar and Saida all classify the item from this
        /// value.
        /// </summary>
        public virtual TipoMovimentacao TipoMovimentacao { get; set; } = TipoMovimentacao.Vendas;
        public virtual NaturezaOperacaoDto NaturezaOperacaoMovimentacao { get; set; } = new NaturezaOperacaoDtoNull();
        public virtual IEnumerable<ComponenteDto> ComponentesRemovidos { get; set; } = Enumerable.Empty<ComponenteDtoNull>();
        public virtual string DepartamentoReferencia { get; set; } = string.Empty;
        public virtual string ItemMesaContaReferencia { get; set; } = string.Empty;
        public virtual string DepartamentoDescricao { get; set; } = string.Empty;
        public virtual string IdPromocaoScanntech { get; set; } = string.Empty;
        public virtual CodigoDescricaoDto FormulaDifal { get; set; } = new CodigoDescricaoDto();
        public virtual string DescritivoConcatenado { get; set; } = string.Empty;
        public virtual string CodigoBeneficioFiscalCreditoPresumido { get; set; } = string.Empty;
        public virtual decimal PercentualCreditoPresumido { get; set; }
        public virtual decimal ValorCreditoPresumido { get; set; }
        public virtual string ChaveAcessoDfeReferenciado { get; set; } = string.Empty;
        public virtual int NumeroItemDfeReferenciado { get; set; }
        public virtual CodigoDescricaoDto FormulaCreditoPresumido { get; set; } = new CodigoDescricaoDto();
        public virtual decimal ValorStIncidirCusto { get; set; }
        public virtual decimal ValorPisCofinsStIncidirTotal { get; set; }
        /// <summary>
        /// Starts as an empty list typed with the null subtype. Adding to it through a cast would
        /// only accept FatorConversaoSaidaDtoNull instances.
        /// </summary>
        public virtual IEnumerable<FatorConversaoSaidaDto> FatoresConversaoSaida { get; set; } = new List<FatorConversaoSaidaDtoNull>();
        public virtual FatorConversaoSaidaDto FatorConversaoSaidaUtilizado { get; set; } = new FatorConversaoSaidaDtoNull();
        public virtual PercentualReformaTributariaDto PercentualReformaTributaria { get; set; } = new PercentualReformaTributariaDtoNull();
        public virtual PercentualReformaTributariaDto PercentualReformaTributariaOriginal { get; set; } = new PercentualReformaTributariaDtoNull();
        public virtual bool VendaOrgaoGovernamental { get; set; }
        public virtual decimal PercentualReducaoAliquota { get; set; }
        public virtual SegmentacaoDto Segmentacao { get; set; } = new SegmentacaoDtoNull();

        #endregion

        #region Metodos

        /// <summary>
        /// Builds a single normalized text from the item's identifying values.
        /// </summary>
        public override string ToText
        {
            get
            {
                var separador = " ";
                // Joins with spaces the description, internal code, product barcode, the
                // Percentual text, the CFOP code and the barcode of the first grade of the stock.
                // string.Join writes null values as empty strings. The grade chain yields null
                // when the conversion, the Grades sequence or its first element is missing.
                var metodo = string.Join(separador, ProdutoServico.Descricao, ProdutoServico.CodigoInterno, ProdutoServico.Produto.CodigoBarras, Percentual.ToText, OperacaoFiscal.Cfop.Codigo, Estoque.To<EstoqueGradeDto>()?.Grades?.FirstOrDefault()?.CodigoBarras);

                // Strips accents and lowercases the joined text, so "Café X" becomes "cafe x".
                return metodo.RemoveDiacritics().ToLower();
            }
        }
        #endregion

        #region Propriedades Visuais

        /// <summary>
        /// Gives only the description when no observation was typed. Otherwise it places the typed
        /// observation on the lines after the description.
        /// </summary>
        public String DescricaoObservacaoToText
        {
            get
            {
                if (!string.IsNullOrEmpty(ObservacaoDigitada))
                {
                    // Replaces each line feed in the typed observation with Environment.NewLine,
                    // so every observation line is rendered with the platform's line break.
                    return $"{ProdutoServico.Descricao} {Environment.NewLine}{Regex.Replace(ObservacaoDigitada, @"\n", Environment.NewLine)}";
                }
                return ProdutoServico.Descricao;
            }
        }

        public String VendedorToText
        {
            get
            {
                // The null-object placeholder counts as "no seller", so the text is empty instead
                // of showing a blank name.
                if (!VendedorResponsavel.Is<PessoaDtoNull>())
                {
                    return $"Vendedor: {VendedorResponsavel.Nome}";
                }
                return String.Empty;
            }
        }

        public String TecnicoToText
        {
            get
            {
                // Same rule as VendedorToText, applied to the technician.
                if (!TecnicoResponsavel.Is<PessoaDtoNull>())
                {
                    return $"Técnico: {TecnicoResponsavel.Nome}";
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// True for exactly four movement types: FormulariosCheques, OrdemDeServico, Dav and
        /// DocumentoVendas80Colunas.
        /// </summary>
        public bool Dav => TipoMovimentacao == TipoMovimentacao.FormulariosCheques ||
                           TipoMovimentacao == TipoMovimentacao.OrdemDeServico ||
                           TipoMovimentacao == TipoMovimentacao.Dav ||
                           TipoMovimentacao == TipoMovimentacao.DocumentoVendas80Colunas;

        /// <summary>
        /// Covers DocumentoNaoFiscal, Compras and every type counted by Dav.
        /// </summary>
        public bool IsDocumentoAuxiliar => TipoMovimentacao == TipoMovimentacao.DocumentoNaoFiscal ||
                                           TipoMovimentacao == TipoMovimentacao.Compras ||
                                           Dav;

        /// <summary>
        /// Outgoing movement types: the Dav group plus seven more. Vendas, the default type, and
        /// Compras are not in the list, so a freshly created item reports false.
        /// </summary>
        public bool Saida => Dav ||
                             TipoMovimentacao == TipoMovimentacao.DocumentoNaoFiscal ||
                             TipoMovimentacao == TipoMovimentacao.Cte ||
                             TipoMovimentacao == TipoMovimentacao.DocumentosPOS ||
                             TipoMovimentacao == TipoMovimentacao.Devolucoes ||
                             TipoMovimentacao == TipoMovimentacao.PedidoSaida ||
                             TipoMovimentacao == TipoMovimentacao.TransferenciaEntreUnidadeNegocio ||
                             TipoMovimentacao == TipoMovimentacao.MovimentacaoEntreUnidadeMedidaProdutor;
        /// <summary>
        /// Multi-line summary used by DetalhesToolTipItem. The price allows up to ten decimals, and
        /// the other amounts allow up to four, with at least two. For example, 12.5 prints as
        /// "12.50" and 1.23456 as "1.2346". Numbers use the current culture's decimal separator.
        /// </summary>
        private string DetalhesItem
        {
            get
            {
                // Percentual and the CFOP chain use null-conditional access, so a null value
                // leaves that line's value blank instead of throwing.
                var detalhes = $"Código interno: {ProdutoServico.CodigoInterno}\n" +
                               $"Descrição: {ProdutoServico.Descricao}\n" +
                               $"CST: {Percentual?.ToText}\n" +
                               $"CFOP: {OperacaoFiscal?.Cfop?.Codigo}\n" +
                               $"Preço unitário: {PrecoUnitario:0.00########}\n" +
                               $"Total Bruto: {TotalBruto:0.00##}\n" +
                               $"Desconto aplicado: {TotalDesconto:0.00##}\n" +
                               $"Frete: {Frete:0.00##}\n" +
                               $"Seguro: {Seguro:0.00##}\n" +
                               $"Outras despesas: {OutrasDespesasDigitado + OutrasDespesasProporcional:0.00##}";

                // The stock line is added only when the stock report text is non-empty.
                if (!String.IsNullOrEmpty(Estoque.InformacoesEstoqueRelatorio))
                {
                    detalhes += $"\nEstoque vendido: {Estoque.InformacoesEstoqueRelatorio}";
                }

                // The object line is added only when MovimentacaoObjeto is not the null-object
                // placeholder.
                if (!MovimentacaoObjeto.Is<MovimentacaoObjetoDtoNull>())
                {
                    detalhes += $"\nObjeto: {MovimentacaoObjeto.Objeto.Descricao}";
                }

                return detalhes;
            }
        }

        public string ProdutoServicoObjetoToText
        {
            get
            {
                // Formats the internal code and description joined by a hyphen. For example, code
                // 123 with "Parafuso" gives "123-Parafuso", followed by the object on a new line
                // when one is linked.
                var csDescricao = $"{ProdutoServico.CodigoInterno}-{ProdutoServico.Descricao}";

                if (!MovimentacaoObjeto.Is<MovimentacaoObjetoDtoNull>())
                {
                    csDescricao += $"\nObjeto: {MovimentacaoObjeto.Objeto.Descricao}";
                }

                return csDescricao;
            }
        }

        public virtual string DetalhesToolTipItem
        {
            get
            {
                // A cancelled item gets an extra first line, "ITEM CANCELADO", above the same
                // details.
                return Cancelado == false ? DetalhesItem : "ITEM CANCELADO\n" + DetalhesItem;
            }
        }

        /// <summary>
        /// Chooses among four layouts depending on whether the barcode and the brand description
        /// are empty.
        /// </summary>
        public string ToCodigoDescricao
        {
            get
            {
                var codigoBarras = ProdutoServico.Produto.CodigoBarras;
                var marca = ProdutoServico.Produto.Marca.Descricao;

                if (string.IsNullOrEmpty(codigoBarras))
                {
                    // Without a barcode, the brand follows the description when it exists. For
                    // example, "Parafuso" and brand "X" give "Parafuso X".
                    return !string.IsNullOrEmpty(marca) ?
                                $"{ProdutoServico.Descricao} {marca}" :
                                $"{ProdutoServico.Descricao}";
                }

                // With a barcode, it is appended after " - ". For example, "Parafuso", "X" and
                // "789" give "Parafuso X - 789", and with no brand they give "Parafuso - 789".
                return !string.IsNullOrEmpty(marca) ?
                            $"{ProdutoServico.Descricao} {marca} - {codigoBarras}" :
                            $"{ProdutoServico.Descricao} - {codigoBarras}";
            }
        }

        public string ToCodigoDescricaoSemMarca
        {
            get
            {
                var codigoBarras = ProdutoServico.Produto.CodigoBarras;

                // Same as ToCodigoDescricao but never includes the brand.
                return string.IsNullOrEmpty(codigoBarras) ? $"{ProdutoServico.Descricao}" : $"{ProdutoServico.Descricao} - {codigoBarras}";
            }
        }

        /// <summary>
        /// Reports "Não" only when MovimentaEstoque is false, and "Sim" for any other value.
        /// </summary>
        public string MovimentouEstoque => OperacaoFiscal.MovimentaEstoque == false ? "Não" : "Sim";

        /// <summary>
        /// Concatenates the tax segments that apply, each ending with a space. It returns an empty
        /// string when none apply.
        /// </summary>
        public string InformacoesImpostoToText
        {
            get
            {
                var informacoesImpostoToText = string.Empty;

                // IPI appears only for a positive value, and the amount and rate are printed
                // unformatted. For example, a value of 1.5 at 10 prints "IPI: R$ 1.5 (10%) ".
                if (Ipi.IsNotNull() && Ipi.Valor > default(decimal))
                {
                    informacoesImpostoToText += $"IPI: R$ {Ipi.Valor} ({Ipi.Percentual}%) ";
                }

                // ICMS ST appears only when its value is positive.
                if (Percentual.IsNotNull() && Percentual.ValorSt > default(decimal))
                {
                    informacoesImpostoToText += $"ICMS ST: R$ {Percentual.ValorSt} ";
                }

                // FCP ST uses a not-equal-to-zero test rather than greater-than, so a negative
                // value is also printed.
                if (Percentual.IsNotNull() && Percentual.ValorFundoCombatePobrezaStInterno != default)
                {
                    informacoesImpostoToText += $"FCP ST: R$ {Percentual.ValorFundoCombatePobrezaStInterno} ";
                }

                return informacoesImpostoToText;
            }
        }

        #endregion
    }
}
