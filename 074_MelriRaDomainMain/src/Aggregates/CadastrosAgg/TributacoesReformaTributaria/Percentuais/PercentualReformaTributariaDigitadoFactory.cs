/*
 * Turns values typed in one by one into an IPercentualReformaTributariaDigitado, choosing the
 * concrete class from the situation object resolved from a numeric code. Each Setar method writes
 * one private field and returns this same instance, so the calls can be chained in any order.
 * Criar then reads the fields and hands them to one of eighteen constructors. Which constructor is
 * used depends on the situation stored by SetarCodigoSituacaoTributaria, so Criar relies on that
 * setter having run first. Fields that were never set reach the constructors as their defaults
 * (zero, false, default DateTime or null), and the fields are not cleared after Criar.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualReformaTributariaDigitadoFactory
    {
        private ISituacaoTributariaReformaTributaria _csSTIBSCBS;

        /// <summary>
        /// Reference id filled by ObjectId.TryParse. It keeps whatever TryParse wrote to its out
        /// parameter, even when parsing failed. All eighteen constructors in Criar receive it as
        /// their second argument.
        /// </summary>
        private ObjectId _operacaoFiscalReferencia;

        /// <summary>
        /// Free text stored exactly as given, so it may be null or empty. Every constructor in
        /// Criar receives it as its third argument.
        /// </summary>
        private string _observacao;

        /// <summary>
        /// Classification object that every constructor receives right after the observation. It is
        /// null unless SetarClassificaoTributaria was called.
        /// </summary>
        private ClassificacaoTributariaIbsCbs _classificacaoTributariaIbsCbs;

        /// <summary>
        /// Read only by the seven branches that also take the two PercentualCreditoPresumido
        /// fields: TributadoIntegralmente, AliquotaReduzida, Imunidade, Diferimento,
        /// DiferimentoAliquotaReduzida, Suspensao and AjusteIbsNaZfm. It is always passed right
        /// after those two percentages.
        /// </summary>
        private CodigoCreditoPresumidoIbsCbs _codigoCreditoPresumidoIbsCbs;

        /// <summary>
        /// Read by eight branches: TributadoIntegralmente, AliquotaReduzida,
        /// ReducaoAliquotaRedutorBaseCalculo, AliquotaFixa, Diferimento,
        /// DiferimentoAliquotaReduzida, Suspensao and AjusteIbsNaZfm. Every other branch ignores
        /// it.
        /// </summary>
        private decimal _aliquotaIbs;

        /// <summary>
        /// Read by the same eight branches as _aliquotaIbs and always passed right after it. Both
        /// are decimal, so swapping the two arguments would still compile and go unnoticed.
        /// </summary>
        private decimal _aliquotaCbs;

        /// <summary>
        /// Passed to the same eight constructors as the two rates above, always in the position
        /// right after _aliquotaCbs.
        /// </summary>
        private decimal _percentualIcmsProgressivo;

        /// <summary>
        /// Read only by the AliquotaReduzida and DiferimentoAliquotaReduzida branches.
        /// </summary>
        private decimal _percentualReducaoAliquotaIbs;

        /// <summary>
        /// Read by the same two branches. In AliquotaReduzida it sits right after the IBS
        /// reduction. In DiferimentoAliquotaReduzida it comes after the municipal reduction, so its
        /// position differs between the two constructors.
        /// </summary>
        private decimal _percentualReducaoAliquotaCbs;

        /// <summary>
        /// Read only by the Diferimento and DiferimentoAliquotaReduzida branches, in both cases
        /// right after _percentualIcmsProgressivo.
        /// </summary>
        private decimal _percentualDiferimentoIbs;

        /// <summary>
        /// Read by the same two deferral branches, passed right after _percentualDiferimentoIbs.
        /// </summary>
        private decimal _percentualDiferimentoCbs;

        /// <summary>
        /// Read by Suspensao and TributadoMonofasica. In Suspensao it is passed near the end, after
        /// the two estornado amounts. In TributadoMonofasica it comes right after the
        /// classification.
        /// </summary>
        private decimal _aliquotaAdRemIbs;

        /// <summary>
        /// Read by the same two branches as _aliquotaAdRemIbs and always passed right after it.
        /// </summary>
        private decimal _aliquotaAdRemCbs;

        /// <summary>
        /// Only the TributadoMonofasica branch reads this field and the five fields that follow.
        /// </summary>
        private decimal _aliquotaAdRemSujeitoRetencaoIbs;

        /// <summary>
        /// Read only by TributadoMonofasica, passed after its IBS counterpart.
        /// </summary>
        private decimal _aliquotaAdRemSujeitoRetencaoCbs;

        /// <summary>
        /// Read only by TributadoMonofasica, passed after the two SujeitoRetencao rates.
        /// </summary>
        private decimal _aliquotaAdRemIbsRetidoAnteriormente;

        /// <summary>
        /// Read only by TributadoMonofasica, right after the IBS RetidoAnteriormente rate.
        /// </summary>
        private decimal _aliquotaAdRemCbsRetidoAnteriormente;

        /// <summary>
        /// Read only by TributadoMonofasica. This branch never receives _percentualDiferimentoIbs,
        /// so the two deferral fields cannot stand in for each other.
        /// </summary>
        private decimal _percentualDiferimentoImpostoMonofasicoIbs;

        /// <summary>
        /// Read only by TributadoMonofasica, passed right after the IBS monofasico deferral.
        /// </summary>
        private decimal _percentualDiferimentoImpostoMonofasicoCbs;

        /// <summary>
        /// Declared and set before the IBS percentage, yet every constructor receives the IBS value
        /// first and this one second. Argument order therefore differs from field order.
        /// </summary>
        private decimal _percentualCreditoPresumidoCbs;

        /// <summary>
        /// Read by the seven branches listed at _codigoCreditoPresumidoIbsCbs. It is always passed
        /// just before the CBS percentage and the presumed-credit code.
        /// </summary>
        private decimal _percentualCreditoPresumidoIbs;

        /// <summary>
        /// Object read only by the AliquotaReduzida and Suspensao branches, in both right after the
        /// presumed-credit code. It is null unless set.
        /// </summary>
        private PercentualRegular _percentualRegular;

        /// <summary>
        /// Read by five branches: TributadoIntegralmente, AliquotaReduzida, Diferimento,
        /// DiferimentoAliquotaReduzida and Suspensao.
        /// </summary>
        private decimal _aliquotaIbsMunicipio;

        /// <summary>
        /// Read only by Diferimento and DiferimentoAliquotaReduzida, right after
        /// _aliquotaIbsMunicipio.
        /// </summary>
        private decimal _percentualDiferimentoIbsMunicipio;

        /// <summary>
        /// Read only by AliquotaReduzida, where it follows _aliquotaIbsMunicipio, and by
        /// DiferimentoAliquotaReduzida, where it sits among the trailing reduction arguments.
        /// </summary>
        private decimal _percentualReducaoAliquotaIbsMunicipio;

        /// <summary>
        /// Read by seven branches: TributadoIntegralmente, AliquotaReduzida,
        /// ReducaoAliquotaRedutorBaseCalculo, Imunidade, Diferimento, DiferimentoAliquotaReduzida
        /// and Suspensao. AliquotaFixa and AjusteIbsNaZfm do not receive a base.
        /// </summary>
        private decimal _valorBaseCalculo;

        /// <summary>
        /// Read by seven branches: TributadoIntegralmente, AliquotaReduzida,
        /// ReducaoAliquotaRedutorBaseCalculo, AliquotaFixa, Diferimento,
        /// DiferimentoAliquotaReduzida and Suspensao.
        /// </summary>
        private decimal _valorIbs;

        /// <summary>
        /// Read by the same five branches as _aliquotaIbsMunicipio, always between _valorIbs and
        /// _valorCbs.
        /// </summary>
        private decimal _valorIbsMunicipio;

        /// <summary>
        /// Read by the same seven branches as _valorIbs. In most of them it comes right after
        /// _valorIbsMunicipio, or right after _valorIbs where there is no municipal amount.
        /// </summary>
        private decimal _valorCbs;

        /// <summary>
        /// Read by the seven presumed-credit branches. Suspensao passes it before the IBS and CBS
        /// amounts; the others pass it after them.
        /// </summary>
        private decimal _valorCreditoPresumidoIbs;

        /// <summary>
        /// Read by the same seven branches, always right after _valorCreditoPresumidoIbs.
        /// </summary>
        private decimal _valorCreditoPresumidoCbs;

        /// <summary>
        /// Read only by Diferimento and DiferimentoAliquotaReduzida.
        /// </summary>
        private decimal _valorDiferimentoIbs;

        /// <summary>
        /// Read only by the two deferral branches, between the IBS and CBS deferral amounts.
        /// </summary>
        private decimal _valorDiferimentoIbsMunicipio;

        /// <summary>
        /// Read only by the two deferral branches, as the last of the three deferral amounts.
        /// </summary>
        private decimal _valorDiferimentoCbs;

        /// <summary>
        /// Passed to seventeen of the eighteen constructors. TransferenciaCredito is the exception
        /// and receives _valorIbsASerTransferido in its place.
        /// </summary>
        private decimal _valorIbsASerEstornado;

        /// <summary>
        /// Read only by the TransferenciaCredito branch, where it follows _valorIbsASerTransferido.
        /// </summary>
        private decimal _valorCbsASerTransferido;

        /// <summary>
        /// Read only by the Ajuste branch, together with the two Competencia amounts. It is
        /// default(DateTime) unless set.
        /// </summary>
        private DateTime _anoMesCompetencia;

        /// <summary>
        /// Read only by the Ajuste branch, right after _anoMesCompetencia.
        /// </summary>
        private decimal _valorIbsCompetencia;

        /// <summary>
        /// Read only by the Ajuste branch, right after _valorIbsCompetencia.
        /// </summary>
        private decimal _valorCbsCompetencia;

        /// <summary>
        /// Passed to all eighteen constructors. It is false unless SetarIndicadorDeDoacao was
        /// called.
        /// </summary>
        private bool _indicadorDeDoacao;

        /// <summary>
        /// Read only by the AjusteIbsNaZfm branch. It is default(DateTime) unless set.
        /// </summary>
        private DateTime _anoMesApuracao;

        /// <summary>
        /// Read only by AjusteIbsNaZfm. It holds the enum's default value unless set.
        /// </summary>
        private TipoClassificacaoCalculoCreditoPresumido _tipoClassificacaoCalculoCreditoPresumido;

        /// <summary>
        /// Read only by AjusteIbsNaZfm, right after the classification type.
        /// </summary>
        private decimal _valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado;

        /// <summary>
        /// Read only by TransferenciaCredito, which takes it where the other branches take
        /// _valorIbsASerEstornado.
        /// </summary>
        private decimal _valorIbsASerTransferido;

        /// <summary>
        /// Paired with _valorIbsASerEstornado in the same seventeen constructors, which is all of
        /// them except TransferenciaCredito.
        /// </summary>
        private decimal _valorCbsASerEstornado;

        /// <summary>
        /// Passed to all eighteen constructors, always second to last.
        /// </summary>
        private bool _gerarGrupoOperacoesAreasIncentivadas;

        /// <summary>
        /// Passed to all eighteen constructors as the last argument. It is null unless set.
        /// </summary>
        private GrupoOperacoesAreasIncentivadas _grupoOperacoesAreasIncentivadas;

        /// <summary>
        /// Looks up the code through CSTIBSCBSValueObjectService and casts the result explicitly.
        /// If the returned object does not implement ISituacaoTributariaReformaTributaria, the cast
        /// throws InvalidCastException. A null result is stored as null. Calling this again
        /// replaces the earlier situation, and only the last one counts when Criar runs.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarCodigoSituacaoTributaria(int codigoSituacaoTributaria)
        {
            this._csSTIBSCBS = (ISituacaoTributariaReformaTributaria)CSTIBSCBSValueObjectService.ObterCSTIBSCBSPorCodigo(codigoSituacaoTributaria);

            return this;
        }

        /// <summary>
        /// The boolean TryParse returns is discarded, so a string that does not parse raises no
        /// error here. The caller gets the same builder back either way, and the field keeps what
        /// TryParse assigned to its out parameter.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarOperacaoFiscalReferencia(string operacaoFiscalReferencia)
        {
            ObjectId.TryParse(operacaoFiscalReferencia, out this._operacaoFiscalReferencia);

            return this;
        }

        /// <summary>
        /// Stores the text as given, without trimming or length checks. Calling it again overwrites
        /// the earlier text.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarObservacao(string observacao)
        {
            this._observacao = observacao;

            return this;
        }

        /// <summary>
        /// Stores the reference as given. A null argument reaches every constructor built by Criar
        /// as null.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarClassificaoTributaria(ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs)
        {
            this._classificacaoTributariaIbsCbs = classificacaoTributariaIbsCbs;

            return this;
        }

        /// <summary>
        /// Stores the code object as given. Only the seven presumed-credit branches of Criar read
        /// it.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarCodigoCreditoPresumido(CodigoCreditoPresumidoIbsCbs codigoCreditoPresumidoIbsCbs)
        {
            this._codigoCreditoPresumidoIbsCbs = codigoCreditoPresumidoIbsCbs;

            return this;
        }

        /// <summary>
        /// Stores the rate with no range or sign check here. Repeated calls keep only the last
        /// value.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAliquotaIbs(decimal aliquotaIbs)
        {
            this._aliquotaIbs = aliquotaIbs;

            return this;
        }

        /// <summary>
        /// Stores the CBS rate with no check. It must be set alongside the IBS rate, because both
        /// travel together into the same constructors.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAliquotaCbs(decimal aliquotaCbs)
        {
            this._aliquotaCbs = aliquotaCbs;

            return this;
        }

        /// <summary>
        /// Stores the value as given. It reaches only the eight branches that also read the IBS and
        /// CBS rates.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualIcmsProgressivo(decimal percentualIcmsProgressivo)
        {
            this._percentualIcmsProgressivo = percentualIcmsProgressivo;

            return this;
        }

        /// <summary>
        /// Stores the IBS reduction percentage. It matters only when the situation leads to
        /// AliquotaReduzida or DiferimentoAliquotaReduzida.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualReducaoAliquotaIbs(decimal percentualReducaoAliquotaIbs)
        {
            this._percentualReducaoAliquotaIbs = percentualReducaoAliquotaIbs;

            return this;
        }

        /// <summary>
        /// Stores the CBS reduction percentage, read by the same two branches as the IBS one.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualReducaoAliquotaCbs(decimal percentualReducaoAliquotaCbs)
        {
            this._percentualReducaoAliquotaCbs = percentualReducaoAliquotaCbs;

            return this;
        }

        /// <summary>
        /// Stores the IBS deferral percentage. It has no effect unless the situation leads to a
        /// Diferimento branch.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualDiferimentoIbs(decimal percentualDiferimentoIbs)
        {
            this._percentualDiferimentoIbs = percentualDiferimentoIbs;

            return this;
        }

        /// <summary>
        /// Stores the CBS deferral percentage, read by the same two deferral branches.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualDiferimentoCbs(decimal percentualDiferimentoCbs)
        {
            this._percentualDiferimentoCbs = percentualDiferimentoCbs;

            return this;
        }

        /// <summary>
        /// Stores the IBS AdRem rate. Only Suspensao and TributadoMonofasica read it.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAliquotaAdRemIbs(decimal aliquotaAdRemIbs)
        {
            this._aliquotaAdRemIbs = aliquotaAdRemIbs;

            return this;
        }

        /// <summary>
        /// Stores the CBS AdRem rate, read by the same two branches.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAliquotaAdRemCbs(decimal aliquotaAdRemCbs)
        {
            this._aliquotaAdRemCbs = aliquotaAdRemCbs;

            return this;
        }

        /// <summary>
        /// Stores a value read only when the situation leads to TributadoMonofasica.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAliquotaAdRemSujeitoRetencaoIbs(decimal aliquotaAdRemSujeitoRetencaoIbs)
        {
            this._aliquotaAdRemSujeitoRetencaoIbs = aliquotaAdRemSujeitoRetencaoIbs;

            return this;
        }

        /// <summary>
        /// Stores the CBS SujeitoRetencao rate, also used only by TributadoMonofasica.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAliquotaAdRemSujeitoRetencaoCbs(decimal aliquotaAdRemSujeitoRetencaoCbs)
        {
            this._aliquotaAdRemSujeitoRetencaoCbs = aliquotaAdRemSujeitoRetencaoCbs;

            return this;
        }

        /// <summary>
        /// Stores a rate that only TributadoMonofasica receives.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAliquotaAdRemIbsRetidoAnteriormente(decimal aliquotaAdRemIbsRetidoAnteriormente)
        {
            this._aliquotaAdRemIbsRetidoAnteriormente = aliquotaAdRemIbsRetidoAnteriormente;

            return this;
        }

        /// <summary>
        /// Stores the CBS RetidoAnteriormente rate, used only by TributadoMonofasica.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAliquotaAdRemCbsRetidoAnteriormente(decimal aliquotaAdRemCbsRetidoAnteriormente)
        {
            this._aliquotaAdRemCbsRetidoAnteriormente = aliquotaAdRemCbsRetidoAnteriormente;

            return this;
        }

        /// <summary>
        /// Stores the IBS monofasico deferral percentage. It is distinct from
        /// SetarPercentualDiferimentoIbs and read only by TributadoMonofasica.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualDiferimentoImpostoMonofasicoIbs(decimal percentualDiferimentoImpostoMonofasicoIbs)
        {
            this._percentualDiferimentoImpostoMonofasicoIbs = percentualDiferimentoImpostoMonofasicoIbs;

            return this;
        }

        /// <summary>
        /// Stores the CBS monofasico deferral percentage, used only by TributadoMonofasica.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualDiferimentoImpostoMonofasicoCbs(decimal percentualDiferimentoImpostoMonofasicoCbs)
        {
            this._percentualDiferimentoImpostoMonofasicoCbs = percentualDiferimentoImpostoMonofasicoCbs;

            return this;
        }

        /// <summary>
        /// Stores the CBS presumed-credit percentage. Although this setter comes before the IBS
        /// one, the constructors take IBS first.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualCreditoPresumidoCbs(decimal percentualCreditoPresumidoCbs)
        {
            this._percentualCreditoPresumidoCbs = percentualCreditoPresumidoCbs;

            return this;
        }

        /// <summary>
        /// Stores the IBS presumed-credit percentage, read by the seven presumed-credit branches.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualCreditoPresumidoIbs(decimal percentualCreditoPresumidoIbs)
        {
            this._percentualCreditoPresumidoIbs = percentualCreditoPresumidoIbs;

            return this;
        }

        /// <summary>
        /// Stores the object reference. Only the AliquotaReduzida and Suspensao branches pass it
        /// on.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualRegular(PercentualRegular percentualRegular)
        {
            this._percentualRegular = percentualRegular;

            return this;
        }

        /// <summary>
        /// Stores the municipal IBS rate, used by the five branches that also take a municipal IBS
        /// amount.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAliquotaIbsMunicipio(decimal aliquotaIbsMunicipio)
        {
            this._aliquotaIbsMunicipio = aliquotaIbsMunicipio;

            return this;
        }

        /// <summary>
        /// Stores the municipal deferral percentage, read only by the two deferral branches.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualDiferimentoIbsMunicipio(decimal percentualDiferimentoIbsMunicipio)
        {
            this._percentualDiferimentoIbsMunicipio = percentualDiferimentoIbsMunicipio;

            return this;
        }

        /// <summary>
        /// Stores the municipal reduction percentage, read only by AliquotaReduzida and
        /// DiferimentoAliquotaReduzida.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarPercentualReducaoAliquotaIbsMunicipio(decimal percentualReducaoAliquotaIbsMunicipio)
        {
            this._percentualReducaoAliquotaIbsMunicipio = percentualReducaoAliquotaIbsMunicipio;

            return this;
        }

        /// <summary>
        /// Stores the base amount as given. Nothing here recomputes the tax amounts from it; those
        /// come from their own setters.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            this._valorBaseCalculo = valorBaseCalculo;

            return this;
        }

        /// <summary>
        /// Stores the IBS amount as typed. It is not derived from the base and rate in this class.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorIbs(decimal valorIbs)
        {
            this._valorIbs = valorIbs;

            return this;
        }

        /// <summary>
        /// Stores the municipal IBS amount as typed, used by the five municipal branches.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorIbsMunicipio(decimal valorIbsMunicipio)
        {
            this._valorIbsMunicipio = valorIbsMunicipio;

            return this;
        }

        /// <summary>
        /// Stores the CBS amount as typed, with no cross-check against _valorCbs inputs such as
        /// base or rate.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorCbs(decimal valorCbs)
        {
            this._valorCbs = valorCbs;

            return this;
        }

        /// <summary>
        /// Stores the IBS presumed-credit amount as typed. It is not derived from the percentage
        /// here.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorCreditoPresumidoIbs(decimal valorCreditoPresumidoIbs)
        {
            this._valorCreditoPresumidoIbs = valorCreditoPresumidoIbs;

            return this;
        }

        /// <summary>
        /// Stores the CBS presumed-credit amount as typed.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorCreditoPresumidoCbs(decimal valorCreditoPresumidoCbs)
        {
            this._valorCreditoPresumidoCbs = valorCreditoPresumidoCbs;

            return this;
        }

        /// <summary>
        /// Stores the IBS deferral amount, used only when a Diferimento branch is chosen.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorDiferimentoIbs(decimal valorDiferimentoIbs)
        {
            this._valorDiferimentoIbs = valorDiferimentoIbs;

            return this;
        }

        /// <summary>
        /// Stores the municipal IBS deferral amount, used only by the two deferral branches.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorDiferimentoIbsMunicipio(decimal valorDiferimentoIbsMunicipio)
        {
            this._valorDiferimentoIbsMunicipio = valorDiferimentoIbsMunicipio;

            return this;
        }

        /// <summary>
        /// Stores the CBS deferral amount, used only by the two deferral branches.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorDiferimentoCbs(decimal valorDiferimentoCbs)
        {
            this._valorDiferimentoCbs = valorDiferimentoCbs;

            return this;
        }

        /// <summary>
        /// Stores an amount passed to every branch except TransferenciaCredito.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorIbsASerEstornado(decimal valorIbsASerEstornado)
        {
            this._valorIbsASerEstornado = valorIbsASerEstornado;

            return this;
        }

        /// <summary>
        /// Stores an amount read only by TransferenciaCredito. Setting it has no effect for any
        /// other situation.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorCbsASerTransferido(decimal valorCbsASerTransferido)
        {
            this._valorCbsASerTransferido = valorCbsASerTransferido;

            return this;
        }

        /// <summary>
        /// Stores the month value as the full DateTime given; nothing here truncates it to the
        /// first day. Only Ajuste reads it.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAnoMesCompetencia(DateTime anoMesCompetencia)
        {
            this._anoMesCompetencia = anoMesCompetencia;

            return this;
        }

        /// <summary>
        /// Stores the IBS amount for the Competencia month, read only by Ajuste.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorIbsCompetencia(decimal valorIbsCompetencia)
        {
            this._valorIbsCompetencia = valorIbsCompetencia;

            return this;
        }

        /// <summary>
        /// Stores the CBS amount for the Competencia month, read only by Ajuste.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorCbsCompetencia(decimal valorCbsCompetencia)
        {
            this._valorCbsCompetencia = valorCbsCompetencia;

            return this;
        }

        /// <summary>
        /// Stores the flag that every constructor receives, whatever the situation.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarIndicadorDeDoacao(bool indicadorDeDoacao)
        {
            this._indicadorDeDoacao = indicadorDeDoacao;

            return this;
        }

        /// <summary>
        /// Stores the DateTime as given, without truncation. Only AjusteIbsNaZfm reads it.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarAnoMesApuracao(DateTime anoMesApuracao)
        {
            this._anoMesApuracao = anoMesApuracao;

            return this;
        }

        /// <summary>
        /// Stores the enum value, read only by AjusteIbsNaZfm.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarTipoClassificacaoCalculoCreditoPresumido(TipoClassificacaoCalculoCreditoPresumido tipoClassificacaoCalculoCreditoPresumido)
        {
            this._tipoClassificacaoCalculoCreditoPresumido = tipoClassificacaoCalculoCreditoPresumido;

            return this;
        }

        /// <summary>
        /// Stores an amount taken as typed and read only by AjusteIbsNaZfm. It is not computed from
        /// any other field here.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado(decimal valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado)
        {
            this._valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado = valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado;

            return this;
        }

        /// <summary>
        /// Stores the IBS amount that TransferenciaCredito takes in place of the estornado amount.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorIbsASerTransferido(decimal valorIbsASerTransferido)
        {
            this._valorIbsASerTransferido = valorIbsASerTransferido;

            return this;
        }

        /// <summary>
        /// Stores the CBS estornado amount, passed to all branches except TransferenciaCredito.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarValorCbsASerEstornado(decimal valorCbsASerEstornado)
        {
            this._valorCbsASerEstornado = valorCbsASerEstornado;

            return this;
        }

        /// <summary>
        /// Stores the flag passed to every constructor. Setting it does not by itself fill the
        /// group; that comes from the next setter.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarGerarGrupoOperacoesAreasIncentivadas(bool gerarGrupoOperacoesAreasIncentivadas)
        {
            this._gerarGrupoOperacoesAreasIncentivadas = gerarGrupoOperacoesAreasIncentivadas;

            return this;
        }

        /// <summary>
        /// Stores the group reference passed to every constructor. It is null when the flag is set
        /// but this setter is not called.
        /// </summary>
        public virtual PercentualReformaTributariaDigitadoFactory SetarGrupoOperacoesAreasIncentivadas(GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas)
        {
            this._grupoOperacoesAreasIncentivadas = grupoOperacoesAreasIncentivadas;

            return this;
        }

        public virtual IPercentualReformaTributariaDigitado Criar()
        {
            // Starts as null, so when no lambda assigns it the method returns null and callers
            // must handle that.
            IPercentualReformaTributariaDigitado percentual = null;

            // ITributadoIntegralmente branch. It passes the full rates, the municipal rate, the
            // base, the IBS, municipal IBS and CBS amounts, and the presumed-credit data. It
            // passes no reduction or deferral field, so values set for those are dropped here.
            HelperObject.ToDo<ITributadoIntegralmente>(this._csSTIBSCBS, cst => percentual = new PercentualTributadoIntegralmenteDigitado(cst,
                                                                                                                             this._operacaoFiscalReferencia,
                                                                                                                             this._observacao,
                                                                                                                             this._classificacaoTributariaIbsCbs,
                                                                                                                             this._aliquotaIbs,
                                                                                                                             this._aliquotaCbs,
                                                                                                                             this._percentualIcmsProgressivo,
                                                                                                                             this._percentualCreditoPresumidoIbs,
                                                                                                                             this._percentualCreditoPresumidoCbs,
                                                                                                                             this._codigoCreditoPresumidoIbsCbs,
                                                                                                                             this._aliquotaIbsMunicipio,
                                                                                                                             this._valorBaseCalculo,
                                                                                                                             this._valorIbs,
                                                                                                                             this._valorIbsMunicipio,
                                                                                                                             this._valorCbs,
                                                                                                                             this._valorCreditoPresumidoIbs,
                                                                                                                             this._valorCreditoPresumidoCbs,
                                                                                                                             this._indicadorDeDoacao,
                                                                                                                             this._valorIbsASerEstornado,
                                                                                                                             this._valorCbsASerEstornado,
                                                                                                                             this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                             this._grupoOperacoesAreasIncentivadas));

            // ITributadoAliquotaUniforme branch. It receives only the fields shared by every
            // branch: reference, observation, classification, donation flag, both estornado
            // amounts, the flag and the group. Rates, base and amounts set on the builder never
            // reach this class.
            HelperObject.ToDo<ITributadoAliquotaUniforme>(this._csSTIBSCBS, cst => percentual = new PercentualTributadoAliquotaUniformeDigitado(cst,
                                                                                                                                    this._operacaoFiscalReferencia,
                                                                                                                                    this._observacao,
                                                                                                                                    this._classificacaoTributariaIbsCbs,
                                                                                                                                    this._indicadorDeDoacao,
                                                                                                                                    this._valorIbsASerEstornado,
                                                                                                                                    this._valorCbsASerEstornado,
                                                                                                                                    this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                                    this._grupoOperacoesAreasIncentivadas));

            // ITributadoAliquotaUniformeReduzida branch. It takes the same common fields as the
            // previous branch. The reduction percentages on the builder are not passed despite the
            // class name.
            HelperObject.ToDo<ITributadoAliquotaUniformeReduzida>(this._csSTIBSCBS, cst => percentual = new PercentualTributadoAliquotaUniformeReduzidaDigitado(cst,
                                                                                                                    this._operacaoFiscalReferencia,
                                                                                                                    this._observacao,
                                                                                                                    this._classificacaoTributariaIbsCbs,
                                                                                                                    this._indicadorDeDoacao,
                                                                                                                    this._valorIbsASerEstornado,
                                                                                                                    this._valorCbsASerEstornado,
                                                                                                                    this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                    this._grupoOperacoesAreasIncentivadas));

            // IAliquotaReduzida branch. It adds the IBS and CBS reduction percentages,
            // _percentualRegular and the municipal reduction to the full-rate argument set. If the
            // later IDiferimentoAliquotaReduzida lambda also runs, that one overwrites percentual.
            HelperObject.ToDo<IAliquotaReduzida>(this._csSTIBSCBS, cst => percentual = new PercentualAliquotaReduzidaDigitado(cst,
                                                                                                             this._operacaoFiscalReferencia,
                                                                                                             this._observacao,
                                                                                                             this._classificacaoTributariaIbsCbs,
                                                                                                             this._aliquotaIbs,
                                                                                                             this._aliquotaCbs,
                                                                                                             this._percentualIcmsProgressivo,
                                                                                                             this._percentualReducaoAliquotaIbs,
                                                                                                             this._percentualReducaoAliquotaCbs,
                                                                                                             this._percentualCreditoPresumidoIbs,
                                                                                                             this._percentualCreditoPresumidoCbs,
                                                                                                             this._codigoCreditoPresumidoIbsCbs,
                                                                                                             this._percentualRegular,
                                                                                                             this._aliquotaIbsMunicipio,
                                                                                                             this._percentualReducaoAliquotaIbsMunicipio,
                                                                                                             this._valorBaseCalculo,
                                                                                                             this._valorIbs,
                                                                                                             this._valorIbsMunicipio,
                                                                                                             this._valorCbs,
                                                                                                             this._valorCreditoPresumidoIbs,
                                                                                                             this._valorCreditoPresumidoCbs,
                                                                                                             this._indicadorDeDoacao,
                                                                                                             this._valorIbsASerEstornado,
                                                                                                             this._valorCbsASerEstornado,
                                                                                                             this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                             this._grupoOperacoesAreasIncentivadas));

            // IReducaoAliquotaRedutorBaseCalculo branch. It passes rates, base and the IBS and CBS
            // amounts, but no municipal fields, presumed-credit fields or reduction percentages.
            HelperObject.ToDo<IReducaoAliquotaRedutorBaseCalculo>(this._csSTIBSCBS, cst => percentual = new PercentualReducaoAliquotaRedutorBaseCalculoDigitado(cst,
                                                                                                                                        this._operacaoFiscalReferencia,
                                                                                                                                        this._observacao,
                                                                                                                                        this._classificacaoTributariaIbsCbs,
                                                                                                                                        this._aliquotaIbs,
                                                                                                                                        this._aliquotaCbs,
                                                                                                                                        this._percentualIcmsProgressivo,
                                                                                                                                        this._valorBaseCalculo,
                                                                                                                                        this._valorIbs,
                                                                                                                                        this._valorCbs,
                                                                                                                                        this._indicadorDeDoacao,
                                                                                                                                        this._valorIbsASerEstornado,
                                                                                                                                        this._valorCbsASerEstornado,
                                                                                                                                        this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                                        this._grupoOperacoesAreasIncentivadas));

            // IAliquotaFixa branch. It passes the rates, the ICMS progressive percentage and the
            // IBS and CBS amounts without any base. Setting _valorBaseCalculo therefore has no
            // effect on this class.
            HelperObject.ToDo<IAliquotaFixa>(this._csSTIBSCBS, cst => percentual = new PercentualAliquotaFixaDigitado(cst,
                                                                                                            this._operacaoFiscalReferencia,
                                                                                                            this._observacao,
                                                                                                            this._classificacaoTributariaIbsCbs,
                                                                                                            this._aliquotaIbs,
                                                                                                            this._aliquotaCbs,
                                                                                                            this._percentualIcmsProgressivo,
                                                                                                            this._valorIbs,
                                                                                                            this._valorCbs,
                                                                                                            this._indicadorDeDoacao,
                                                                                                            this._valorIbsASerEstornado,
                                                                                                            this._valorCbsASerEstornado,
                                                                                                            this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                            this._grupoOperacoesAreasIncentivadas));

            // IAliquotaFixaProporcional branch. It takes only the common fields; none of the rate
            // or amount fields reach it.
            HelperObject.ToDo<IAliquotaFixaProporcional>(this._csSTIBSCBS, cst => percentual = new PercentualAliquotaFixaProporcionalDigitado(cst,
                                                                                                                                    this._operacaoFiscalReferencia,
                                                                                                                                    this._observacao,
                                                                                                                                    this._classificacaoTributariaIbsCbs,
                                                                                                                                    this._indicadorDeDoacao,
                                                                                                                                    this._valorIbsASerEstornado,
                                                                                                                                    this._valorCbsASerEstornado,
                                                                                                                                    this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                                    this._grupoOperacoesAreasIncentivadas));

            // IIsencao branch. It is built from the common fields only.
            HelperObject.ToDo<IIsencao>(this._csSTIBSCBS, cst => percentual = new PercentualIsencaoDigitado(cst,
                                                                                                this._operacaoFiscalReferencia,
                                                                                                this._observacao,
                                                                                                this._classificacaoTributariaIbsCbs,
                                                                                                this._indicadorDeDoacao,
                                                                                                this._valorIbsASerEstornado,
                                                                                                this._valorCbsASerEstornado,
                                                                                                this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                this._grupoOperacoesAreasIncentivadas));

            // IImunidade branch, which builds PercentualImunidadeNaoIncidenciaDigitado. It carries
            // presumed credit and base but no rates. Here the two estornado amounts come before
            // _indicadorDeDoacao, unlike every other branch, so copying argument order from
            // another call would misplace them.
            HelperObject.ToDo<IImunidade>(this._csSTIBSCBS, cst => percentual = new PercentualImunidadeNaoIncidenciaDigitado(cst,
                                                                                                                    this._operacaoFiscalReferencia,
                                                                                                                    this._observacao,
                                                                                                                    this._classificacaoTributariaIbsCbs,
                                                                                                                    this._percentualCreditoPresumidoIbs,
                                                                                                                    this._percentualCreditoPresumidoCbs,
                                                                                                                    this._codigoCreditoPresumidoIbsCbs,
                                                                                                                    this._valorBaseCalculo,
                                                                                                                    this._valorCreditoPresumidoIbs,
                                                                                                                    this._valorCreditoPresumidoCbs,
                                                                                                                    this._valorIbsASerEstornado,
                                                                                                                    this._valorCbsASerEstornado,
                                                                                                                    this._indicadorDeDoacao,
                                                                                                                    this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                    this._grupoOperacoesAreasIncentivadas));

            // IDiferimento branch. It adds the three deferral percentages and the three deferral
            // amounts to the full-rate set. The order is IBS, municipal IBS, CBS for amounts and
            // IBS, CBS, then municipal IBS for percentages.
            HelperObject.ToDo<IDiferimento>(this._csSTIBSCBS, cst => percentual = new PercentualDiferimentoDigitado(cst,
                                                                                                     this._operacaoFiscalReferencia,
                                                                                                     this._observacao,
                                                                                                     this._classificacaoTributariaIbsCbs,
                                                                                                     this._aliquotaIbs,
                                                                                                     this._aliquotaCbs,
                                                                                                     this._percentualIcmsProgressivo,
                                                                                                     this._percentualDiferimentoIbs,
                                                                                                     this._percentualDiferimentoCbs,
                                                                                                     this._percentualCreditoPresumidoIbs,
                                                                                                     this._percentualCreditoPresumidoCbs,
                                                                                                     this._codigoCreditoPresumidoIbsCbs,
                                                                                                     this._aliquotaIbsMunicipio,
                                                                                                     this._percentualDiferimentoIbsMunicipio,
                                                                                                     this._valorBaseCalculo,
                                                                                                     this._valorIbs,
                                                                                                     this._valorIbsMunicipio,
                                                                                                     this._valorCbs,
                                                                                                     this._valorCreditoPresumidoIbs,
                                                                                                     this._valorCreditoPresumidoCbs,
                                                                                                     this._valorDiferimentoIbs,
                                                                                                     this._valorDiferimentoIbsMunicipio,
                                                                                                     this._valorDiferimentoCbs,
                                                                                                     this._indicadorDeDoacao,
                                                                                                     this._valorIbsASerEstornado,
                                                                                                     this._valorCbsASerEstornado,
                                                                                                     this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                     this._grupoOperacoesAreasIncentivadas));

            // IDiferimentoAliquotaReduzida branch, the longest list. It is the Diferimento list
            // plus three reduction percentages appended after the deferral amounts in the order
            // IBS, municipal IBS, CBS. That order differs from the IBS, CBS order used in
            // AliquotaReduzida.
            HelperObject.ToDo<IDiferimentoAliquotaReduzida>(this._csSTIBSCBS, cst => percentual = new PercentualDiferimentoAliquotaReduzidaDigitado(cst,
                                                                                                                                    this._operacaoFiscalReferencia,
                                                                                                                                    this._observacao,
                                                                                                                                    this._classificacaoTributariaIbsCbs,
                                                                                                                                    this._aliquotaIbs,
                                                                                                                                    this._aliquotaCbs,
                                                                                                                                    this._percentualIcmsProgressivo,
                                                                                                                                    this._percentualDiferimentoIbs,
                                                                                                                                    this._percentualDiferimentoCbs,
                                                                                                                                    this._percentualCreditoPresumidoIbs,
                                                                                                                                    this._percentualCreditoPresumidoCbs,
                                                                                                                                    this._codigoCreditoPresumidoIbsCbs,
                                                                                                                                    this._aliquotaIbsMunicipio,
                                                                                                                                    this._percentualDiferimentoIbsMunicipio,
                                                                                                                                    this._valorBaseCalculo,
                                                                                                                                    this._valorIbs,
                                                                                                                                    this._valorIbsMunicipio,
                                                                                                                                    this._valorCbs,
                                                                                                                                    this._valorCreditoPresumidoIbs,
                                                                                                                                    this._valorCreditoPresumidoCbs,
                                                                                                                                    this._valorDiferimentoIbs,
                                                                                                                                    this._valorDiferimentoIbsMunicipio,
                                                                                                                                    this._valorDiferimentoCbs,
                                                                                                                                    this._percentualReducaoAliquotaIbs,
                                                                                                                                    this._percentualReducaoAliquotaIbsMunicipio,
                                                                                                                                    this._percentualReducaoAliquotaCbs,
                                                                                                                                    this._indicadorDeDoacao,
                                                                                                                                    this._valorIbsASerEstornado,
                                                                                                                                    this._valorCbsASerEstornado,
                                                                                                                                    this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                                    this._grupoOperacoesAreasIncentivadas));

            // ISuspensao branch. It passes the presumed-credit amounts before the IBS and CBS
            // amounts and puts the two AdRem rates after the estornado amounts. Both placements
            // differ from the other branches, and all these arguments are decimals.
            HelperObject.ToDo<ISuspensao>(this._csSTIBSCBS, cst => percentual = new PercentualSuspensaoDigitado(cst,
                                                                                                    this._operacaoFiscalReferencia,
                                                                                                    this._observacao,
                                                                                                    this._classificacaoTributariaIbsCbs,
                                                                                                    this._aliquotaIbs,
                                                                                                    this._aliquotaCbs,
                                                                                                    this._percentualIcmsProgressivo,
                                                                                                    this._percentualCreditoPresumidoIbs,
                                                                                                    this._percentualCreditoPresumidoCbs,
                                                                                                    this._codigoCreditoPresumidoIbsCbs,
                                                                                                    this._percentualRegular,
                                                                                                    this._aliquotaIbsMunicipio,
                                                                                                    this._valorBaseCalculo,
                                                                                                    this._valorCreditoPresumidoIbs,
                                                                                                    this._valorCreditoPresumidoCbs,
                                                                                                    this._valorIbs,
                                                                                                    this._valorIbsMunicipio,
                                                                                                    this._valorCbs,
                                                                                                    this._indicadorDeDoacao,
                                                                                                    this._valorIbsASerEstornado,
                                                                                                    this._valorCbsASerEstornado,
                                                                                                    this._aliquotaAdRemIbs,
                                                                                                    this._aliquotaAdRemCbs,
                                                                                                    this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                    this._grupoOperacoesAreasIncentivadas));

            // ITributadoMonofasica branch. It takes all six AdRem rates and the two monofasico
            // deferral percentages, but no ad valorem rate, base or amount.
            HelperObject.ToDo<ITributadoMonofasica>(this._csSTIBSCBS, cst => percentual = new PercentualTributadoMonofasicoDigitado(cst,
                                                                                                                    this._operacaoFiscalReferencia,
                                                                                                                    this._observacao,
                                                                                                                    this._classificacaoTributariaIbsCbs,
                                                                                                                    this._aliquotaAdRemIbs,
                                                                                                                    this._aliquotaAdRemCbs,
                                                                                                                    this._aliquotaAdRemSujeitoRetencaoIbs,
                                                                                                                    this._aliquotaAdRemSujeitoRetencaoCbs,
                                                                                                                    this._aliquotaAdRemIbsRetidoAnteriormente,
                                                                                                                    this._aliquotaAdRemCbsRetidoAnteriormente,
                                                                                                                    this._percentualDiferimentoImpostoMonofasicoIbs,
                                                                                                                    this._percentualDiferimentoImpostoMonofasicoCbs,
                                                                                                                    this._indicadorDeDoacao,
                                                                                                                    this._valorIbsASerEstornado,
                                                                                                                    this._valorCbsASerEstornado,
                                                                                                                    this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                    this._grupoOperacoesAreasIncentivadas));

            // ITransferenciaCredito branch. It is the only one that passes the transferido amounts
            // instead of the estornado ones, with IBS first and CBS second.
            HelperObject.ToDo<ITransferenciaCredito>(this._csSTIBSCBS, cst => percentual = new PercentualTransferenciaCreditoDigitado(cst,
                                                                                                                            this._operacaoFiscalReferencia,
                                                                                                                            this._observacao,
                                                                                                                            this._classificacaoTributariaIbsCbs,
                                                                                                                            this._indicadorDeDoacao,
                                                                                                                            this._valorIbsASerTransferido,
                                                                                                                            this._valorCbsASerTransferido,
                                                                                                                            this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                            this._grupoOperacoesAreasIncentivadas));

            // IAjusteIbsNaZfm branch. It passes rates and presumed credit without a base, plus the
            // three fields only it reads: _anoMesApuracao, the classification type and the amount
            // computed over the debit balance.
            HelperObject.ToDo<IAjusteIbsNaZfm>(this._csSTIBSCBS, cst => percentual = new PercentualAjusteIbsNaZfmDigitado(cst,
                                                                                                               this._operacaoFiscalReferencia,
                                                                                                               this._observacao,
                                                                                                               this._classificacaoTributariaIbsCbs,
                                                                                                               this._aliquotaIbs,
                                                                                                               this._aliquotaCbs,
                                                                                                               this._percentualIcmsProgressivo,
                                                                                                               this._percentualCreditoPresumidoIbs,
                                                                                                               this._percentualCreditoPresumidoCbs,
                                                                                                               this._codigoCreditoPresumidoIbsCbs,
                                                                                                               this._valorCreditoPresumidoIbs,
                                                                                                               this._valorCreditoPresumidoCbs,
                                                                                                               this._indicadorDeDoacao,
                                                                                                               this._anoMesApuracao,
                                                                                                               this._tipoClassificacaoCalculoCreditoPresumido,
                                                                                                               this._valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado,
                                                                                                               this._valorIbsASerEstornado,
                                                                                                               this._valorCbsASerEstornado,
                                                                                                               this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                               this._grupoOperacoesAreasIncentivadas));

            // IAjuste branch. It is the only reader of the Competencia month and its IBS and CBS
            // amounts, and it takes no rates.
            HelperObject.ToDo<IAjuste>(this._csSTIBSCBS, cst => percentual = new PercentualAjusteDigitado(cst,
                                                                                              this._operacaoFiscalReferencia,
                                                                                              this._observacao,
                                                                                              this._classificacaoTributariaIbsCbs,
                                                                                              this._anoMesCompetencia,
                                                                                              this._valorIbsCompetencia,
                                                                                              this._valorCbsCompetencia,
                                                                                              this._indicadorDeDoacao,
                                                                                              this._valorIbsASerEstornado,
                                                                                              this._valorCbsASerEstornado,
                                                                                              this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                              this._grupoOperacoesAreasIncentivadas));

            // ITributacaoRegimeEspecifico branch, which builds
            // PercentualTributadoDeclaracaoRegimeEspecificoDigitado from the common fields only.
            HelperObject.ToDo<ITributacaoRegimeEspecifico>(this._csSTIBSCBS, cst => percentual = new PercentualTributadoDeclaracaoRegimeEspecificoDigitado(cst,
                                                                                                                                        this._operacaoFiscalReferencia,
                                                                                                                                        this._observacao,
                                                                                                                                        this._classificacaoTributariaIbsCbs,
                                                                                                                                        this._indicadorDeDoacao,
                                                                                                                                        this._valorIbsASerEstornado,
                                                                                                                                        this._valorCbsASerEstornado,
                                                                                                                                        this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                                        this._grupoOperacoesAreasIncentivadas));

            // IExclusaoBaseCalculo branch, built from the common fields only. As the last call,
            // its lambda overwrites any earlier assignment if it runs.
            HelperObject.ToDo<IExclusaoBaseCalculo>(this._csSTIBSCBS, cst => percentual = new PercentualExclusaoBaseCalculoDigitado(cst,
                                                                                                                        this._operacaoFiscalReferencia,
                                                                                                                        this._observacao,
                                                                                                                        this._classificacaoTributariaIbsCbs,
                                                                                                                        this._indicadorDeDoacao,
                                                                                                                        this._valorIbsASerEstornado,
                                                                                                                        this._valorCbsASerEstornado,
                                                                                                                        this._gerarGrupoOperacoesAreasIncentivadas,
                                                                                                                        this._grupoOperacoesAreasIncentivadas));

            // Returns null when no lambda assigned a value. Otherwise it returns the object from
            // the last lambda that ran, while the builder keeps all its fields for reuse.
            return percentual;
        }
    }
}
