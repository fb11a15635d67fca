/*
 * Collects identification data for an electronic fiscal document through chained setters, then
 * builds one of two identification facades from it. Each Setar method stores one value in a
 * private field and returns the same instance, so calls can be chained and a later call overwrites
 * an earlier one. Criar reads every field as it stands at that moment and passes it to the
 * constructor of either IdeNfeFacade or IdeNfceFacade. Fields that were never set reach the
 * constructor with their default values: 0 for numbers, null for strings and references, and
 * default(DateTime) for dates. The builder does no validation.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IdeFacadeFactory
    {
        /// <summary>
        /// Chooses the product type in Criar. Its default is false, so a builder that never calls
        /// SetarTipoNfe(true) produces an IdeNfceFacade.
        /// </summary>
        private bool _tipoNfe;
        private int _codigoUF;
        private string _naturezaOperacao;
        private string _modelo;
        private int _serie;
        private long _numero;
        private DateTime _dataHoraEmissao;
        private int _tipoNotaFiscal;
        /// <summary>
        /// Kept as a plain int and widened to the facades' int? parameter, so the facades never
        /// receive null from this builder.
        /// </summary>
        private int _indicadorDestino;
        private int _codigoMunicipio;
        /// <summary>
        /// Holds only what SetarCodigoMunicipioIbs kept, which depends on
        /// _indicadorPresencaComprador when that setter ran.
        /// </summary>
        private int _codigoMunicipioIbs;
        private int _tipoImpresso;
        private int _tipoEmissao;
        private int _tipoAmbiente;
        private int _finalidadeNfe;
        private TipoNotaCredito _tipoNotaCredito;
        private TipoNotaDebito _tipoNotaDebito;
        private int _indicadorOperacaoConsumidor;
        /// <summary>
        /// Also read by SetarCodigoMunicipioIbs as well as passed to the facade, which is why the
        /// order of those two setters matters.
        /// </summary>
        private int _indicadorPresencaComprador;
        private int _processoEmissaoNfe;
        private DateTime _dataHoraContingencia;
        private string _justificativa;
        private string _codigoNotaFiscal;
        private string _digitoVerificador;
        /// <summary>
        /// This field, _nFrefBaseFacade and _dataPrevisaoEntrega reach only the IdeNfeFacade
        /// constructor. The IdeNfceFacade branch of Criar ignores them.
        /// </summary>
        private DateTime _dataHoraSaidaEntrada;
        private INFrefFacade _nFrefBaseFacade;
        private IndicadorIntermediador _indicadorIntermediador;
        private bool _vendaOrgaoGovernamental;
        private OrgaoGovernamental _orgaoGovernamental;
        private decimal _percentualReducaoAliquota;
        private TipoOperacaoEnteGovernamental _tipoOperacaoEnteGovernamental;
        private DateTime _dataPrevisaoEntrega;
        private string _chaveAcessoDocumentoAnteriorGovernamental;
        private int _indicadorLocalOperacao;

        public IdeFacadeFactory SetarTipoNfe(bool tipoNfe)
        {
            _tipoNfe = tipoNfe;
            return this;
        }

        public IdeFacadeFactory SetarCodigoUF(int codigoUF)
        {
            _codigoUF = codigoUF;
            return this;
        }

        public IdeFacadeFactory SetarNaturezaOperacao(string naturezaOperacao)
        {
            // The string passes through HelperString.LimparEspacos before it is stored. The model,
            // access code and check digit setters do the same.
            _naturezaOperacao = HelperString.LimparEspacos(naturezaOperacao);
            return this;
        }

        public IdeFacadeFactory SetarModelo(string modelo)
        {
            _modelo = HelperString.LimparEspacos(modelo);
            return this;
        }

        public IdeFacadeFactory SetarSerie(int serie)
        {
            _serie = serie;
            return this;
        }

        public IdeFacadeFactory SetarNumero(long numero)
        {
            _numero = numero;
            return this;
        }

        public IdeFacadeFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            _dataHoraEmissao = dataHoraEmissao;
            return this;
        }

        public IdeFacadeFactory SetarTipoNotaFiscal(int tipoNotaFiscal)
        {
            _tipoNotaFiscal = tipoNotaFiscal;
            return this;
        }

        public IdeFacadeFactory SetarIndicadorDestino(int indicadorDestino)
        {
            _indicadorDestino = indicadorDestino;
            return this;
        }

        public IdeFacadeFactory SetarCodigoMunicipio(int codigoMunicipio)
        {
            _codigoMunicipio = codigoMunicipio;
            return this;
        }

        /// <summary>
        /// Keeps the given code only if the presence indicator is already 5 when this runs.
        /// Otherwise it stores 0. For example, SetarIndicadorPresencaComprador(5) then
        /// SetarCodigoMunicipioIbs(n) keeps n, but the reverse order stores 0. Changing the
        /// presence indicator later does not recompute this field.
        /// </summary>
        public IdeFacadeFactory SetarCodigoMunicipioIbs(int codigoMunicipioIbs)
        {
            this._codigoMunicipioIbs = _indicadorPresencaComprador == 5 ? codigoMunicipioIbs : 0;
            return this;
        }

        public IdeFacadeFactory SetarTipoImpresso(int tipoImpresso)
        {
            _tipoImpresso = tipoImpresso;
            return this;
        }

        public IdeFacadeFactory SetarTipoEmissao(int tipoEmissao)
        {
            _tipoEmissao = tipoEmissao;
            return this;
        }

        public IdeFacadeFactory SetarTipoAmbiente(int tipoAmbiente)
        {
            _tipoAmbiente = tipoAmbiente;
            return this;
        }

        public IdeFacadeFactory SetarFinalidadeNfe(int finalidadeNfe)
        {
            _finalidadeNfe = finalidadeNfe;
            return this;
        }

        public IdeFacadeFactory SetarTipoNotaCredito(TipoNotaCredito tipoNotaCredito)
        {
            _tipoNotaCredito = tipoNotaCredito;
            return this;
        }

        public IdeFacadeFactory SetarTipoNotaDebito(TipoNotaDebito tipoNotaDebito)
        {
            _tipoNotaDebito = tipoNotaDebito;
            return this;
        }

        public IdeFacadeFactory SetarIndicadorOperacaoConsumidor(int indicadorOperacaoConsumidor)
        {
            _indicadorOperacaoConsumidor = indicadorOperacaoConsumidor;
            return this;
        }

        public IdeFacadeFactory SetarIndicadorPresencaComprador(int indicadorPresencaComprador)
        {
            _indicadorPresencaComprador = indicadorPresencaComprador;
            return this;
        }

        public IdeFacadeFactory SetarProcessoEmissaoNfe(int processoEmissaoNfe)
        {
            _processoEmissaoNfe = processoEmissaoNfe;
            return this;
        }

        public IdeFacadeFactory SetarDataHoraContingencia(DateTime dataHoraContingencia)
        {
            _dataHoraContingencia = dataHoraContingencia;
            return this;
        }

        public IdeFacadeFactory SetarJustificativa(string justificativa)
        {
            // Cleaned in two steps: spaces first through LimparEspacos, then accents through
            // RemoverAcentos with its flag set to false. It is the only setter here that applies
            // RemoverAcentos.
            _justificativa = HelperString.RemoverAcentos(HelperString.LimparEspacos(justificativa), false);
            return this;
        }

        public IdeFacadeFactory SetarCodigoNotaFiscal(string codigoNotaFiscal)
        {
            _codigoNotaFiscal = HelperString.LimparEspacos(codigoNotaFiscal);
            return this;
        }

        public IdeFacadeFactory SetarDigitoVerificador(string digitoVerificador)
        {
            _digitoVerificador = HelperString.LimparEspacos(digitoVerificador);
            return this;
        }

        public IdeFacadeFactory SetarDataHoraSaidaEntrada(DateTime dataHoraSaidaEntrada)
        {
            _dataHoraSaidaEntrada = dataHoraSaidaEntrada;
            return this;
        }

        public IdeFacadeFactory SetarNFRefBaseFacade(INFrefFacade nFrefBaseFacade)
        {
            _nFrefBaseFacade = nFrefBaseFacade;
            return this;
        }

        public IdeFacadeFactory SetarIndicadorIntermediador(IndicadorIntermediador indicadorIntermediador)
        {
            _indicadorIntermediador = indicadorIntermediador;
            return this;
        }

        public IdeFacadeFactory SetarVendaOrgaoGovernamental(bool vendaOrgaoGovernamental)
        {
            _vendaOrgaoGovernamental = vendaOrgaoGovernamental;
            return this;
        }

        public IdeFacadeFactory SetarOrgaoGovernamental(OrgaoGovernamental orgaoGovernamental)
        {
            _orgaoGovernamental = orgaoGovernamental;
            return this;
        }

        public IdeFacadeFactory SetarPercentualReducaoAliquota(decimal percentualReducaoAliquota)
        {
            _percentualReducaoAliquota = percentualReducaoAliquota;
            return this;
        }

        public IdeFacadeFactory SetarTipoOperacaoEnteGovernamental(TipoOperacaoEnteGovernamental tipoOperacaoEnteGovernamental)
        {
            _tipoOperacaoEnteGovernamental = tipoOperacaoEnteGovernamental;
            return this;
        }

        public IdeFacadeFactory SetarDataPrevisaoEntrega(DateTime dataPrevisaoEntrega)
        {
            _dataPrevisaoEntrega = dataPrevisaoEntrega;
            return this;
        }

        public IdeFacadeFactory SetarChaveAcessoDocumentoAnteriorGovernamental(string chaveAcessoDocumentoAnteriorGovernamental)
        {
            // Stored exactly as given, without the LimparEspacos pass that the other string
            // setters apply.
            _chaveAcessoDocumentoAnteriorGovernamental = chaveAcessoDocumentoAnteriorGovernamental;
            return this;
        }

        public IdeFacadeFactory SetarIndicadorLocalOperacao(int indicadorLocalOperacao)
        {
            _indicadorLocalOperacao = indicadorLocalOperacao;
            return this;
        }

        /// <summary>
        /// Builds a new facade on each call from the current field values, so one builder can
        /// produce several facades. Later setter calls do not affect facades built earlier.
        /// </summary>
        public IIdeBaseFacade Criar()
        {
            // When true, the arguments go to IdeNfeFacade, which takes three extra values:
            // exit/entry date, referenced-document facade and expected delivery date. When false,
            // IdeNfceFacade receives the same values without those three, in the same relative
            // order.
            return _tipoNfe
                ? new IdeNfeFacade(_codigoUF, _naturezaOperacao, _modelo, _serie, _numero, _dataHoraEmissao, _tipoNotaFiscal, _indicadorDestino, _codigoMunicipio, _codigoMunicipioIbs, _tipoImpresso, _tipoEmissao, _tipoAmbiente, _finalidadeNfe, _tipoNotaCredito, _tipoNotaDebito, _indicadorOperacaoConsumidor, _indicadorPresencaComprador, _processoEmissaoNfe, _dataHoraContingencia, _justificativa, _codigoNotaFiscal, _digitoVerificador, _dataHoraSaidaEntrada, _nFrefBaseFacade, _indicadorIntermediador, _vendaOrgaoGovernamental, _orgaoGovernamental, _percentualReducaoAliquota, _tipoOperacaoEnteGovernamental, _dataPrevisaoEntrega, _chaveAcessoDocumentoAnteriorGovernamental, _indicadorLocalOperacao)
                : new IdeNfceFacade(_codigoUF, _naturezaOperacao, _modelo, _serie, _numero, _dataHoraEmissao, _tipoNotaFiscal, _indicadorDestino,_codigoMunicipio, _codigoMunicipioIbs, _tipoImpresso, _tipoEmissao, _tipoAmbiente, _finalidadeNfe, _tipoNotaCredito, _tipoNotaDebito, _indicadorOperacaoConsumidor, _indicadorPresencaComprador, _processoEmissaoNfe, _dataHoraContingencia, _justificativa, _codigoNotaFiscal, _digitoVerificador, _indicadorIntermediador, _vendaOrgaoGovernamental, _orgaoGovernamental, _percentualReducaoAliquota, _tipoOperacaoEnteGovernamental, _chaveAcessoDocumentoAnteriorGovernamental, _indicadorLocalOperacao);
        }
    }
}
