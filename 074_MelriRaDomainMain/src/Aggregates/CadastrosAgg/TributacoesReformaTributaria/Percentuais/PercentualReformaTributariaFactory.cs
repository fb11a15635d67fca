using System;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    /// <summary>
    /// Mutable builder whose state lives for the whole instance. Criar clears nothing, so reusing
    /// one instance for a second record carries over every value set for the first unless a setter
    /// overwrites it. All members are virtual, so a subclass or test double can replace individual
    /// steps.
    /// </summary>
    public class PercentualReformaTributariaFactory
    {
        private ISituacaoTributariaReformaTributaria _situacaoTributaria;
        /// <summary>
        /// Holds whatever ObjectId.TryParse last wrote through its out argument. Criar passes it,
        /// second, to every subtype constructor.
        /// </summary>
        private ObjectId _operacaoFiscalReferencia;
        private string _observacao;
        /// <summary>
        /// Passed to every branch of Criar as the fourth constructor argument, right after
        /// _observacao.
        /// </summary>
        private ClassificacaoTributariaIbsCbs _classificoTributaria;
        private CodigoCreditoPresumidoIbsCbs _codigoCreditoPresumido;
        private decimal _aliquotaIbs;
        private decimal _aliquotaCbs;
        private decimal _percentualIcmsProgressivo;
        private decimal _percentualReducaoAliquotaIbs;
        private decimal _percentualReducaoAliquotaCbs;
        private decimal _percentualDiferimentoIbs;
        private decimal _percentualDiferimentoCbs;
        private decimal _aliquotaAdRemIbs;
        private decimal _aliquotaAdRemCbs;
        private decimal _aliquotaAdRemSujeitoRetencaoIbs;
        private decimal _aliquotaAdRemSujeitoRetencaoCbs;
        private decimal _aliquotaAdRemIbsRetidoAnteriormente;
        private decimal _aliquotaAdRemCbsRetidoAnteriormente;
        private decimal _percentualDiferimentoImpostoMonofasicoIbs;
        private decimal _percentualDiferimentoImpostoMonofasicoCbs;
        private decimal _percentualReducaoBaseCalculoIbs;
        private decimal _percentualReducaoBaseCalculoCbs;
        private decimal _percentualCreditoPresumidoCbs;
        private decimal _percentualCreditoPresumidoIbs;
        /// <summary>
        /// Reaches only the IAliquotaReduzida and ISuspensao branches of Criar. In both it follows
        /// _codigoCreditoPresumido.
        /// </summary>
        private PercentualRegular _percentualRegular;
        private decimal _aliquotaIbsMunicipio;
        private decimal _percentualDiferimentoIbsMunicipio;
        private decimal _percentualReducaoAliquotaIbsMunicipio;
        private decimal _valorIbsASerEstornado;
        private decimal _valorCbsASerEstornado;
        /// <summary>
        /// The three competence fields (_anoMesCompetencia, _valorIbsCompetencia,
        /// _valorCbsCompetencia) are read only by the IAjuste branch. An unset DateTime stays at
        /// default(DateTime), which is 0001-01-01.
        /// </summary>
        private DateTime _anoMesCompetencia;
        private decimal _valorIbsCompetencia;
        private decimal _valorCbsCompetencia;
        private bool _indicadorDeDoacao;
        /// <summary>
        /// _anoMesApuracao, _tipoClassificacaoCalculoCreditoPresumido and
        /// _valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado are read only by the
        /// IAjusteIbsNaZfm branch.
        /// </summary>
        private DateTime _anoMesApuracao;
        private TipoClassificacaoCalculoCreditoPresumido _tipoClassificacaoCalculoCreditoPresumido;
        private decimal _valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado;
        /// <summary>
        /// The two transfer amounts are read only by the ITransferenciaCredito branch. That branch
        /// takes them in place of _valorIbsASerEstornado and _valorCbsASerEstornado, which it does
        /// not receive.
        /// </summary>
        private decimal _valorIbsASerTransferido;
        private decimal _valorCbsASerTransferido;
        /// <summary>
        /// The flag and the group object are passed to every branch as the last two arguments, in
        /// this order. The factory does not compare one with the other, so a true flag with no
        /// group set still reaches the constructor.
        /// </summary>
        private bool _gerarGrupoOperacoesAreasIncentivadas;
        private GrupoOperacoesAreasIncentivadas _grupoOperacoesAreasIncentivadas;

        /// <summary>
        /// Resolves the numeric code to its situation object when the setter runs, not inside
        /// Criar. A second call replaces the previous situation, and the branch Criar takes follows
        /// the last code set.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarCodigoSituacaoTributaria(int codigoSituacaoTributaria)
        {
            _situacaoTributaria = CSTIBSCBSValueObjectService.ObterCSTIBSCBSPorCodigo(codigoSituacaoTributaria);

            return this;
        }

        /// <summary>
        /// TryParse writes straight into the field, and its boolean result is not read. An
        /// unparseable string therefore does not throw, and the chain continues with whatever value
        /// TryParse assigned.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarOperacaoFiscalReferencia(string operacaoFiscalReferencia)
        {
            ObjectId.TryParse(operacaoFiscalReferencia, out _operacaoFiscalReferencia);

            return this;
        }

        /// <summary>
        /// Stored as given, null included, and forwarded unchanged to every branch as the third
        /// constructor argument.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarClassificaoTributaria(ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs)
        {
            _classificoTributaria = classificacaoTributariaIbsCbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarCodigoCreditoPresumido(CodigoCreditoPresumidoIbsCbs codigoCreditoPresumidoIbsCbs)
        {
            _codigoCreditoPresumido = codigoCreditoPresumidoIbsCbs;

            return this;
        }

        /// <summary>
        /// The IBS and CBS rates go to nine branches: ITributadoIntegralmente, IAliquotaReduzida,
        /// IReducaoAliquotaRedutorBaseCalculo, IAliquotaFixa, IReducaoBaseCalculo, IDiferimento,
        /// IDiferimentoAliquotaReduzida, ISuspensao and IAjusteIbsNaZfm. The uniform, proportional,
        /// exemption, monophasic and similar branches ignore them.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarAliquotaIbs(decimal aliquotaIbs)
        {
            _aliquotaIbs = aliquotaIbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarAliquotaCbs(decimal aliquotaCbs)
        {
            _aliquotaCbs = aliquotaCbs;

            return this;
        }

        /// <summary>
        /// Reaches the same nine branches as the IBS and CBS rates. In each of them it is passed
        /// directly after _aliquotaCbs.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarPercentualIcmsProgressivo(decimal percentualIcmsProgressivo)
        {
            _percentualIcmsProgressivo = percentualIcmsProgressivo;

            return this;
        }

        /// <summary>
        /// The rate-reduction percentages are read only by IAliquotaReduzida and
        /// IDiferimentoAliquotaReduzida. The second of these takes them interleaved with the
        /// municipal reduction as IBS, IBS municipal, CBS.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarPercentualReducaoAliquotaIbs(decimal percentualReducaoAliquotaIbs)
        {
            _percentualReducaoAliquotaIbs = percentualReducaoAliquotaIbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarPercentualReducaoAliquotaCbs(decimal percentualReducaoAliquotaCbs)
        {
            _percentualReducaoAliquotaCbs = percentualReducaoAliquotaCbs;

            return this;
        }

        /// <summary>
        /// The deferral percentages reach only IDiferimento and IDiferimentoAliquotaReduzida. In
        /// both they follow _percentualIcmsProgressivo.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarPercentualDiferimentoIbs(decimal percentualDiferimentoIbs)
        {
            _percentualDiferimentoIbs = percentualDiferimentoIbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarPercentualDiferimentoCbs(decimal percentualDiferimentoCbs)
        {
            _percentualDiferimentoCbs = percentualDiferimentoCbs;

            return this;
        }

        /// <summary>
        /// The ad rem IBS and CBS rates are used by two branches. ITributadoMonofasica takes them
        /// first among its rates. ISuspensao takes them after the reversal amounts.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarAliquotaAdRemIbs(decimal aliquotaAdRemIbs)
        {
            _aliquotaAdRemIbs = aliquotaAdRemIbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarAliquotaAdRemCbs(decimal aliquotaAdRemCbs)
        {
            _aliquotaAdRemCbs = aliquotaAdRemCbs;

            return this;
        }

        /// <summary>
        /// The retention-related ad rem rates set here and below reach only the
        /// ITributadoMonofasica branch. So do the monophasic deferral percentages. They are passed
        /// as IBS then CBS for each pair.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarAliquotaAdRemSujeitoRetencaoIbs(decimal aliquotaAdRemSujeitoRetencaoIbs)
        {
            _aliquotaAdRemSujeitoRetencaoIbs = aliquotaAdRemSujeitoRetencaoIbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarAliquotaAdRemSujeitoRetencaoCbs(decimal aliquotaAdRemSujeitoRetencaoCbs)
        {
            _aliquotaAdRemSujeitoRetencaoCbs = aliquotaAdRemSujeitoRetencaoCbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarAliquotaAdRemIbsRetidoAnteriormente(decimal aliquotaAdRemIbsRetidoAnteriormente)
        {
            _aliquotaAdRemIbsRetidoAnteriormente = aliquotaAdRemIbsRetidoAnteriormente;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarAliquotaAdRemCbsRetidoAnteriormente(decimal aliquotaAdRemCbsRetidoAnteriormente)
        {
            _aliquotaAdRemCbsRetidoAnteriormente = aliquotaAdRemCbsRetidoAnteriormente;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarPercentualDiferimentoImpostoMonofasicoIbs(decimal percentualDiferimentoImpostoMonofasicoIbs)
        {
            _percentualDiferimentoImpostoMonofasicoIbs = percentualDiferimentoImpostoMonofasicoIbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarPercentualDiferimentoImpostoMonofasicoCbs(decimal percentualDiferimentoImpostoMonofasicoCbs)
        {
            _percentualDiferimentoImpostoMonofasicoCbs = percentualDiferimentoImpostoMonofasicoCbs;

            return this;
        }

        /// <summary>
        /// The base-reduction percentages are read only by the IReducaoBaseCalculo branch, where
        /// they follow _percentualIcmsProgressivo.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarPercentualReducaoBaseCalculoIbs(decimal percentualReducaoBaseCalculoIbs)
        {
            _percentualReducaoBaseCalculoIbs = percentualReducaoBaseCalculoIbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarPercentualReducaoBaseCalculoCbs(decimal percentualReducaoBaseCalculoCbs)
        {
            _percentualReducaoBaseCalculoCbs = percentualReducaoBaseCalculoCbs;

            return this;
        }

        /// <summary>
        /// Criar passes the presumed-credit percentages as IBS first, then CBS, the reverse of the
        /// setter order here. They reach seven branches: ITributadoIntegralmente,
        /// IAliquotaReduzida, IImunidade, IDiferimento, IDiferimentoAliquotaReduzida, ISuspensao
        /// and IAjusteIbsNaZfm.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarPercentualCreditoPresumidoCbs(decimal percentualCreditoPresumidoCbs)
        {
            _percentualCreditoPresumidoCbs = percentualCreditoPresumidoCbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarPercentualCreditoPresumidoIbs(decimal percentualCreditoPresumidoIbs)
        {
            _percentualCreditoPresumidoIbs = percentualCreditoPresumidoIbs;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarPercentualRegular(PercentualRegular percentualRegular)
        {
            _percentualRegular = percentualRegular;

            return this;
        }

        /// <summary>
        /// The municipal IBS rate reaches ITributadoIntegralmente, IAliquotaReduzida, IDiferimento,
        /// IDiferimentoAliquotaReduzida and ISuspensao. It is 0 for any of them when not set.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarAliquotaIbsMunicipio(decimal aliquotaIbsMunicipio)
        {
            _aliquotaIbsMunicipio = aliquotaIbsMunicipio;

            return this;
        }

        /// <summary>
        /// Read only by IDiferimento and IDiferimentoAliquotaReduzida. In both it directly follows
        /// _aliquotaIbsMunicipio.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarPercentualDiferimentoIbsMunicipio(decimal percentualDiferimentoIbsMunicipio)
        {
            _percentualDiferimentoIbsMunicipio = percentualDiferimentoIbsMunicipio;

            return this;
        }

        /// <summary>
        /// Read only by IAliquotaReduzida and IDiferimentoAliquotaReduzida. In the latter it sits
        /// between the IBS and CBS rate reductions.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarPercentualReducaoAliquotaIbsMunicipio(decimal percentualReducaoAliquotaIbsMunicipio)
        {
            _percentualReducaoAliquotaIbsMunicipio = percentualReducaoAliquotaIbsMunicipio;

            return this;
        }

        /// <summary>
        /// The reversal amounts are passed to every branch except ITransferenciaCredito. In most
        /// branches they follow the donation flag; IImunidade is the exception and places them
        /// before it.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarValorIbsASerEstornado(decimal valorIbsASerEstornado)
        {
            _valorIbsASerEstornado = valorIbsASerEstornado;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarValorCbsASerEstornado(decimal valorCbsASerEstornado)
        {
            _valorCbsASerEstornado = valorCbsASerEstornado;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarAnoMesCompetencia(DateTime anoMesCompetencia)
        {
            _anoMesCompetencia = anoMesCompetencia;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarValorIbsCompetencia(decimal valorIbsCompetencia)
        {
            _valorIbsCompetencia = valorIbsCompetencia;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarValorCbsCompetencia(decimal valorCbsCompetencia)
        {
            _valorCbsCompetencia = valorCbsCompetencia;

            return this;
        }

        /// <summary>
        /// Passed to every branch of Criar. Its position varies by branch, so check each
        /// constructor call when changing its meaning.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarIndicadorDeDoacao(bool indicadorDeDoacao)
        {
            _indicadorDeDoacao = indicadorDeDoacao;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarAnoMesApuracao(DateTime anoMesApuracao)
        {
            _anoMesApuracao = anoMesApuracao;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarTipoClassificacaoCalculoCreditoPresumido(TipoClassificacaoCalculoCreditoPresumido tipoClassificacaoCalculoCreditoPresumido)
        {
            _tipoClassificacaoCalculoCreditoPresumido = tipoClassificacaoCalculoCreditoPresumido;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado(decimal valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado)
        {
            _valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado = valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarValorIbsASerTransferido(decimal valorIbsASerTransferido)
        {
            _valorIbsASerTransferido = valorIbsASerTransferido;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarValorCbsASerTransferido(decimal valorCbsASerTransferido)
        {
            _valorCbsASerTransferido = valorCbsASerTransferido;

            return this;
        }

        /// <summary>
        /// The flag is only stored here. Whether a group object is also needed is not decided by
        /// the factory.
        /// </summary>
        public virtual PercentualReformaTributariaFactory SetarGerarGrupoOperacoesAreasIncentivadas(bool gerarGrupoOperacoesAreasIncentivadas)
        {
            _gerarGrupoOperacoesAreasIncentivadas = gerarGrupoOperacoesAreasIncentivadas;

            return this;
        }

        public virtual PercentualReformaTributariaFactory SetarGrupoOperacoesAreasIncentivadas(GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas)
        {
            _grupoOperacoesAreasIncentivadas = grupoOperacoesAreasIncentivadas;

            return this;
        }

        public virtual PercentualReformaTributaria Criar()
        {
            PercentualReformaTributaria percentual = null;

            HelperObject.ToDo(_situacaoTributaria, (ITributadoIntegralmente cst) => { percentual = new PercentualTributadoIntegralmente(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaIbs, _aliquotaCbs, _percentualIcmsProgressivo, _percentualCreditoPresumidoIbs, _percentualCreditoPresumidoCbs, _codigoCreditoPresumido, _aliquotaIbsMunicipio, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The uniform-rate branches here and on the next line take only the fields common to
            // every subtype. Those are the situation, reference, observation, classification,
            // donation flag, reversal amounts, incentive flag and group.
            HelperObject.ToDo(_situacaoTributaria, (ITributadoAliquotaUniforme cst) => { percentual = new PercentualTributadoAliquotaUniforme(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            HelperObject.ToDo(_situacaoTributaria, (ITributadoAliquotaUniformeReduzida cst) => { percentual = new PercentualTributadoAliquotaUniformeReduzida(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The reduced-rate branch is one of the two richest. It takes rates and reductions for
            // IBS and CBS and the presumed credit with its code. It then takes _percentualRegular,
            // followed by the municipal rate and municipal reduction.
            HelperObject.ToDo(_situacaoTributaria, (IAliquotaReduzida cst) => { percentual = new PercentualAliquotaReduzida(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaIbs, _aliquotaCbs, _percentualIcmsProgressivo, _percentualReducaoAliquotaIbs, _percentualReducaoAliquotaCbs, _percentualCreditoPresumidoIbs, _percentualCreditoPresumidoCbs, _codigoCreditoPresumido, _percentualRegular, _aliquotaIbsMunicipio, _percentualReducaoAliquotaIbsMunicipio, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // Unlike IReducaoBaseCalculo, this branch receives no base-reduction percentages. It
            // receives only the IBS and CBS rates and _percentualIcmsProgressivo.
            HelperObject.ToDo(_situacaoTributaria, (IReducaoAliquotaRedutorBaseCalculo cst) => { percentual = new PercentualReducaoAliquotaRedutorBaseCalculo(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaIbs, _aliquotaCbs, _percentualIcmsProgressivo, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            HelperObject.ToDo(_situacaoTributaria, (IAliquotaFixa cst) => { percentual = new PercentualAliquotaFixa(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaIbs, _aliquotaCbs, _percentualIcmsProgressivo, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The proportional fixed-rate branch, unlike IAliquotaFixa on the line above, takes no
            // rates. It takes only the common fields.
            HelperObject.ToDo(_situacaoTributaria, (IAliquotaFixaProporcional cst) => { percentual = new PercentualAliquotaFixaProporcional(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // Only this branch reads _percentualReducaoBaseCalculoIbs and
            // _percentualReducaoBaseCalculoCbs.
            HelperObject.ToDo(_situacaoTributaria, (IReducaoBaseCalculo cst) => { percentual = new PercentualReducaoBaseCalculo(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaIbs, _aliquotaCbs, _percentualIcmsProgressivo, _percentualReducaoBaseCalculoIbs, _percentualReducaoBaseCalculoCbs, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The exemption branch takes only the common fields, the same set as the uniform-rate
            // branches.
            HelperObject.ToDo(_situacaoTributaria, (IIsencao cst) => { percentual = new PercentualIsencao(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // In the IImunidade branch the reversal amounts come before _indicadorDeDoacao, the
            // reverse of most lines. Keep this order when editing, since the values share their
            // types and a swap would still compile.
            HelperObject.ToDo(_situacaoTributaria, (IImunidade cst) => { percentual = new PercentualImunidadeNaoIncidencia(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _percentualCreditoPresumidoIbs, _percentualCreditoPresumidoCbs, _codigoCreditoPresumido, _valorIbsASerEstornado, _valorCbsASerEstornado, _indicadorDeDoacao, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The deferral branch passes its arguments in three groups. The rates come first, then
            // the IBS and CBS deferrals, then the presumed credit and its code. Last come the
            // municipal rate and the municipal deferral.
            HelperObject.ToDo(_situacaoTributaria, (IDiferimento cst) => { percentual = new PercentualDiferimento(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaIbs, _aliquotaCbs, _percentualIcmsProgressivo, _percentualDiferimentoIbs, _percentualDiferimentoCbs, _percentualCreditoPresumidoIbs, _percentualCreditoPresumidoCbs, _codigoCreditoPresumido, _aliquotaIbsMunicipio, _percentualDiferimentoIbsMunicipio, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // This branch extends the IDiferimento argument list. After the municipal deferral it
            // appends the reductions in the order IBS, IBS municipal, CBS, which differs from the
            // setter order.
            HelperObject.ToDo(_situacaoTributaria, (IDiferimentoAliquotaReduzida cst) => { percentual = new PercentualDiferimentoAliquotaReduzida(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaIbs, _aliquotaCbs, _percentualIcmsProgressivo, _percentualDiferimentoIbs, _percentualDiferimentoCbs, _percentualCreditoPresumidoIbs, _percentualCreditoPresumidoCbs, _codigoCreditoPresumido, _aliquotaIbsMunicipio, _percentualDiferimentoIbsMunicipio, _percentualReducaoAliquotaIbs, _percentualReducaoAliquotaIbsMunicipio, _percentualReducaoAliquotaCbs, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The suspension branch takes _percentualRegular and the municipal rate. It also takes
            // the ad rem IBS and CBS rates, placed after the reversal amounts.
            HelperObject.ToDo(_situacaoTributaria, (ISuspensao cst) => { percentual = new PercentualSuspensao(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaIbs, _aliquotaCbs, _percentualIcmsProgressivo, _percentualCreditoPresumidoIbs, _percentualCreditoPresumidoCbs, _codigoCreditoPresumido, _percentualRegular, _aliquotaIbsMunicipio, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _aliquotaAdRemIbs, _aliquotaAdRemCbs, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The monophasic branch takes no percentage rate or _percentualIcmsProgressivo. It
            // uses only the ad rem, retention and monophasic deferral fields.
            HelperObject.ToDo(_situacaoTributaria, (ITributadoMonofasica cst) => { percentual = new PercentualTributadoMonofasico(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaAdRemIbs, _aliquotaAdRemCbs, _aliquotaAdRemSujeitoRetencaoIbs, _aliquotaAdRemSujeitoRetencaoCbs, _aliquotaAdRemIbsRetidoAnteriormente, _aliquotaAdRemCbsRetidoAnteriormente, _percentualDiferimentoImpostoMonofasicoIbs, _percentualDiferimentoImpostoMonofasicoCbs, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The credit-transfer branch is the only one that receives the transfer amounts. It
            // does not receive the reversal amounts.
            HelperObject.ToDo(_situacaoTributaria, (ITransferenciaCredito cst) => { percentual = new PercentualTransferenciaCredito(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _indicadorDeDoacao, _valorIbsASerTransferido, _valorCbsASerTransferido, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // This branch takes the usual rate and presumed-credit fields. It adds the assessment
            // month, the calculation classification type and the presumed-credit value computed on
            // the assessed balance.
            HelperObject.ToDo(_situacaoTributaria, (IAjusteIbsNaZfm cst) => { percentual = new PercentualAjusteIbsNaZfm(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _aliquotaIbs, _aliquotaCbs, _percentualIcmsProgressivo, _percentualCreditoPresumidoIbs, _percentualCreditoPresumidoCbs, _codigoCreditoPresumido, _indicadorDeDoacao, _anoMesApuracao, _tipoClassificacaoCalculoCreditoPresumido, _valorCreditoPresumidoCalculadoSobreSaldoDevedorApurado, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The adjustment branch takes the competence month and the IBS and CBS competence
            // values, and no rates.
            HelperObject.ToDo(_situacaoTributaria, (IAjuste cst) => { percentual = new PercentualAjuste(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _anoMesCompetencia, _valorIbsCompetencia, _valorCbsCompetencia, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The specific-regime branch takes only the common fields.
            HelperObject.ToDo(_situacaoTributaria, (ITributacaoRegimeEspecifico cst) => { percentual = new PercentualTributadoDeclaracaoRegimeEspecifico(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });
            // The base-exclusion branch also takes only the common fields. It runs last, so it
            // wins over any earlier line that also assigned percentual.
            HelperObject.ToDo(_situacaoTributaria, (IExclusaoBaseCalculo cst) => { percentual = new PercentualExclusaoBaseCalculo(cst, _operacaoFiscalReferencia, _observacao, _classificoTributaria, _indicadorDeDoacao, _valorIbsASerEstornado, _valorCbsASerEstornado, _gerarGrupoOperacoesAreasIncentivadas, _grupoOperacoesAreasIncentivadas); });

            // This value is null when none of the lambdas above ran.
            return percentual;
        }
    }
}
