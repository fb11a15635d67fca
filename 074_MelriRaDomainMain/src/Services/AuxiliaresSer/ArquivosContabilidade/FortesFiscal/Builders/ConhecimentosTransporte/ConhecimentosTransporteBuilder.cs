/*
 * Converts two sets of transport documents into Ctc records for the Fortes Fiscal file: entry CTRC
 * movements (MovimentacaoCtrc) and issued electronic CT-es (ConhecimentoTransporteEletronico). The
 * result is one list that goes to the shared ArquivoFortesFiscalBuilder. The builder is a lazily
 * created singleton. Callers configure it through the fluent Com* methods and then call Build,
 * which reads the parameters, both collections and the movement lookup function from the instance
 * fields. Each conversion also registers participants, and for CT-es complementary information,
 * with other singleton builders as a side effect. Cancelled documents get only their header
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ConhecimentosTransporte
{
    public class ConhecimentosTransporteBuilder
    {
        /// <summary>
        /// Single shared instance returned by Init; because it is reused, the fields below keep
        /// whatever an earlier caller configured until a Com* method overwrites them.
        /// </summary>
        static ConhecimentosTransporteBuilder _instance;

        /// <summary>
        /// Accounting-file parameters; CriarCtc and CriarCtcEletronico read the company, its regime
        /// and the Fortes Fiscal establishment data from here.
        /// </summary>
        private ParametrosArquivoContabilidade _parametros;

        /// <summary>
        /// Entry CTRC movements turned into Ctc records by CriarCtc; Build calls Select on it
        /// directly, so it must be set to a non-null sequence first.
        /// </summary>
        private IEnumerable<MovimentacaoCtrc> _conhecimentosTransporte;

        /// <summary>
        /// Electronic CT-es turned into Ctc records by CriarCtcEletronico; like the CTRC
        /// collection, it must be non-null before Build.
        /// </summary>
        private IEnumerable<ConhecimentoTransporteEletronico> _conhecimentosTransporteEletronicos;

        /// <summary>
        /// Resolves a list of movement ids into Movimentacao objects; it is forwarded only to
        /// NotasFiscaisConhecimentoTransporteBuilder on the CTRC path, and the CT-e path does not
        /// use it.
        /// </summary>
        private Func<IEnumerable<string>, IEnumerable<Movimentacao>> _actionObterMovimentacoesPorListaIds;



        /// <summary>
        /// Private so the only way to obtain the builder is Init, which keeps a single instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ConhecimentosTransporteBuilder()
        {
        }

        /// <summary>
        /// Setters are protected, so outside code changes this state only through the fluent Com*
        /// methods.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _parametros;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                _parametros = value;
            }
        }


        /// <summary>
        /// Backing property for the CTRC collection consumed by AdicionarCtcs.
        /// </summary>
        public virtual IEnumerable<MovimentacaoCtrc> ConhecimentosTransporte
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _conhecimentosTransporte;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                _conhecimentosTransporte = value;
            }
        }


        /// <summary>
        /// Backing property for the CT-e collection consumed by AdicionarCtes.
        /// </summary>
        public virtual IEnumerable<ConhecimentoTransporteEletronico> ConhecimentosTransporteEletronicos
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _conhecimentosTransporteEletronicos;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                _conhecimentosTransporteEletronicos = value;
            }
        }


        /// <summary>
        /// Backing property for the id-to-movement lookup handed to the notas fiscais sub-builder.
        /// </summary>
        public virtual Func<IEnumerable<string>, IEnumerable<Movimentacao>> ActionObterMovimentacoesPorListaIds
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _actionObterMovimentacoesPorListaIds;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                _actionObterMovimentacoesPorListaIds = value;
            }
        }



        /// <summary>
        /// Creates the instance on first call and returns the same object afterwards, configuration
        /// included; the ?? check and assignment are not synchronized.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ConhecimentosTransporteBuilder Init()
        {
            return _instance ?? (_instance = new ConhecimentosTransporteBuilder());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ConhecimentosTransporteBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ConhecimentosTransporteBuilder ComConhecimentosTransporte(IEnumerable<MovimentacaoCtrc> conhecimentosTransporte)
        {
            ConhecimentosTransporte = conhecimentosTransporte;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ConhecimentosTransporteBuilder ComConhecimentosTransporteEletronicos(IEnumerable<ConhecimentoTransporteEletronico> conhecimentosTransporteEletronicos)
        {
            ConhecimentosTransporteEletronicos = conhecimentosTransporteEletronicos;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ConhecimentosTransporteBuilder ComActionObterMovimentacoesPorListaIds(Func<IEnumerable<string>, IEnumerable<Movimentacao>> actionObterMovimentacoesPorListaIds)
        {
            ActionObterMovimentacoesPorListaIds = actionObterMovimentacoesPorListaIds;
            return this;
        }


        /// <summary>
        /// Produces all records and hands them to the file builder; the list holds the CTRC records
        /// first and then the CT-e records, in the order of each source collection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Build()
        {
            // Collects both kinds of record so they can be handed to the file builder in a single
            // ComCtc call.
            var ctc = new List<Ctc>();

            ctc.AddRange(AdicionarCtcs());
            ctc.AddRange(AdicionarCtes());

            // The result is not returned; the records reach the file only through the shared
            // ArquivoFortesFiscalBuilder instance.
            ArquivoFortesFiscalBuilder.GetInstance().Arquivo().ComCtc(ctc);
        }


        /// <summary>
        /// Projects each CTRC through CriarCtc; Select is called on the property itself, so a null
        /// collection throws before the helper receives anything.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<Ctc> AdicionarCtcs() =>
            HelperIEnumerable.ToListEmptyWhenNull(ConhecimentosTransporte.Select(CriarCtc));


        /// <summary>
        /// Same projection for CT-es through CriarCtcEletronico.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<Ctc> AdicionarCtes() =>
            HelperIEnumerable.ToListEmptyWhenNull(ConhecimentosTransporteEletronicos.Select(CriarCtcEletronico));


        /// <summary>
        /// Builds one entry record from a CTRC movement: common header fields first, then, unless
        /// the CTRC is cancelled, values, parties, PIS/COFINS and ICMS details.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Ctc CriarCtc(MovimentacaoCtrc m)
        {
            // The reference company is registered as a participant for every CTRC, cancelled ones
            // included, because the header below points to its Increment as destinatário.
            ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(m.EmpresaReferencia.ToString());

            // These casts feed the natureza-receita fields; the chain writes 0 when a result is
            // null.
            var naturezaReceitaCofins = m.Cofins.To<IPisCofinsNaturezaReceita>();
            var naturezaReceitaPis = m.Pis.To<IPisCofinsNaturezaReceita>();

            // The credit rate stays zero unless the company's main national address is in the
            // state with sigla "BA". For example, a company in "SP" gets 0, while one in "BA"
            // whose CTRC exposes a Simples Nacional percentage of 3.5 gets 3.5.
            var aliquotaCredito = decimal.Zero;
            if (Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.Equals("BA"))
            {
                var percentualSimplesNacional = m.To<IPercentualSimplesNacional>();
                aliquotaCredito = percentualSimplesNacional == null ? decimal.Zero : percentualSimplesNacional.PercentualSimplesNacional;
            }

            // -1 is written as the ST base-calculation modality when the ICMS percentage is not a
            // substitution one; otherwise the modality's code is used.
            var substituicaoTributaria = m.Percentual.To<IPercentualSubstituicaoTributaria>();
            var modalidadeBaseCalculoSt = substituicaoTributaria == null ? -1 : substituicaoTributaria.ModalidadeBaseCalculoSt.Codigo;

            // Header fields are set for every CTRC, cancelled or not. ComSaida(false) marks the
            // record as an entry. The same situação tributária code feeds both Cstb and Csosn, and
            // the many zero or null values leave the INSS, difal and RMD fields empty.
            var ctc = Ctc.Criar()
                .ComModelo(m.Modelo.Modelo)
                .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                .ComSaida(false)
                .ComAidf(null)
                .ComSerie(m.Serie)
                .ComSubserie(m.Subserie)
                .ComNumero(m.Numero.ToString())
                .ComFormulario(null)
                .ComDataEmissao(m.DataEmissao)
                .ComSituacaoDocumento(m.ObterSituacaoFortesFiscal())
                .ComDestinatario(m.EmpresaReferencia.Increment)
                .ComAliquotaOrigemEntrada(0)
                .ComAliquotaInternaEntrada(0)
                .ComCstb(m.Percentual.SituacaoTributaria.Codigo)
                .ComChaveEletronica(m.ChaveCTe)
                .ComCstCreditoCofinsPis(0)
                .ComBaseCalculoCofinsPisNaoCumulativos(0)
                .ComCodigoContabil(null)
                .ComNaturezaReceitaCofins(naturezaReceitaCofins == null ? 0 : naturezaReceitaCofins.NaturezaReceita.Codigo)
                .ComNaturezaReceitaPis(naturezaReceitaPis == null ? 0 : naturezaReceitaPis.NaturezaReceita.Codigo)
                .ComConsignatario(0)
                .ComRedespachante(0)
                .ComCodigoIndicadorContribuicaoPrevidenciaria(null)
                .ComCsosn(m.Percentual.SituacaoTributaria.Codigo)
                .ComBaseCalculoDiferencialAliquotasSaidas(0)
                .ComAliquotaFecopDiferencialAliquotasSaidas(0)
                .ComAliquotaOrigemDiferencialAliquotasSaidas(0)
                .ComAliquotaDestinoDiferencialAliquotasSaidas(0)
                .ComAliquotaCredito(aliquotaCredito)
                .ComModalidadeBaseCalculoSt(modalidadeBaseCalculoSt)
                .ComInssRetidoFonte(0)
                .ComBaseCalculoInss(0)
                .ComAliquotaInss(0)
                .ComInssRetido(0)
                .ComInssRetidoSubcontratados(0)
                .ComInssServicoPrestadoSeguradoEspecial15Anos(0)
                .ComAliquotaServicoPrestadoSeguradoEspecial15Anos(0)
                .ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(0)
                .ComInssServicoPrestadoSeguradoEspecial20Anos(0)
                .ComAliquotaServicoPrestadoSeguradoEspecial20Anos(0)
                .ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(0)
                .ComInssServicoPrestadoSeguradoEspecial25Anos(0)
                .ComAliquotaServicoPrestadoSeguradoEspecial25Anos(0)
                .ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(0)
                .ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(0)
                .ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(0)
                .ComClassificacaoServicoMedianteCessaoMaoObraEmpreitada(null)
                .ComCfop(m.OperacaoFiscal.Cfop.Codigo)
                .ComCodigoAjusteFiscal(null);

            // A cancelled CTRC leaves here with header data only, so its emitter is not registered
            // and no values or taxes are written.
            if (m.Situacao == SituacaoCtrc.Cancelado)
                return ctc;

            // The emitter is registered as a participant only when present; the chain below writes
            // 0 as remetente/prestador otherwise.
            if (m.Emissor.IsNotNull())
                ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(m.Emissor.PessoaReferencia.ToString());

            // Value block for non-cancelled CTRCs. Totals, exempt and other amounts come straight
            // from the movement. The Simples Nacional flag is true when the company's regime is
            // any of the three Simples variants. The nested sub-builders supply the notas fiscais,
            // outros valores, faturas and processos referenciados lists.
            ctc = ctc.ComDataEntradaPrestacao(m.DataUtilizacao)
                .ComModalidadeFrete(m.ModalidadeFrete.ModalidadeEscrituracaoFiscal)
                .ComRemetentePrestador(m.Emissor == null ? 0 : m.Emissor.PessoaReferencia.Increment)
                .ComValorTotal(m.Total)
                .ComIsentas(m.TotalIsento)
                .ComOutras(m.TotalOutras)
                .ComUfColeta(m.MunicipioInicio.Uf.Sigla)
                .ComMunicipioColeta(m.MunicipioInicio.CodigoIbge)
                .ComUfEntrega(m.MunicipioFim.Uf.Sigla)
                .ComMunicipioEntrega(m.MunicipioFim.CodigoIbge)
                .ComDistancia(0)
                .ComQuantidadeMercadorias(0)
                .ComUnidadeMedida(null)
                .ComPlacaVeiculo(null)
                .ComUfPlacaVeiculo(null)
                .ComAidfRmd(null)
                .ComSerieRmd(null)
                .ComSubserieRmd(null)
                .ComNumeroRmd(null)
                .ComBaseCalculoDiferencialAliquotasEntrada(0)
                .ComReceitaTributavelCsl1(0)
                .ComReceitaTributavelCsl2(0)
                .ComReceitaTributavelIrpj1(0)
                .ComReceitaTributavelIrpj2(0)
                .ComReceitaTributavelIrpj3(0)
                .ComReceitaTributavelIrpj4(0)
                .ComCslRetidoFonte(0)
                .ComIrpjRetidoFonte(0)
                .ComObservacao(null)
                .ComFatura(default(TipoFatura))
                .ComSimplesNacional(Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacional>()
                    || Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacionalMei>()
                    || Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacionalMe>())
                .ComCodigoInformacaoComplementar(0)
                .ComCstPis(m.Pis.To<IPISCOFINS>().CstPISCOFINS.Codigo)
                .ComCstCofins(m.Cofins.To<IPISCOFINS>().CstPISCOFINS.Codigo)
                .ComNct(NotasFiscaisConhecimentoTransporteBuilder.GetInstance()
                    .ComConhecimentoTransporte(m)
                    .ComActionObterMovimentacoesPorListaIds(ActionObterMovimentacoesPorListaIds)
                    .Build())
                .ComOvt(OutrosValoresConhecimentoTransporteBuilder.GetInstance().Build())
                .ComFtc(FaturasConhecimentoTransporteBuilder.GetInstance().Build())
                .ComPrg(ProcessosReferenciadosTransporteBuilder.GetInstance().Build());

            m.Cofins.ToDo<IPISCOFINSSubstituicaoTributaria>(cofins => ctc = ctc.ComCofinsRetidoFonte(cofins.Valor));
            m.Pis.ToDo<IPISCOFINSSubstituicaoTributaria>(pis => ctc = ctc.ComPisRetidoFonte(pis.Valor));
            m.Cofins.ToDo<IPISCOFINSTributado>(cofins => ctc = ctc.ComReceitaTributavelCofins(cofins.ValorBaseCalculo));
            m.Pis.ToDo<IPISCOFINSTributado>(pis => ctc = ctc.ComReceitaTributavelPis(pis.ValorBaseCalculo));

            // For taxed ICMS, the base, rate and tax value come from the percentual object.
            m.Percentual.ToDo<IPercentualTributado>(icms => ctc = ctc.ComBaseCalculoIcms(icms.ValorBaseCalculo)
                .ComAliquota(icms.PercentualIcms)
                .ComIcms(icms.Valor));

            // For ICMS substitution, the MVA, ST base percentage, ICMS rate and ST value already
            // collected are written, while acquisition cost and origin credit stay 0.
            m.Percentual.ToDo<IPercentualSubstituicaoTributaria>(icms => ctc = ctc.ComCustoAquisicaoSubstituicaoTributaria(0)
                .ComPercentualAgregacaoSubstituicao(icms.PercentualMva)
                .ComBaseCalculoSubstituicaoTributaria(icms.PercentualBaseCalculoSt)
                .ComAliquotaSubstituicaoTributaria(icms.PercentualIcms)
                .ComCreditoOrigem(0)
                .ComSubstituicaoJaRecolhido(icms.ValorSt));

            return ctc;
        }

        /// <summary>
        /// Builds one outbound record from an issued CT-e. It mirrors CriarCtc but takes taxes from
        /// Imposto and ImpostoPartilha, the model from a lookup and the AIDF from the parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Ctc CriarCtcEletronico(ConhecimentoTransporteEletronico c)
        {
            // The destinatário is registered before the header because the header writes its
            // Increment, or 0 when absent.
            if (c.Destinatario.IsNotNull())
                ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(c.Destinatario.PessoaReferencia.ToString());

            // Header for every CT-e. ComSaida(true) marks it as an outbound document. The model
            // comes from the document-model lookup by code 34, and the access key is reduced with
            // ExtrairChaveDfe. Each partilha-based rate falls back to zero when ImpostoPartilha is
            // null. Difal origin uses PercentualIcmsInterno and destination uses
            // PercentualIcmsInterestadual, while the entry origin/internal pair takes them the
            // other way round.
            var ctc = Ctc.Criar()
                .ComModelo(MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal.ModelosDocumentoFiscal.ObterPorCodigo(34).Modelo)
                .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                .ComSaida(true)
                .ComAidf(Parametros.FortesFiscal.NumeroAIDF)
                .ComSerie(c.Serie)
                .ComSubserie(null)
                .ComNumero(c.Numero.ToString())
                .ComFormulario(null)
                .ComDataEmissao(c.DataHoraEmissao)
                .ComSituacaoDocumento(c.ObterSituacaoFortesFiscal())
                .ComDestinatario(c.Destinatario == null ? 0 : c.Destinatario.PessoaReferencia.Increment)
                .ComAliquotaOrigemEntrada(c.ImpostoPartilha == null ? decimal.Zero : c.ImpostoPartilha.PercentualIcmsInterestadual)
                .ComAliquotaInternaEntrada(c.ImpostoPartilha == null ? decimal.Zero : c.ImpostoPartilha.PercentualIcmsInterno)
                .ComCstb(c.Imposto.CodigoSituacaoTributaria)
                .ComChaveEletronica(c.ChaveAcesso.ExtrairChaveDfe())
                .ComCstCreditoCofinsPis(0)
                .ComBaseCalculoCofinsPisNaoCumulativos(0)
                .ComCodigoContabil(null)
                .ComConsignatario(0)
                .ComRedespachante(0)
                .ComCodigoIndicadorContribuicaoPrevidenciaria(null)
                .ComCsosn(c.Imposto.CodigoSituacaoTributaria)
                .ComBaseCalculoDiferencialAliquotasSaidas(c.ImpostoPartilha == null ? decimal.Zero : c.ImpostoPartilha.ValorBaseCalculoUFFim)
                .ComAliquotaFecopDiferencialAliquotasSaidas(c.ImpostoPartilha == null ? decimal.Zero : c.ImpostoPartilha.PercentualFundoCombatePobreza)
                .ComAliquotaOrigemDiferencialAliquotasSaidas(c.ImpostoPartilha == null ? decimal.Zero : c.ImpostoPartilha.PercentualIcmsInterno)
                .ComAliquotaDestinoDiferencialAliquotasSaidas(c.ImpostoPartilha == null ? decimal.Zero : c.ImpostoPartilha.PercentualIcmsInterestadual)
                .ComAliquotaCredito(0)
                .ComModalidadeBaseCalculoSt(-1)
                .ComInssRetidoFonte(0)
                .ComBaseCalculoInss(0)
                .ComAliquotaInss(0)
                .ComInssRetido(0)
                .ComInssRetidoSubcontratados(0)
                .ComInssServicoPrestadoSeguradoEspecial15Anos(0)
                .ComAliquotaServicoPrestadoSeguradoEspecial15Anos(0)
                .ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(0)
                .ComInssServicoPrestadoSeguradoEspecial20Anos(0)
                .ComAliquotaServicoPrestadoSeguradoEspecial20Anos(0)
                .ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(0)
                .ComInssServicoPrestadoSeguradoEspecial25Anos(0)
                .ComAliquotaServicoPrestadoSeguradoEspecial25Anos(0)
                .ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(0)
                .ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(0)
                .ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(0)
                .ComClassificacaoServicoMedianteCessaoMaoObraEmpreitada(null)
                .ComCfop(c.OperacaoFiscal.Cfop.Codigo)
                .ComCodigoAjusteFiscal(null);

            // A cancelled CT-e returns with header data only, skipping the remetente, the
            // complementary information and all values.
            if (c.Situacao.Is<Cancelado>())
                return ctc;

            // The remetente is registered as a participant only when present, matching the 0
            // fallback for ComRemetentePrestador below.
            if (c.Remetente.IsNotNull())
                ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(c.Remetente.PessoaReferencia.ToString());

            // The fiscal observations are registered with the shared complementary-information
            // builder, and the code it returns is written into this record.
            var codigoInformacaoComplementar = InformacaoComplementarBuilder.GetInstance().AdicionarInformacaoComplementar(c.ObservacoesInteresseFisco);

            // Value block for non-cancelled CT-es. Freight modality and PIS/COFINS CST are fixed
            // at SemOcorrenciaTransporte and 99. The whole service value is exempt when Imposto is
            // ImpostoNaoTributado and "other" when it is ImpostoOutros. For example, a value of
            // 1500 with ImpostoNaoTributado gives Isentas 1500 and Outras 0. The notas fiscais
            // sub-builder here takes the CT-e itself and no movement lookup.
            ctc = ctc.ComDataEntradaPrestacao(c.DataEntrega)
                .ComModalidadeFrete(ModalidadeFrete.SemOcorrenciaTransporte)
                .ComRemetentePrestador(c.Remetente == null ? 0 : c.Remetente.PessoaReferencia.Increment)
                .ComValorTotal(c.ValorPrestacaoServico)
                .ComIsentas(c.Imposto.Is<ImpostoNaoTributado>() ? c.ValorPrestacaoServico : decimal.Zero)
                .ComOutras(c.Imposto.Is<ImpostoOutros>() ? c.ValorPrestacaoServico : decimal.Zero)
                .ComUfColeta(c.MunicipioInicio.Uf.Sigla)
                .ComMunicipioColeta(c.MunicipioInicio.CodigoIbge)
                .ComUfEntrega(c.MunicipioFim.Uf.Sigla)
                .ComMunicipioEntrega(c.MunicipioFim.CodigoIbge)
                .ComDistancia(0)
                .ComQuantidadeMercadorias(0)
                .ComUnidadeMedida(null)
                .ComPlacaVeiculo(null)
                .ComUfPlacaVeiculo(null)
                .ComAidfRmd(null)
                .ComSerieRmd(null)
                .ComSubserieRmd(null)
                .ComNumeroRmd(null)
                .ComBaseCalculoDiferencialAliquotasEntrada(0)
                .ComReceitaTributavelCsl1(0)
                .ComReceitaTributavelCsl2(0)
                .ComReceitaTributavelIrpj1(0)
                .ComReceitaTributavelIrpj2(0)
                .ComReceitaTributavelIrpj3(0)
                .ComReceitaTributavelIrpj4(0)
                .ComCslRetidoFonte(0)
                .ComIrpjRetidoFonte(0)
                .ComObservacao(null)
                .ComFatura(default(TipoFatura))
                .ComSimplesNacional(Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacional>()
                    || Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacionalMei>()
                    || Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacionalMe>())
                .ComCodigoInformacaoComplementar(codigoInformacaoComplementar)
                .ComCstPis(99)
                .ComCstCofins(99)
                .ComNct(NotasFiscaisConhecimentoTransporteEletronicoBuilder.GetInstance()
                    .ComConhecimentoTransporte(c)
                    .Build())
                .ComOvt(OutrosValoresConhecimentoTransporteBuilder.GetInstance().Build())
                .ComFtc(FaturasConhecimentoTransporteBuilder.GetInstance().Build())
                .ComPrg(ProcessosReferenciadosTransporteBuilder.GetInstance().Build());

            // For taxed ICMS, the base, rate and value come directly from the ImpostoTributado
            // fields.
            c.Imposto.ToDo<ImpostoTributado>(icms => ctc = ctc.ComBaseCalculoIcms(icms.ValorBaseCalculoIcms)
                .ComAliquota(icms.PercentualIcms)
                .ComIcms(icms.ValorIcms));

            // For ICMS substitution, the retained ST base, rate and value are written, while the
            // aggregation percentage, acquisition cost and origin credit stay 0.
            c.Imposto.ToDo<ImpostoSubstituicaoTributaria>(st => ctc = ctc.ComCustoAquisicaoSubstituicaoTributaria(0)
                .ComPercentualAgregacaoSubstituicao(0)
                .ComBaseCalculoSubstituicaoTributaria(st.ValorBaseCalculoIcmsSTRetido)
                .ComAliquotaSubstituicaoTributaria(st.PercentualIcmsSTRetido)
                .ComCreditoOrigem(0)
                .ComSubstituicaoJaRecolhido(st.ValorIcmsSTRetido));

            // Returns the completed outbound record to the projection in AdicionarCtes.
            return ctc;
        }
    }
}
