using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    // Venda acobertada por CF-e-ECF, referente ao item, ao final do dia
    public class Registro4710 : IRegistro
    {
        #region Campos

        /// <summary>
        /// The record type code is written first on every line, so a reader of the file can tell
        /// records apart before any other field is read.
        /// </summary>
        public string Tipo => "4710";
        /// <summary>
        /// The trailing notes give each field's width and decimal places in the layout, e.g. 14,3
        /// is fourteen positions with three decimals. They matter when changing what ObterLinha
        /// passes to the formatters.
        /// </summary>
        public string CodigoProduto { get; protected set; } // 15 alfan
        public decimal Quantidade { get; protected set; } //14,3
        public decimal QuantidadeCancelada { get; protected set; } //14,3
        public string UnidadeMedidaComercializada { get; protected set; } // 3 alfan
        public decimal ValorUnitario { get; protected set; } // 14,2 
        public decimal ValorTotalBruto { get; protected set; } //14,2           
        public decimal ValorDescontoSobreCupom { get; protected set; } // 14,2     
        public decimal ValorCancelamentos { get; protected set; } //14,2          
        public decimal ValorLiquido { get; protected set; } //14,2                
        public string SituacaoTributaria { get; protected set; } // 3 alfan  
        public int Cfop { get; protected set; } //4 numerico
        public int CstIcms { get; protected set; } //3 numerico
        public decimal BaseCalculoIcms { get; protected set; } // 14,2              
        public decimal AliquotaIcms { get; protected set; } // 5,2                    
        public decimal ValorImpostoIcms { get; protected set; } // 14,2             
        public decimal BaseCalculoPis { get; protected set; } // 14,2              
        public decimal AliquotaPis { get; protected set; } // 5,2             
        public decimal ValorImpostoPis { get; protected set; } // 14,2              
        public decimal BaseCalculoCofins { get; protected set; } // 14,2              
        public decimal AliquotaCofins { get; protected set; } // 5,2                     
        public decimal ValorImpostoCofins { get; protected set; } // 14,2                     
        public decimal ValorAcrescimos { get; protected set; } // 14,2             
        public decimal ValorIsentosIcms { get; protected set; } // 14,2              
        public decimal ValorNaoIncidenciaIcms { get; protected set; } // 14,2              
        public decimal ValorAdquiridaSubtriDF { get; protected set; } // 14,2              
        public decimal ValorIssqnDF { get; protected set; } // 14,2          
        public int CstPis { get; protected set; } // 2              
        public int CstCofins { get; protected set; } // 2              
        public string NumeroBico { get; protected set; } // 3 alfan  
        public decimal QuantidadeTributadaPisPorUnidadeMedida { get; protected set; } // 7,2              
        public decimal ValorUnidadePisPorUnidadeMedida { get; protected set; } // 1,4              
        public decimal ValorPisPorUnidadeMedida { get; protected set; } // 14,2              
        public decimal QuantidadeTributadaCofinsPorUnidadeMedida { get; protected set; } // 7,2              
        public decimal ValorUnidadeCofinsPorUnidadeMedida { get; protected set; } // 1,4              
        public decimal ValorCofinsPorUnidadeMedida { get; protected set; } // 14,2              
        public string NaturezaReceitaPis { get; protected set; } // 3 alfan   
        public string NaturezaReceitaCofins { get; protected set; } // 3 alfan                
        public decimal ExclusaoCooperativa { get; protected set; } // 14,2             
        public string NumeroTanque { get; protected set; } //3 alfan
        public string CodigoRecolhimentoPis { get; protected set; } //6 alfan
        public string CodigoRecolhimentoCofins { get; protected set; } //6 alfan
        public decimal PercentualReducaoBaseCalculoPisCofins { get; protected set; } //5,2

        #endregion
        #region Construtores
        /// <summary>
        /// Kept private so that Criar is the only way to start an empty record. Every property
        /// keeps its default until a Com method sets it: null for strings, zero for numbers.
        /// </summary>
        private Registro4710() { }

        /// <summary>
        /// Parameters are positional, and most of them are decimals. Swapping two of them in this
        /// list or in Build still compiles but moves a value into the wrong field, so both lists
        /// must keep the same order as the properties.
        /// </summary>
        private Registro4710(
            string codigoproduto,
            decimal quantidade,
            decimal quantidadecancelada,
            string unidademedidacomercializada,
            decimal valorunitario,
            decimal valortotalbruto,
            decimal valordescontosobrecupom,
            decimal valorcancelamentos,
            decimal valorliquido,
            string situacaotributaria,
            int cfop,
            int csticms,
            decimal basecalculoicms,
            decimal aliquotaicms,
            decimal valorimpostoicms,
            decimal basecalculopis,
            decimal aliquotapis,
            decimal valorimpostopis,
            decimal basecalculocofins,
            decimal aliquotacofins,
            decimal valorimpostocofins,
            decimal valoracrescimos,
            decimal valorisentosicms,
            decimal valornaoincidenciaicms,
            decimal valoradquiridasubtridf,
            decimal valorissqndf,
            int cstpis,
            int cstcofins,
            string numerobico,
            decimal quantidadetributadapisporunidademedida,
            decimal valorunidadepisporunidademedida,
            decimal valorpisporunidademedida,
            decimal quantidadetributadacofinsporunidademedida,
            decimal valorunidadecofinsporunidademedida,
            decimal valorcofinsporunidademedida,
            string naturezareceitapis,
            string naturezareceitacofins,
            decimal exclusaocooperativa,
            string numerotanque,
            string codigorecolhimentopis,
            string codigorecolhimentocofins,
            decimal percentualreducaobasecalculopiscofins
            )
        {
            // Each assignment copies one value into the new instance. Nothing is checked or
            // trimmed here, so width and content rules fall to the caller and to the formatters.
            this.CodigoProduto = codigoproduto;
            this.Quantidade = quantidade;
            this.QuantidadeCancelada = quantidadecancelada;
            this.UnidadeMedidaComercializada = unidademedidacomercializada;
            this.ValorUnitario = valorunitario;
            this.ValorTotalBruto = valortotalbruto;
            this.ValorDescontoSobreCupom = valordescontosobrecupom;
            this.ValorCancelamentos = valorcancelamentos;
            this.ValorLiquido = valorliquido;
            this.SituacaoTributaria = situacaotributaria;
            this.Cfop = cfop;
            this.CstIcms = csticms;
            this.BaseCalculoIcms = basecalculoicms;
            this.AliquotaIcms = aliquotaicms;
            this.ValorImpostoIcms = valorimpostoicms;
            this.BaseCalculoPis = basecalculopis;
            this.AliquotaPis = aliquotapis;
            this.ValorImpostoPis = valorimpostopis;
            this.BaseCalculoCofins = basecalculocofins;
            this.AliquotaCofins = aliquotacofins;
            this.ValorImpostoCofins = valorimpostocofins;
            this.ValorAcrescimos = valoracrescimos;
            this.ValorIsentosIcms = valorisentosicms;
            this.ValorNaoIncidenciaIcms = valornaoincidenciaicms;
            this.ValorAdquiridaSubtriDF = valoradquiridasubtridf;
            this.ValorIssqnDF = valorissqndf;
            this.CstPis = cstpis;
            this.CstCofins = cstcofins;
            this.NumeroBico = numerobico;
            this.QuantidadeTributadaPisPorUnidadeMedida = quantidadetributadapisporunidademedida;
            this.ValorUnidadePisPorUnidadeMedida = valorunidadepisporunidademedida;
            this.ValorPisPorUnidadeMedida = valorpisporunidademedida;
            this.QuantidadeTributadaCofinsPorUnidadeMedida = quantidadetributadacofinsporunidademedida;
            this.ValorUnidadeCofinsPorUnidadeMedida = valorunidadecofinsporunidademedida;
            this.ValorCofinsPorUnidadeMedida = valorcofinsporunidademedida;
            this.NaturezaReceitaPis = naturezareceitapis;
            this.NaturezaReceitaCofins = naturezareceitacofins;
            this.ExclusaoCooperativa = exclusaocooperativa;
            this.NumeroTanque = numerotanque;
            this.CodigoRecolhimentoPis = codigorecolhimentopis;
            this.CodigoRecolhimentoCofins = codigorecolhimentocofins;
            this.PercentualReducaoBaseCalculoPisCofins = percentualreducaobasecalculopiscofins;
        }
        #endregion

        #region METODOS DESSA PORRA AQUI QUE ESTÁ EM FORMATO DE CONSTRUTOR

        /// <summary>
        /// Cria um construtor em branco.
        /// </summary>
        /// <returns>
        /// Instancia em branco do construtor.
        /// </returns>
        public static Registro4710 Criar()
        {
            // The starting point of every chain, e.g.
            // Registro4710.Criar().ComCodigoProduto(...).ComQuantidade(...).
            return new Registro4710();
        }

        /// <summary>
        /// Constrói o objeto a partir do construtor atual.
        /// </summary>
        /// <returns>
        /// Objeto criado.
        /// </returns>
        protected Registro4710 Build()
        {
            // Copies every property into a fresh instance. A property added to the class but left
            // out here is lost on the next Com call.
            return new Registro4710(
                CodigoProduto,
                Quantidade,
                QuantidadeCancelada,
                UnidadeMedidaComercializada,
                ValorUnitario,
                ValorTotalBruto,
                ValorDescontoSobreCupom,
                ValorCancelamentos,
                ValorLiquido,
                SituacaoTributaria,
                Cfop,
                CstIcms,
                BaseCalculoIcms,
                AliquotaIcms,
                ValorImpostoIcms,
                BaseCalculoPis,
                AliquotaPis,
                ValorImpostoPis,
                BaseCalculoCofins,
                AliquotaCofins,
                ValorImpostoCofins,
                ValorAcrescimos,
                ValorIsentosIcms,
                ValorNaoIncidenciaIcms,
                ValorAdquiridaSubtriDF,
                ValorIssqnDF,
                CstPis,
                CstCofins,
                NumeroBico,
                QuantidadeTributadaPisPorUnidadeMedida,
                ValorUnidadePisPorUnidadeMedida,
                ValorPisPorUnidadeMedida,
                QuantidadeTributadaCofinsPorUnidadeMedida,
                ValorUnidadeCofinsPorUnidadeMedida,
                ValorCofinsPorUnidadeMedida,
                NaturezaReceitaPis,
                NaturezaReceitaCofins,
                ExclusaoCooperativa,
                NumeroTanque,
                CodigoRecolhimentoPis,
                CodigoRecolhimentoCofins,
                PercentualReducaoBaseCalculoPisCofins
            );

        }

        /// <summary>
        /// 15 alfan TABELA 84 - SLA - TABELA PRODUTOS - Código do produto conforme informado pelo usuário no cadastro do produto. Normalmente, corresponde ao código de barras (GTIN). No caso de leite cru "in natura" usar as regras prescritas no contrato SLA.
        /// </summary>
        /// <param name="codigoproduto">Código do produto</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComCodigoProduto(string codigoproduto)
        {
            // Every Com method follows this pattern: it writes the value onto the current instance
            // and then returns a copy. The instance the call was made on is therefore also
            // changed, not only the returned one.
            this.CodigoProduto = codigoproduto;
            return Build();
        }

        /// <summary>
        /// 14,3 numerica QUANTIDADE do produto vendido no dia.
        /// </summary>
        /// <param name="quantidade">quantidade do produto vendido</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComQuantidade(decimal quantidade)
        {
            // Kept with three decimals, and ObterLinha passes 3 for it, matching the 14,3 note.
            this.Quantidade = quantidade;
            return Build();
        }

        /// <summary>
        /// 14,3 numerica  QUANTIDADE do produto cancelado no dia.
        /// </summary>
        /// <param name="quantidadecancelada">quantidade do produto cancelado no dia.</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComQuantidadeCancelada(decimal quantidadecancelada)
        {
            // Also has three decimals, like Quantidade, so cancelled fractions of a unit survive
            // in the line.
            this.QuantidadeCancelada = quantidadecancelada;
            return Build();
        }

        /// <summary>
        /// 3 alfan	TABELA 81 - SLA - TABELA PRODUTOS - Campo obrigatório conforme valores pré-definidos em TABELA. Ver exceção abaixo.
        /// </summary>
        /// <param name="unidademedidacomercializada">Unidade de Medida Serial e Quantidade (Reservado. Preencher com “Zeros”.)</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComUnidadeMedidaComercializada(string unidademedidacomercializada)
        {
            this.UnidadeMedidaComercializada = unidademedidacomercializada;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica VALOR UNITÁRIO do Produto, obtido na consulta de PLU do PAF-ECF.
        /// </summary>
        /// <param name="valorunitario">valor unitário do produto</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorUnitario(decimal valorunitario)
        {
            this.ValorUnitario = valorunitario;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica VALOR TOTAL BRUTO: Valor total do Produto, obtido na consulta de PLU do PAF-ECF. Ou seja, não considera ajustes posteriores decorrentes de aplicações de descontos, cancelamentos ou acréscimos.
        /// </summary>
        /// <param name="valortotalbruto">valor total bruto do produto é quantidade do produto X valor unitário</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorTotalBruto(decimal valortotalbruto)
        {
            // No check ties this to Quantidade times ValorUnitario; the caller supplies the total
            // already worked out. For example, 2.000 units at 5.50 gives 11.00.
            this.ValorTotalBruto = valortotalbruto;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica VALOR TOTAL DE DESCONTOS incidentes sobre o produto, totalizado a partir dos registros eletrônicos de uso específico para registro de descontos incidentes sobre itens: DAV-OS (registro 60AR), documento fiscal (registro 60RI, disponível para algumas versões do Programa Aplicativo Fiscal – PAF-ECF).
        /// </summary>
        /// <param name="valordescontosobrecupom">valor total do desconto incidente sobre produto</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorDescontoSobreCupom(decimal valordescontosobrecupom)
        {
            this.ValorDescontoSobreCupom = valordescontosobrecupom;
            return Build();
        }

        /// <summary>
        /// 14,2	numerica VALOR TOTAL DE CANCELAMENTOS incidentes sobre o produto.
        /// </summary>
        /// <param name="valorcancelamentos">valor total do cancelamento incidente sobre produto</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorCancelamentos(decimal valorcancelamentos)
        {
            this.ValorCancelamentos = valorcancelamentos;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica VALOR LÍQUIDO total do item, vendido no dia, é valor total bruto - valor total do desconto - valor total do cancelamento
        /// </summary>
        /// <param name="valorliquido">valor líquido do item vendido no dia</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorLiquido(decimal valorliquido)
        {
            // Not derived here. Per the summary, the caller passes bruto minus desconto minus
            // cancelamentos, e.g. 11.00 - 1.00 - 0.50 = 9.50.
            this.ValorLiquido = valorliquido;
            return Build();
        }

        /// <summary>
        /// 3 alfan	TABELA 4.3 - Conforme informado pela Unidade Operacional. Campo obrigatório. chave estrangeira para tabela SLA  T89 - SLA - TABELA CST - CFOP com o criterio por CST Documento Fiscal ->  Situação Tributária do ICMS do produto, no formato "RRT", 
        /// RR: Origem da mercadoria (R=Nacional, I=Estrangeira - Importação Direta, E=Estrangeira - Adquirida no mercado interno);
        /// T: Tributação pelo ICMS, onde: 0 = Tributada integralmente, 1 = Tributada e com cobrança do ICMS por substituição tributária, 
        /// 2 = Com redução de base de cálculo, 3 = Isenta ou não tributada e com cobrança do ICMS por substituição tributária, 
        /// 4 = Isenta, 5 = Não tributada, 6 = Com suspensão, 7 = Diferido, 8 = Base de cálculo reduzida e ST, 9 = Outros. Este último caso é válido quando a situação tributária do ICMS é outra e não está listada acima.
        /// Exemplos do campo: “RI0” (origem Nacional, tributado normalmente) , “RI2” “RT4” “RI1” ... 
        /// Nota: Do total de caracteres (3), um destes caracteres é de letra em caixa alta e os demais são numéricos, correspondente ao percentual de alíquota do ICMS com uma casa decimal. 
        /// Para os itens que não têm tributação pelo ICMS, isento, não tributado e com cobrança substituição tributária de ICMS este campo é informado com a letra "I", seguido de 2 zeros. Para os itens sob Substituição tributária de ICMS, o campo CST recebe o código "T," seguido do valor do percentual de alíquota de ICMS
        /// </summary>
        /// <param name="situacaotributaria">Situação Tributária do ICMS do produto, no formato RRT</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComSituacaoTributaria(string situacaotributaria)
        {
            // Stored as given, so the three-character rule in the summary is kept only if the
            // caller follows it.
            this.SituacaoTributaria = situacaotributaria;
            return Build();
        }

        /// <summary>
        /// 4 numerica TABELA 4.4 - Conforme informado pela Unidade Operacional. Campo obrigatório. CFOP do produto, consultar TABELA 87
        /// </summary>
        /// <param name="cfop">CFOP do produto</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComCfop(int cfop)
        {
            // Held as an int and written with no decimals. Any leading zero a code might have is
            // not kept in the value itself.
            this.Cfop = cfop;
            return Build();
        }

        /// <summary>
        /// 3 numerica TABELA 4.5 - Conforme informado pela Unidade Operacional. Campo obrigatório. Código da Situação Tributária do ICMS - ICMS, consultar TABELA 88
        /// </summary>
        /// <param name="csticms">Código da Situação Tributária do ICMS - ICMS</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComCstIcms(int csticms)
        {
            // Also an int, so a code such as 000 is held as 0. The width of the field depends on
            // how the formatter pads it.
            this.CstIcms = csticms;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica BASE DE CÁLCULO do ICMS sobre o item, incluindo acréscimos e descontos reais, ratiados.
        /// </summary>
        /// <param name="basecalculoicms">base de calculo do icms</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComBaseCalculoIcms(decimal basecalculoicms)
        {
            this.BaseCalculoIcms = basecalculoicms;
            return Build();
        }

        /// <summary>
        /// 5,2 numerica ALÍQUOTA do ICMS sobre o item. Digitar Zeros quando não incidir ICMS.
        /// </summary>
        /// <param name="aliquotaicms">aliquota do icms</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComAliquotaIcms(decimal aliquotaicms)
        {
            // Zero stands for "no ICMS"; the summary asks for zeros rather than an empty field in
            // that case.
            this.AliquotaIcms = aliquotaicms;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica IMPOSTO APURADO de ICMS sobre o item, totalizado na venda. Digitar Zeros quando não incidir ICMS.
        /// </summary>
        /// <param name="valorimpostoicms">valor imposto apurado do icms</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorImpostoIcms(decimal valorimpostoicms)
        {
            this.ValorImpostoIcms = valorimpostoicms;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica BASE DE CÁLCULO do PIS sobre o item, incluindo acréscimos e descontos reais, ratiados.
        /// </summary>
        /// <param name="basecalculopis">base de cálculo do pis</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;
            return Build();
        }

        /// <summary>
        /// 5,2 numerica ALÍQUOTA do PIS sobre o item. Digitar Zeros quando não incidir PIS.
        /// </summary>
        /// <param name="aliquotapis">aliquota do pis</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComAliquotaPis(decimal aliquotapis)
        {
            this.AliquotaPis = aliquotapis;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica IMPOSTO APURADO de PIS  sobre o item, totalizado na venda. Digitar Zeros quando não incidir PIS.
        /// </summary>
        /// <param name="valorimpostopis">valor imposto pis</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorImpostoPis(decimal valorimpostopis)
        {
            this.ValorImpostoPis = valorimpostopis;
            return Build();
        }

        /// <summary>
        /// 14,2	numerica BASE DE CÁLCULO do COFINS sobre o item, incluindo acréscimos e descontos reais, ratiados.
        /// </summary>
        /// <param name="basecalculocofins">base de cálculo cofins</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;
            return Build();
        }

        /// <summary>
        /// 5,2 numerica ALÍQUOTA do COFINS sobre o item. Digitar Zeros quando não incidir COFINS.
        /// </summary>
        /// <param name="aliquotacofins">aliquota cofins</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComAliquotaCofins(decimal aliquotacofins)
        {
            this.AliquotaCofins = aliquotacofins;
            return Build();
        }

        /// <summary>
        /// 14,2	numerica IMPOSTO APURADO do COFINS  sobre o item, totalizado na venda. Digitar Zeros quando não incidir COFINS.
        /// </summary>
        /// <param name="valorimpostocofins">valor imposto cofins</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorImpostoCofins(decimal valorimpostocofins)
        {
            this.ValorImpostoCofins = valorimpostocofins;
            return Build();
        }

        /// <summary>
        /// 14,2	numerica VALOR TOTAL DE ACRÉSCIMOS: Acréscimos incidentes sobre o produto, totalizado do registros eletrônicos de uso específico para registro de acréscimos incidentes sobre itens: DAV-OS (registro 60AR), documento fiscal (registro 60RI, disponível para algumas versões do Programa Aplicativo Fiscal – PAF-ECF).
        /// </summary>
        /// <param name="valoracrescimos">valor total do acréscimo</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorAcrescimos(decimal valoracrescimos)
        {
            this.ValorAcrescimos = valoracrescimos;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica VALOR TOTAL “SEM ICMS” de origem: Isenção operada no ICMS de origem. Obrigatório informar quando CST for “IXX” (substituição tributária) ou “TXX” (paga ST).
        /// </summary>
        /// <param name="valorisentosicms">valor total sem icms</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorIsentosIcms(decimal valorisentosicms)
        {
            this.ValorIsentosIcms = valorisentosicms;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica VALOR TOTAL SEM INCIDÊNCIA (FORA DA INCIDÊNCIA) ICMS de origem: Ausência de incidência de ICMS na operação. Projeto Futuro.
        /// </summary>
        /// <param name="valornaoincidenciaicms">valor total do sem incidência</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorNaoIncidenciaIcms(decimal valornaoincidenciaicms)
        {
            this.ValorNaoIncidenciaIcms = valornaoincidenciaicms;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica VALOR TOTAL "SUBTRI-DF" (adquirida, não tributada com Substituição Tributária) de ICMS de origem. Projeto Futuro. hoje - (2016-11) - pode ficar zerado.
        /// </summary>
        /// <param name="valoradquiridasubtridf">valor total SUBTRI-DF adquirida não tributada com substituição..</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorAdquiridaSubtriDF(decimal valoradquiridasubtridf)
        {
            this.ValorAdquiridaSubtriDF = valoradquiridasubtridf;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica VALOR TOTAL ISSQN-DF origem, consultar LC 116/2003 e suas subsequentes alterações. Digitar Zeros quando não incidir ISSQN-DF.
        /// </summary>
        /// <param name="valorissqndf">valor total issqn-df</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorIssqnDF(decimal valorissqndf)
        {
            this.ValorIssqnDF = valorissqndf;
            return Build();
        }

        /// <summary>
        /// 2 numerica TABELA 4.6 - Conforme informado pela Unidade Operacional. Campo obrigatório. Código da Situação Tributária do PIS - Consultar TABELA 89
        /// </summary>
        /// <param name="cstpis">codigo situacao tributaria pis</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComCstPis(int cstpis)
        {
            // An int written with no decimals, like the other CST codes.
            this.CstPis = cstpis;
            return Build();
        }
        /// <summary>
        /// 2 numerica TABELA 4.7 - Conforme informado pela Unidade Operacional. Campo obrigatório. Código da Situação Tributária do CONFINS - Consultar TABELA 90.
        /// </summary>
        /// <param name="cstcofins">codigo de situacao tributaria do cofins</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComCstCofins(int cstcofins)
        {
            this.CstCofins = cstcofins;
            return Build();
        }

        /// <summary>
        /// 3 alfan Número do bico utilizado na venda (No caso de Posto de Combustível) - Reservado
        /// </summary>
        /// <param name="numerobico">numero do bico</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComNumeroBico(string numerobico)
        {
            // The fuel-station fields below are marked reserved in their summaries. Records built
            // without them keep null or zero.
            this.NumeroBico = numerobico;
            return Build();
        }

        /// <summary>
        /// 7,2 numerica Quantidade do produto tributada PIS/por unidade de medida (Uso exclusivo de Posto de Combustível) - Reservado
        /// </summary>
        /// <param name="quantidadetributadapisporunidademedida">quantidade do produto tributada pis/por unidade de medida</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComQuantidadeTributadaPisPorUnidadeMedida(decimal quantidadetributadapisporunidademedida)
        {
            this.QuantidadeTributadaPisPorUnidadeMedida = quantidadetributadapisporunidademedida;
            return Build();
        }

        /// <summary>
        /// 1,4 numerica Valor unitário por unidade de medida de PIS (Uso Exclusivo de Posto de Combustível) – Reservado
        /// </summary>
        /// <param name="valorunidadepisporunidademedida">valor unitario por unidade de medida</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorUnidadePisPorUnidadeMedida(decimal valorunidadepisporunidademedida)
        {
            // The note gives 1,4, but ObterLinha writes this field with two decimals, so a value
            // like 0.1234 goes out with two decimals passed to the formatter.
            this.ValorUnidadePisPorUnidadeMedida = valorunidadepisporunidademedida;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica Valor do PIS por unidade de medida (Uso exclusivo de Posto de Combustível) - Reservado.
        /// </summary>
        /// <param name="valorpisporunidademedida">valor do pis por unidade de medida</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorPisPorUnidadeMedida(decimal valorpisporunidademedida)
        {
            this.ValorPisPorUnidadeMedida = valorpisporunidademedida;
            return Build();
        }

        /// <summary>
        /// 7,2 numerica Quantidade do produto tributada COFINS/por unidade de medida (Uso exclusivo de Posto de Combustível) - Reservado
        /// </summary>
        /// <param name="quantidadetributadacofinsporunidademedida">quantidade do produto tributada cofins / por unidade de medida</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComQuantidadeTributadaCofinsPorUnidadeMedida(decimal quantidadetributadacofinsporunidademedida)
        {
            // Same copy-on-write pattern as the other Com methods, written without the this
            // qualifier.
            QuantidadeTributadaCofinsPorUnidadeMedida = quantidadetributadacofinsporunidademedida;
            return Build();
        }

        /// <summary>
        /// 1,4 numerica Valor unitário por unidade de medida de COFINS (Uso Exclusivo de Posto de Combustível) - Reservado
        /// </summary>
        /// <param name="valorunidadecofinsporunidademedida">Valor unitário por unidade de medida de COFINS</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorUnidadeCofinsPorUnidadeMedida(decimal valorunidadecofinsporunidademedida)
        {
            // Same case as the PIS per-unit value: noted as 1,4 but written with two decimals.
            this.ValorUnidadeCofinsPorUnidadeMedida = valorunidadecofinsporunidademedida;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica Valor do COFINS por unidade de medida (Uso exclusivo de Posto de Combustível) - Reservado.
        /// </summary>
        /// <param name="valorcofinsporunidademedida">valor do cofins por unidade de medida</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComValorCofinsPorUnidadeMedida(decimal valorcofinsporunidademedida)
        {
            this.ValorCofinsPorUnidadeMedida = valorcofinsporunidademedida;
            return Build();
        }

        /// <summary>
        /// 3 alfan	TABELA 91 - SLA TABELA NATUREZA RECEITA PIS - Conforme informado pela Unidade Operacional. Campo obrigatório.
        /// Formato do campo conforme será descrito no Detalhamento do Layout SLA - 2017_11_09 II Natureza Receita - PIS e COFINS.doc
        /// </summary>
        /// <param name="naturezareceitapis">natureza da receita pis</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComNaturezaReceitaPis(string naturezareceitapis)
        {
            this.NaturezaReceitaPis = naturezareceitapis;
            return Build();
        }
        /// <summary>
        /// 3 alfan	TABELA 91 - SLA TABELA NATUREZA RECEITA PIS - Conforme informado pela Unidade Operacional. Campo obrigatório.
        /// Formato do campo conforme será descrito no Detalhamento do Layout SLA - 2017_11_09 II Natureza Receita - PIS e COFINS.doc
        /// </summary>
        /// <param name="naturezareceitacofins">natureza da receita cofins</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComNaturezaReceitaCofins(string naturezareceitacofins)
        {
            this.NaturezaReceitaCofins = naturezareceitacofins;
            return Build();
        }

        /// <summary>
        /// 14,2 numerica VALOR TOTAL DE EXCLUSÃO DA BASE DO PIS E COFINS REFERENTE À OPERAÇÃO COM A COOPERATIVA. Digitar Zeros quando não for exclusão da base PIS e COFINS
        /// </summary>
        /// <param name="exclusaocooperativa">valor total exclusão base pis/cofins operação cooperativa</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComExclusaoCooperativa(decimal exclusaocooperativa)
        {
            this.ExclusaoCooperativa = exclusaocooperativa;
            return Build();
        }

        /// <summary>
        /// 3 alfan	Número do tanque onde está o combustível. (No caso de ser um posto de combustivel. Para qualquer outro tipo de empresa, digitar os caracteres “NAO”).
        /// </summary>
        /// <param name="numerotanque">numero do tanque</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComNumeroTanque(string numerotanque)
        {
            // Non-fuel businesses are asked to pass the three letters NAO here. If this is never
            // set, the field stays null.
            this.NumeroTanque = numerotanque;
            return Build();
        }
        /// <summary>
        /// 6 alfan	Código de Recolhimento do Pis. (no caso de uma empresa optante pelo regime cumulativo e ao mesmo tempo optante do recolhimento unificado do PIS e da COFINS, instituído pela lei nº 10.336/2001 e nº 9.718/1998. Digitar os caracteres “NAO”).
        /// </summary>
        /// <param name="codigorecolhimentopis">código de recolhimento do pis</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComCodigoRecolhimentoPis(string codigorecolhimentopis)
        {
            // The summary asks for NAO when the company is in the unified cumulative regime.
            // Otherwise the caller passes the code.
            this.CodigoRecolhimentoPis = codigorecolhimentopis;
            return Build();
        }
        /// <summary>
        /// 6 alfan	Código de Recolhimento do Cofins. (no caso de uma empresa optante pelo regime cumulativo e ao mesmo tempo optante do recolhimento unificado do PIS e da COFINS, instituído pela lei nº 10.336/2001 e nº 9.718/1998. Digitar os caracteres “NAO”).
        /// </summary>
        /// <param name="codigorecolhimentocofins">codigo de recolhimento cofins</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComCodigoRecolhimentoCofins(string codigorecolhimentocofins)
        {
            this.CodigoRecolhimentoCofins = codigorecolhimentocofins;
            return Build();
        }
        /// <summary>
        /// 5,2 numerica Percentual de redução utilizado na base de cálculo do PIS e da COFINS. Digitar Zeros quando não incidir Percentual de Redução na BC DO PIS E DA COFINS.
        /// </summary>
        /// <param name="percentualreducaobasecalculopiscofins">Percentual de redução na bc dos impostos</param>
        /// <returns>Instancia do construtor</returns>
        public Registro4710 ComPercentualReducaoBaseCalculoPisCofins(decimal percentualreducaobasecalculopiscofins)
        {
            this.PercentualReducaoBaseCalculoPisCofins = percentualreducaobasecalculopiscofins;
            return Build();
        }

        #endregion
        /// <summary>
        /// Concatenation order is the field order of the line, and it must follow the layout
        /// exactly, since the positions depend on it. Each number passed is the decimal count for
        /// that field, and 0 is used for text and integer codes. The delimiter closes the line.
        /// </summary>
        public string ObterLinha()
        {
            return
                Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(CodigoProduto, 0) +
                Formatos.FormatarNumerico(Quantidade, 3) +
                Formatos.FormatarNumerico(QuantidadeCancelada, 3) +
                Formatos.FormatarAlfanumerico(UnidadeMedidaComercializada, 0) +
                Formatos.FormatarNumerico(ValorUnitario, 2) +
                Formatos.FormatarNumerico(ValorTotalBruto, 2) +
                Formatos.FormatarNumerico(ValorDescontoSobreCupom, 2) +
                Formatos.FormatarNumerico(ValorCancelamentos, 2) +
                Formatos.FormatarNumerico(ValorLiquido, 2) +
                Formatos.FormatarAlfanumerico(SituacaoTributaria, 0) +
                Formatos.FormatarNumerico(Cfop, 0) +
                Formatos.FormatarNumerico(CstIcms, 0) +
                Formatos.FormatarNumerico(BaseCalculoIcms, 2) +
                Formatos.FormatarNumerico(AliquotaIcms, 2) +
                Formatos.FormatarNumerico(ValorImpostoIcms, 2) +
                Formatos.FormatarNumerico(BaseCalculoPis, 2) +
                Formatos.FormatarNumerico(AliquotaPis, 2) +
                Formatos.FormatarNumerico(ValorImpostoPis, 2) +
                Formatos.FormatarNumerico(BaseCalculoCofins, 2) +
                Formatos.FormatarNumerico(AliquotaCofins, 2) +
                Formatos.FormatarNumerico(ValorImpostoCofins, 2) +
                Formatos.FormatarNumerico(ValorAcrescimos, 2) +
                Formatos.FormatarNumerico(ValorIsentosIcms, 2) +
                Formatos.FormatarNumerico(ValorNaoIncidenciaIcms, 2) +
                Formatos.FormatarNumerico(ValorAdquiridaSubtriDF, 2) +
                Formatos.FormatarNumerico(ValorIssqnDF, 2) +
                Formatos.FormatarNumerico(CstPis, 0) +
                Formatos.FormatarNumerico(CstCofins, 0) +
                Formatos.FormatarAlfanumerico(NumeroBico, 0) +
                Formatos.FormatarNumerico(QuantidadeTributadaPisPorUnidadeMedida, 2) +
                Formatos.FormatarNumerico(ValorUnidadePisPorUnidadeMedida, 2) +
                Formatos.FormatarNumerico(ValorPisPorUnidadeMedida, 2) +
                Formatos.FormatarNumerico(QuantidadeTributadaCofinsPorUnidadeMedida, 2) +
                Formatos.FormatarNumerico(ValorUnidadeCofinsPorUnidadeMedida, 2) +
                Formatos.FormatarNumerico(ValorCofinsPorUnidadeMedida, 2) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 0) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 0) +
                Formatos.FormatarNumerico(ExclusaoCooperativa, 2) +
                Formatos.FormatarAlfanumerico(NumeroTanque, 0) +
                Formatos.FormatarAlfanumerico(CodigoRecolhimentoPis, 0) +
                Formatos.FormatarAlfanumerico(CodigoRecolhimentoCofins, 0) +
                Formatos.FormatarNumerico(PercentualReducaoBaseCalculoPisCofins, 2) + Formatos.Delimitador;
        }

    }
}
