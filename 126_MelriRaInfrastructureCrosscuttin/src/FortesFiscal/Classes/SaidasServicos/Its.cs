using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    /// <summary>
    /// One ITS line of the service-sales export. Each Com* method writes the value onto the current
    /// instance and returns a fresh copy built from all fields. Chained calls therefore carry every
    /// earlier value forward.
    /// </summary>
    public class Its : IRegistro
    {
        /// <summary>
        /// The private fields are not written to the line directly. They feed the derived
        /// properties Tributacao, CstPis, CstCofins and the NaturezaReceita pair. Build must pass
        /// them on, or they reset to their defaults on the next Com call.
        /// </summary>
        private int _municipioEmpresa;
        private int _naturezaReceitaPis;
        private int _naturezaReceitaCofins;
        private NaturezaTributacaoIss _naturezaTributacaoIss;
        private TipoTributacaoIss _tipoTributacaoIss;
        private RegimeTributacaoArquivoFortesFiscal _regimeTributario;
        private int _cstCofins;
        private int _cstPis;

        /// <summary>
        /// Tipo de registro: ITS
        /// </summary>
        public string Tipo { get { return "ITS"; } }

        /// <summary>
        /// Valor bruto dos serviços
        /// </summary>
        public decimal ValorBruto { get; protected set; }

        /// <summary>
        ///  Código/atividade dos serviços classificados conforme a lista de serviços (LC 116/2003).
        ///  Informe:
        ///  Com 3 números: código da atividade com exceção dos prefixos de 4 números: 07.01, 07.02,
        ///  07.04, 07.10, 07.14, 07.15, 07.18, 07.19, 07.21, 14.04, 14.09, 16.01, 17.01, 17.05, 17.08,
        ///  17.09, 17.10, 17.18, 17.22, 22.01, 23.01, 25.01, 25.03 e 25.04
        ///  Exemplo: subitem 010101-2 deve ser informado como 101
        ///  Com 4 números: exclusivamente para os prefixos de 4 números citados acima.
        ///  Exemplo: subitem 010101-2 deve ser informado como 1012
        /// </summary>
        public string Atividade { get; protected set; }

        /// <summary>
        /// Valor total dos serviços
        /// </summary>
        public decimal Servicos { get; protected set; }

        /// <summary>
        /// Alíquota do ISS utilizada na emissão da nota fiscal de saída, com duas casas decimais.
        /// Utilizar o ponto como separador das decimais. 
        /// Se a substituição (retorno simbólico), informe a alíquota da remessa original.
        /// </summary>
        public decimal Aliquota { get; protected set; }

        /// <summary>
        /// Tributação do ISS informado na emissão da nota fiscal e tabela 9.
        /// </summary>
        public string Tributacao
        {
            // This is computed on every read from the ISS type, the ISS nature and the company
            // municipality. Those three Com calls can therefore come in any order before
            // ObterLinha.
            get
            {
                // transforma nos códigos da tabela 9.
                return HelperTributacoes.ObterTributacaoIss(_tipoTributacaoIss, _naturezaTributacaoIss, _municipioEmpresa);
            }
        }

        /// <summary>
        /// Sigla do estado onde o prestador emite a nota fiscal.
        /// </summary>
        public string Uf { get; protected set; }

        /// <summary>
        /// Código do município onde o prestador emite a nota fiscal (IBGE).
        /// </summary>
        public string Municipio { get; protected set; }

        /// <summary>
        /// Natureza do serviço ou atividade constante do item 2.19 do DANFE.
        /// </summary>
        public string NaturezaServicos { get; protected set; }

        /// <summary>
        /// Código do serviço com 6 posições sem separadores. 
        /// Exemplo: subitem 010101-2 deve ser informado como 010102
        /// </summary>
        public string CodigoServico { get; protected set; }

        /// <summary>
        /// Informar o CST do Pis posição do campo CST PIS. Informar com 2 caracteres. Exemplos: 01, 02, etc
        /// </summary>
        public string CstPis
        {
            get
            {
                // The PIS CST is written only for the LucroPresumido and LucroReal regimes. Under
                // any other regime, or when no regime was set, this returns null and the field is
                // left empty. "00" pads to two digits, so 1 becomes "01".
                if (this._regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroPresumido || this._regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroReal)
                    return _cstPis.ToString("00");

                // A null here also blanks NaturezaReceitaPis, which checks this property first.
                return null;
            }
        }

        /// <summary>
        /// Valor da base do cálculo do PIS. Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal BaseCalculoPis { get; protected set; }

        /// <summary>
        /// Informar o CST do Cofins posição do campo CST COFINS. Informar com 2 caracteres.
        /// </summary>
        public string CstCofins
        {
            get
            {
                // The rule is the same as for CstPis: it is written only for LucroPresumido or
                // LucroReal, and otherwise returns null. "00" turns 5 into "05".
                if (this._regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroPresumido || this._regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroReal)
                    return _cstCofins.ToString("00");

                // A null here also blanks NaturezaReceitaCofins.
                return null;
            }
        }

        /// <summary>
        /// Valor da base do cálculo do Cofins Formato numérico com 2 decimais. 
        /// Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal BaseCalculoCofins { get; protected set; }

        /// <summary>
        /// Informar o código da obra de acordo com a tabela 46.
        /// </summary>
        public string CodigoObra { get; protected set; }

        /// <summary>
        /// Informar o código da natureza da receita para o Cofins de acordo com a tabela 51
        /// </summary>
        public string NaturezaReceitaCofins
        {
            get
            {
                // With no COFINS CST written, the nature-of-revenue code is left empty too,
                // whatever value was set through ComNaturezaReceitaCofins.
                if (string.IsNullOrEmpty(CstCofins))
                    return null;

                // The stored COFINS CST is passed as well as the nature code, so the resulting
                // table code can vary with the CST.
                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins);
            }
        }

        /// <summary>
        /// Informar o código da natureza da receita para o PIS de acordo com a tabela 51
        /// </summary>
        public string NaturezaReceitaPis
        {
            get
            {
                // This mirrors the COFINS rule. An empty PIS CST, meaning a regime other than
                // LucroPresumido or LucroReal, leaves this field empty.
                if (string.IsNullOrEmpty(CstPis))
                    return null;

                // The PIS CST is passed along with the nature code for the same reason as the
                // COFINS lookup.
                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis);
            }
        }

        /// <summary>
        /// Valor total dos descontos Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// Os desoontos não podem constar no campo ValorBruto.
        /// Informar apenas os descontos que não sejam sobre o ISS 
        /// (esses devem ser informados em REDUÇÃO do ISS), e que estejam destacados na nota fiscal.
        /// </summary>
        public decimal ValorDescontos { get; protected set; }

        /// <summary>
        /// Valor total das deduções permitidas para o cálculo do ISS Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// Exemplo NF de locação de bens imóveis, o ISS pode ser deduzido sobre o valor dos materiais aplicados. 
        /// Só informar se for uma dedução do ISS sobre o serviço.
        /// </summary>
        public decimal ValorDeducoes { get; protected set; }

        /// <summary>
        /// Subtotal = Servicos - ValorDescontos - ValorDeducoes
        /// </summary>
        public decimal Subtotal { get; protected set; }

        /// <summary>
        /// Valor total da redução no ISS decorrente de alíquotas especiais Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// Deve ser informado ao dedução/desconto permitido por lei para que seja destacado no Livro Fiscal e na GIA.
        /// </summary>
        public decimal ReducaoIss { get; protected set; }

        /// <summary>
        /// Informar o código contábil conforme Tabela 45.
        /// </summary>
        public string CodigoContabil { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal BaseCalculoInss { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal AliquotaInss { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal InssRetido { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal InssRetidoSubcontratados { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal InssServicoPrestadoSeguradoEspecial15Anos { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal AliquotaServicoPrestadoSeguradoEspecial15Anos { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial15Anos { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal InssServicoPrestadoSeguradoEspecial20Anos { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal AliquotaServicoPrestadoSeguradoEspecial20Anos { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial20Anos { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal InssServicoPrestadoSeguradoEspecial25Anos { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal AliquotaServicoPrestadoSeguradoEspecial25Anos { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial25Anos { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal ValorAdicionalInss { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        /// <summary>
        /// Obtém a linha acompanhada do tipo para escrita do arquivo.
        /// </summary>
        public string ObterLinha()
        {
            // Field order and the width passed to each formatter make up the fixed layout of the
            // ITS record. Moving, adding or dropping a field shifts every field after it. The
            // widths here are 9 for Atividade, 5 for Municipio, 30 for NaturezaServicos and 15 for
            // CodigoContabil. Numeric fields are passed 2 as their decimal count.
            return
                Tipo +
                Formatos.FormatarNumerico(ValorBruto, 2) +
                Formatos.FormatarAlfanumerico(Atividade, 9) +
                Formatos.FormatarNumerico(Servicos, 2) +
                Formatos.FormatarNumerico(Aliquota, 2) +
                Formatos.FormatarAlfanumerico(Tributacao, 2) +
                Formatos.FormatarAlfanumerico(Uf, 2) +
                Formatos.FormatarAlfanumerico(Municipio, 5) +
                Formatos.FormatarAlfanumerico(NaturezaServicos, 30) +
                Formatos.FormatarAlfanumerico(CodigoServico, 6) +
                Formatos.FormatarAlfanumerico(CstPis, 2) +
                Formatos.FormatarNumerico(BaseCalculoPis, 2) +
                Formatos.FormatarAlfanumerico(CstCofins, 2) +
                Formatos.FormatarNumerico(BaseCalculoCofins, 2) +
                Formatos.FormatarAlfanumerico(CodigoObra, 10) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 3) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 3) +
                Formatos.FormatarNumerico(ValorDescontos, 2) +
                Formatos.FormatarNumerico(ValorDeducoes, 2) +
                Formatos.FormatarNumerico(Subtotal, 2) +
                Formatos.FormatarNumerico(ReducaoIss, 2) +
                Formatos.FormatarAlfanumerico(CodigoContabil, 15) +
                Formatos.FormatarNumerico(BaseCalculoInss, 2) +
                Formatos.FormatarNumerico(AliquotaInss, 2) +
                Formatos.FormatarNumerico(InssRetido, 2) +
                Formatos.FormatarNumerico(InssRetidoSubcontratados, 2) +
                Formatos.FormatarNumerico(InssServicoPrestadoSeguradoEspecial15Anos, 2) +
                Formatos.FormatarNumerico(AliquotaServicoPrestadoSeguradoEspecial15Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalServicoPrestadoSeguradoEspecial15Anos, 2) +
                Formatos.FormatarNumerico(InssServicoPrestadoSeguradoEspecial20Anos, 2) +
                Formatos.FormatarNumerico(AliquotaServicoPrestadoSeguradoEspecial20Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalServicoPrestadoSeguradoEspecial20Anos, 2) +
                Formatos.FormatarNumerico(InssServicoPrestadoSeguradoEspecial25Anos, 2) +
                Formatos.FormatarNumerico(AliquotaServicoPrestadoSeguradoEspecial25Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalServicoPrestadoSeguradoEspecial25Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalInss, 2) +
                Formatos.FormatarNumerico(ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 2) +
                Formatos.FormatarNumerico(ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2);
        }

        /// <summary>
        /// This copies every public value and private field into a new instance, in the
        /// constructor's parameter order. A new field has to be added here and to the constructor,
        /// or the next Com call drops it. Many parameters share a type (decimal, string or int), so
        /// a swapped pair still compiles and silently lands in the wrong column.
        /// </summary>
        protected Its Build()
        {
            return new Its(
                ValorBruto,
                Atividade,
                Servicos,
                Aliquota,
                Uf,
                Municipio,
                NaturezaServicos,
                CodigoServico,
                _cstPis,
                BaseCalculoPis,
                _cstCofins,
                BaseCalculoCofins,
                CodigoObra,
                _naturezaReceitaCofins,
                _naturezaReceitaPis,
                ValorDescontos,
                ValorDeducoes,
                Subtotal,
                ReducaoIss,
                CodigoContabil,
                BaseCalculoInss,
                AliquotaInss,
                InssRetido,
                InssRetidoSubcontratados,
                InssServicoPrestadoSeguradoEspecial15Anos,
                AliquotaServicoPrestadoSeguradoEspecial15Anos,
                ValorAdicionalServicoPrestadoSeguradoEspecial15Anos,
                InssServicoPrestadoSeguradoEspecial20Anos,
                AliquotaServicoPrestadoSeguradoEspecial20Anos,
                ValorAdicionalServicoPrestadoSeguradoEspecial20Anos,
                InssServicoPrestadoSeguradoEspecial25Anos,
                AliquotaServicoPrestadoSeguradoEspecial25Anos,
                ValorAdicionalServicoPrestadoSeguradoEspecial25Anos,
                ValorAdicionalInss,
                ValorPrincipalNaoRetidoProcessoAdministrativoJudicial,
                ValorAdicionalNaoRetidoProcessoAdministrativoJudicial,
                _tipoTributacaoIss,
                _naturezaTributacaoIss,
                _municipioEmpresa,
                _regimeTributario
            );
        }

        /// <summary>
        /// This is reached only through Criar. All decimals start at 0, strings start at null and
        /// enums start at their zero value until a Com method sets them.
        /// </summary>
        private Its() { }

        /// <summary>
        /// The parameters are positional and must match the argument order in Build exactly.
        /// </summary>
        private Its(
            decimal valorbruto,
            string atividade,
            decimal servicos,
            decimal aliquota,
            string uf,
            string municipio,
            string naturezaservicos,
            string codigoservico,
            int cstpis,
            decimal basecalculopis,
            int cstcofins,
            decimal basecalculocofins,
            string codigoobra,
            int naturezareceitacofins,
            int naturezareceitapis,
            decimal valordescontos,
            decimal valordeducoes,
            decimal subtotal,
            decimal reducaoiss,
            string codigocontabil,
            decimal basecalculoinss,
            decimal aliquotainss,
            decimal inssretido,
            decimal inssretidosubcontratados,
            decimal inssservicoprestadoseguradoespecial15anos,
            decimal aliquotaservicoprestadoseguradoespecial15anos,
            decimal valoradicionalservicoprestadoseguradoespecial15anos,
            decimal inssservicoprestadoseguradoespecial20anos,
            decimal aliquotaservicoprestadoseguradoespecial20anos,
            decimal valoradicionalservicoprestadoseguradoespecial20anos,
            decimal inssservicoprestadoseguradoespecial25anos,
            decimal aliquotaservicoprestadoseguradoespecial25anos,
            decimal valoradicionalservicoprestadoseguradoespecial25anos,
            decimal valoradicionalinss,
            decimal valorprincipalnaoretidoprocessoadministrativojudicial,
            decimal valoradicionalnaoretidoprocessoadministrativojudicial,
            TipoTributacaoIss tipoTributacaoIss,
            NaturezaTributacaoIss naturezaTributacaoIss,
            int municipioEmpresa,
            RegimeTributacaoArquivoFortesFiscal regimeTributario
        )
        {
            // The tax-context fields are assigned first. No later assignment reads them, so the
            // order here carries no dependency.
            _regimeTributario = regimeTributario;
            _tipoTributacaoIss = tipoTributacaoIss;
            _naturezaTributacaoIss = naturezaTributacaoIss;
            _municipioEmpresa = municipioEmpresa;

            this.ValorBruto = valorbruto;
            this.Atividade = atividade;
            this.Servicos = servicos;
            this.Aliquota = aliquota;
            this.Uf = uf;
            this.Municipio = municipio;
            this.NaturezaServicos = naturezaservicos;
            this.CodigoServico = codigoservico;
            this._cstPis = cstpis;
            this.BaseCalculoPis = basecalculopis;
            this._cstCofins = cstcofins;
            this.BaseCalculoCofins = basecalculocofins;
            this.CodigoObra = codigoobra;
            this._naturezaReceitaCofins = naturezareceitacofins;
            this._naturezaReceitaPis = naturezareceitapis;
            this.ValorDescontos = valordescontos;
            this.ValorDeducoes = valordeducoes;
            this.Subtotal = subtotal;
            this.ReducaoIss = reducaoiss;
            this.CodigoContabil = codigocontabil;
            this.BaseCalculoInss = basecalculoinss;
            this.AliquotaInss = aliquotainss;
            this.InssRetido = inssretido;
            this.InssRetidoSubcontratados = inssretidosubcontratados;
            this.InssServicoPrestadoSeguradoEspecial15Anos = inssservicoprestadoseguradoespecial15anos;
            this.AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaservicoprestadoseguradoespecial15anos;
            this.ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valoradicionalservicoprestadoseguradoespecial15anos;
            this.InssServicoPrestadoSeguradoEspecial20Anos = inssservicoprestadoseguradoespecial20anos;
            this.AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaservicoprestadoseguradoespecial20anos;
            this.ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valoradicionalservicoprestadoseguradoespecial20anos;
            this.InssServicoPrestadoSeguradoEspecial25Anos = inssservicoprestadoseguradoespecial25anos;
            this.AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaservicoprestadoseguradoespecial25anos;
            this.ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valoradicionalservicoprestadoseguradoespecial25anos;
            this.ValorAdicionalInss = valoradicionalinss;
            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
        }

        /// <summary>
        /// This is the entry point of the fluent chain. It returns an empty record with the regime
        /// unset, so the CST fields stay empty until ComRegimeTributario is called.
        /// </summary>
        public static Its Criar()
        {
            return new Its();
        }

        /// <summary>
        /// Unlike the other Com methods, this returns the same instance rather than a copy. The
        /// regime must be set for the CST and nature-of-revenue fields to appear on the line.
        /// </summary>
        public Its ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return this;
        }

        public Its ComValorBruto(decimal valorbruto)
        {
            this.ValorBruto = valorbruto;
            return this.Build();
        }

        public Its ComAtividade(string atividade)
        {
            this.Atividade = atividade;
            return this.Build();
        }

        public Its ComServicos(decimal servicos)
        {
            this.Servicos = servicos;
            return this.Build();
        }

        public Its ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;
            return this.Build();
        }

        public Its ComUf(string uf)
        {
            this.Uf = uf;
            return this.Build();
        }

        /// <summary>
        /// The IBGE code arrives as an int and is turned into text through
        /// HelperString.CopiarTexto, called with 2, 5 and true. The result is stored as given and
        /// is later formatted into a width of 5.
        /// </summary>
        public Its ComMunicipio(int municipio)
        {
            string _municipio_formatado = HelperString.CopiarTexto(municipio.ToString(), 2, 5, true);

            this.Municipio = _municipio_formatado;
            return this.Build();
        }

        public Its ComNaturezaServicos(string naturezaservicos)
        {
            this.NaturezaServicos = naturezaservicos;
            return this.Build();
        }

        public Its ComCodigoServico(string codigoservico)
        {
            this.CodigoServico = codigoservico;
            return this.Build();
        }

        /// <summary>
        /// Only the int is stored. It appears on the line only when the regime is LucroPresumido or
        /// LucroReal.
        /// </summary>
        public Its ComCstPis(int cstpis)
        {
            this._cstPis = cstpis;
            return this.Build();
        }

        public Its ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;
            return this.Build();
        }

        public Its ComCstCofins(int cstcofins)
        {
            this._cstCofins = cstcofins;
            return this.Build();
        }

        public Its ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;
            return this.Build();
        }

        public Its ComCodigoObra(string codigoobra)
        {
            this.CodigoObra = codigoobra;
            return this.Build();
        }

        /// <summary>
        /// The stored value is emitted only when CstCofins is non-empty, and it goes through the
        /// nature-of-revenue helper first.
        /// </summary>
        public Its ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            this._naturezaReceitaCofins = naturezareceitacofins;
            return this.Build();
        }

        /// <summary>
        /// The stored value is emitted only when CstPis is non-empty, and it goes through the
        /// nature-of-revenue helper first.
        /// </summary>
        public Its ComNaturezaReceitaPis(int naturezareceitapis)
        {
            this._naturezaReceitaPis = naturezareceitapis;
            return this.Build();
        }

        public Its ComValorDescontos(decimal valordescontos)
        {
            this.ValorDescontos = valordescontos;
            return this.Build();
        }

        public Its ComValorDeducoes(decimal valordeducoes)
        {
            this.ValorDeducoes = valordeducoes;
            return this.Build();
        }

        /// <summary>
        /// Subtotal is stored as given and is not computed from Servicos, ValorDescontos and
        /// ValorDeducoes. The caller must supply the consistent value, for example 1000.00 - 50.00
        /// - 0.00 = 950.00.
        /// </summary>
        public Its ComSubtotal(decimal subtotal)
        {
            this.Subtotal = subtotal;
            return this.Build();
        }

        public Its ComReducaoIss(decimal reducaoiss)
        {
            this.ReducaoIss = reducaoiss;
            return this.Build();
        }

        public Its ComCodigoContabil(string codigocontabil)
        {
            this.CodigoContabil = codigocontabil;
            return this.Build();
        }

        public Its ComBaseCalculoInss(decimal basecalculoinss)
        {
            this.BaseCalculoInss = basecalculoinss;
            return this.Build();
        }

        public Its ComAliquotaInss(decimal aliquotainss)
        {
            this.AliquotaInss = aliquotainss;
            return this.Build();
        }

        public Its ComInssRetido(decimal inssretido)
        {
            this.InssRetido = inssretido;
            return this.Build();
        }

        public Its ComInssRetidoSubcontratados(decimal inssretidosubcontratados)
        {
            this.InssRetidoSubcontratados = inssretidosubcontratados;
            return this.Build();
        }

        public Its ComInssServicoPrestadoSeguradoEspecial15Anos(decimal inssservicoprestadoseguradoespecial15anos)
        {
            this.InssServicoPrestadoSeguradoEspecial15Anos = inssservicoprestadoseguradoespecial15anos;
            return this.Build();
        }

        public Its ComAliquotaServicoPrestadoSeguradoEspecial15Anos(decimal aliquotaservicoprestadoseguradoespecial15anos)
        {
            this.AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaservicoprestadoseguradoespecial15anos;
            return this.Build();
        }

        public Its ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(decimal valoradicionalservicoprestadoseguradoespecial15anos)
        {
            this.ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valoradicionalservicoprestadoseguradoespecial15anos;
            return this.Build();
        }

        public Its ComInssServicoPrestadoSeguradoEspecial20Anos(decimal inssservicoprestadoseguradoespecial20anos)
        {
            this.InssServicoPrestadoSeguradoEspecial20Anos = inssservicoprestadoseguradoespecial20anos;
            return this.Build();
        }

        public Its ComAliquotaServicoPrestadoSeguradoEspecial20Anos(decimal aliquotaservicoprestadoseguradoespecial20anos)
        {
            this.AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaservicoprestadoseguradoespecial20anos;
            return this.Build();
        }

        public Its ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(decimal valoradicionalservicoprestadoseguradoespecial20anos)
        {
            this.ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valoradicionalservicoprestadoseguradoespecial20anos;
            return this.Build();
        }

        public Its ComInssServicoPrestadoSeguradoEspecial25Anos(decimal inssservicoprestadoseguradoespecial25anos)
        {
            this.InssServicoPrestadoSeguradoEspecial25Anos = inssservicoprestadoseguradoespecial25anos;
            return this.Build();
        }

        public Its ComAliquotaServicoPrestadoSeguradoEspecial25Anos(decimal aliquotaservicoprestadoseguradoespecial25anos)
        {
            this.AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaservicoprestadoseguradoespecial25anos;
            return this.Build();
        }

        public Its ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(decimal valoradicionalservicoprestadoseguradoespecial25anos)
        {
            this.ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valoradicionalservicoprestadoseguradoespecial25anos;
            return this.Build();
        }

        public Its ComValorAdicionalInss(decimal valoradicionalinss)
        {
            this.ValorAdicionalInss = valoradicionalinss;
            return this.Build();
        }

        public Its ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return this.Build();
        }

        public Its ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return this.Build();
        }

        /// <summary>
        /// This feeds the computed Tributacao field rather than any stored text.
        /// </summary>
        public Its ComTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            this._tipoTributacaoIss = tipoTributacaoIss;
            return this.Build();
        }

        /// <summary>
        /// Together with the ISS type and the company municipality, this decides the Tributacao
        /// code.
        /// </summary>
        public Its ComNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            this._naturezaTributacaoIss = naturezaTributacaoIss;
            return this.Build();
        }

        /// <summary>
        /// This is used only in the Tributacao lookup. It is kept apart from Municipio, which is
        /// the text written on the line.
        /// </summary>
        public Its ComMunicipioEmpresa(int municipioEmpresa)
        {
            this._municipioEmpresa = municipioEmpresa;
            return this.Build();
        }
    }
}
