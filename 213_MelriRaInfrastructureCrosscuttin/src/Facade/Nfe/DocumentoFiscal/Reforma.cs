/*
 * Builds several fiscal document groups, each wrapped in a facade that creates its group object
 * once, in the constructor, from the values passed in, and returns it through a generic Obter
 * method. Every facade has a fluent factory. The factory stores values in private fields through
 * Setar methods, each of which returns the factory itself so calls can be chained. Criar then
 * passes those fields positionally to the facade constructor. Setters can be called in any order
 * or skipped, and a skipped value reaches the group as its field default: zero for numbers and
 * null for strings. Obter uses an as-cast, so asking for a type the wrapped group does not convert
 * to returns null instead of throwing.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZF01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Holds one gALCZFMCBS group, built in the constructor; each Obter call returns it cast to the
    /// requested type.
    /// </summary>
    public class gALCZFMCBSFacade : IgALCZFMCBSFacade
    {
        /// <summary>
        /// Assigned only in the constructor; being readonly, the reference cannot be replaced
        /// later.
        /// </summary>
        private readonly gALCZFMCBS _gALCZFMCBSFacade;

        /// <summary>
        /// Copies the four arguments into the group without checks: percentualReducaoAliquota lands
        /// in pAliqEfetRegCBS and valorEfetivo in vTribRegCBS, so positional callers must keep this
        /// parameter order.
        /// </summary>
        public gALCZFMCBSFacade(int tipoAplicacaoAliquota,
            string numeroProcessoSuframa,
            decimal percentualReducaoAliquota,
            decimal valorEfetivo)
        {
            _gALCZFMCBSFacade = new gALCZFMCBS
            {
                tpALCZFMCBS = tipoAplicacaoAliquota,
                nProcSuframa = numeroProcessoSuframa,
                pAliqEfetRegCBS = percentualReducaoAliquota,
                vTribRegCBS = valorEfetivo
            };
        }

        /// <summary>
        /// The type parameter is named IgALCZFMCBS but is an ordinary generic parameter, not the
        /// interface of that name; any class type is accepted, and the as-cast gives null when the
        /// group cannot be converted to it.
        /// </summary>
        public IgALCZFMCBS Obter<IgALCZFMCBS>() where IgALCZFMCBS : class
        {
            return _gALCZFMCBSFacade as IgALCZFMCBS;
        }
    }

    /// <summary>
    /// Holds one gRed group with the two percentages given to the constructor.
    /// </summary>
    public class gRedFacade : IgRedFacade
    {
        private readonly gRed _gRed;

        /// <summary>
        /// Maps percentualReducaoAliquota to pRedAliq and percentualEfetivoIbs to pAliqEfet; no
        /// relation between the two is computed or checked here.
        /// </summary>
        public gRedFacade(decimal percentualReducaoAliquota,
            decimal percentualEfetivoIbs)
        {
            _gRed = new gRed
            {
                pRedAliq = percentualReducaoAliquota,
                pAliqEfet = percentualEfetivoIbs
            };
        }

        /// <summary>
        /// Returns the group through an as-cast, so the result is null if TgRed is not a type the
        /// group converts to.
        /// </summary>
        public TgRed Obter<TgRed>() where TgRed : class
        {
            return _gRed as TgRed;
        }
    }

    /// <summary>
    /// Fluent builder for gALCZFMCBSFacade; a setter called twice keeps the last value, and Criar
    /// may be called repeatedly, each call building a new facade from the values held at that
    /// moment.
    /// </summary>
    public class gALCZFMCBSFacadeFactory
    {
        private int _tipoAplicacaoAliquota;
        private string _numeroProcessoSuframa;
        /// <summary>
        /// Passed to the constructor's percentualReducaoAliquota parameter, so this value ends up
        /// in pAliqEfetRegCBS.
        /// </summary>
        private decimal _percentualAliquotaEfetiva;
        private decimal _valorEfetivo;

        public gALCZFMCBSFacadeFactory SetarTipoAplicacaoAliquota(int tipoAplicacaoAliquota)
        {
            _tipoAplicacaoAliquota = tipoAplicacaoAliquota;
            return this;
        }

        public gALCZFMCBSFacadeFactory SetarNumeroProcessoSuframa(string numeroProcessoSuframa)
        {
            _numeroProcessoSuframa = numeroProcessoSuframa;
            return this;
        }

        public gALCZFMCBSFacadeFactory SetarPercentualAliquotaEfetiva(decimal percentualAliquotaEfetiva)
        {
            _percentualAliquotaEfetiva = percentualAliquotaEfetiva;
            return this;
        }

        public gALCZFMCBSFacadeFactory SetarValorEfetivo(decimal valorEfetivo)
        {
            _valorEfetivo = valorEfetivo;
            return this;
        }

        /// <summary>
        /// Example: SetarTipoAplicacaoAliquota(1).SetarValorEfetivo(10m).Criar() yields tpALCZFMCBS
        /// 1, vTribRegCBS 10, pAliqEfetRegCBS 0 and nProcSuframa null, because the other two
        /// setters were never called.
        /// </summary>
        public IgALCZFMCBSFacade Criar()
        {
            return new gALCZFMCBSFacade(_tipoAplicacaoAliquota,
                _numeroProcessoSuframa,
                _percentualAliquotaEfetiva,
                _valorEfetivo);
        }
    }

    /// <summary>
    /// Fluent builder for gRedFacade; both percentages start at zero until set.
    /// </summary>
    public class gRedFacadeFactory
    {
        private decimal _percentualReducaoAliquota;
        private decimal _percentualEfetivo;

        public gRedFacadeFactory SetarPercentualReducaoAliquota(decimal percentualReducaoAliquota)
        {
            _percentualReducaoAliquota = percentualReducaoAliquota;
            return this;
        }

        public gRedFacadeFactory SetarPercentualEfetivo(decimal percentualEfetivoIbs)
        {
            _percentualEfetivo = percentualEfetivoIbs;
            return this;
        }

        /// <summary>
        /// Example: SetarPercentualReducaoAliquota(60m).Criar() gives pRedAliq 60 and pAliqEfet 0;
        /// the effective rate is not derived from the reduction anywhere in this builder.
        /// </summary>
        public IgRedFacade Criar()
        {
            return new gRedFacade(_percentualReducaoAliquota,
                                  _percentualEfetivo);
        }
    }

    /// <summary>
    /// Holds one gTransfCred group carrying an IBS and a CBS amount.
    /// </summary>
    public class gTransfCredFacade : IgTransfCredFacade
    {
        private readonly gTransfCred _gTransfCred;

        /// <summary>
        /// The two amounts go straight into vIBS and vCBS as given; nothing is summed or rounded.
        /// </summary>
        public gTransfCredFacade(decimal valorIbsASerTranserido,
            decimal valorCbsASerTranserido)
        {
            _gTransfCred = new gTransfCred
            {
                vIBS = valorIbsASerTranserido,
                vCBS = valorCbsASerTranserido
            };
        }

        public TgTransfCred Obter<TgTransfCred>() where TgTransfCred : class
        {
            return _gTransfCred as TgTransfCred;
        }
    }

    /// <summary>
    /// Fluent builder for gTransfCredFacade; an amount never set is passed on as zero.
    /// </summary>
    public class gTransfCredFacadeFactory
    {
        private decimal _valorIbsASerTranserido;
        private decimal _valorCbsASerTranserido;

        public gTransfCredFacadeFactory SetarValorIbsASerTranserido(decimal valorIbsASerTranserido)
        {
            _valorIbsASerTranserido = valorIbsASerTranserido;
            return this;
        }

        public gTransfCredFacadeFactory SetarValorCbsASerTranserido(decimal valorCbsASerTranserido)
        {
            _valorCbsASerTranserido = valorCbsASerTranserido;
            return this;
        }

        public IgTransfCredFacade Criar()
        {
            return new gTransfCredFacade(_valorIbsASerTranserido,
                _valorCbsASerTranserido);
        }
    }

    /// <summary>
    /// Holds one gTribCompraGov group made of three rate and amount pairs: state IBS, municipal IBS
    /// and CBS.
    /// </summary>
    public class gTribCompraGovFacade : IgTribCompraGovFacade
    {
        private readonly gTribCompraGov _gTribCompraGov;

        /// <summary>
        /// Arguments arrive as rate/amount pairs in the order state IBS, municipal IBS, CBS; each
        /// amount is stored as passed and is not recomputed from its rate.
        /// </summary>
        public gTribCompraGovFacade(decimal percentualIbsCompetenciaEstado,
            decimal valorIbsUfCalculado,
            decimal percentualIbsCompetenciaMunicipio,
            decimal valorIbsCompetenciaMunicipio,
            decimal percentualCbs,
            decimal valorCbs)
        {
            _gTribCompraGov = new gTribCompraGov
            {
                pAliqIBSUF = percentualIbsCompetenciaEstado,
                vTribIBSUF = valorIbsUfCalculado,
                pAliqIBSMun = percentualIbsCompetenciaMunicipio,
                vTribIBSMun = valorIbsCompetenciaMunicipio,
                pAliqCBS = percentualCbs,
                vTribCBS = valorCbs
            };
        }

        public TgTribCompraGov Obter<TgTribCompraGov>() where TgTribCompraGov : class
        {
            return _gTribCompraGov as TgTribCompraGov;
        }
    }

    /// <summary>
    /// Fluent builder for gTribCompraGovFacade; each of the six values defaults to zero if its
    /// setter is skipped.
    /// </summary>
    public class gTribCompraGovFacadeFactory
    {
        private decimal _percentualIbsCompetenciaEstado;
        private decimal _valorIbsUfCalculado;
        private decimal _percentualIbsCompetenciaMunicipio;
        private decimal _valorIbsCompetenciaMunicipio;
        private decimal _percentualCbs;
        private decimal _valorCbs;

        public gTribCompraGovFacadeFactory SetarPercentualIbsCompetenciaEstado(decimal percentualIbsCompetenciaEstado)
        {
            _percentualIbsCompetenciaEstado = percentualIbsCompetenciaEstado;
            return this;
        }

        public gTribCompraGovFacadeFactory SetarValorIbsUfCalculado(decimal valorIbsUfCalculado)
        {
            _valorIbsUfCalculado = valorIbsUfCalculado;
            return this;
        }

        public gTribCompraGovFacadeFactory SetarPercentualIbsCompetenciaMunicipio(decimal percentualIbsCompetenciaMunicipio)
        {
            _percentualIbsCompetenciaMunicipio = percentualIbsCompetenciaMunicipio;
            return this;
        }

        public gTribCompraGovFacadeFactory SetarValorIbsCompetenciaMunicipio(decimal valorIbsCompetenciaMunicipio)
        {
            _valorIbsCompetenciaMunicipio = valorIbsCompetenciaMunicipio;
            return this;
        }

        public gTribCompraGovFacadeFactory SetarPercentualCbs(decimal percentualCbs)
        {
            _percentualCbs = percentualCbs;
            return this;
        }

        public gTribCompraGovFacadeFactory SetarValorCbs(decimal valorCbs)
        {
            _valorCbs = valorCbs;
            return this;
        }

        /// <summary>
        /// Passes the fields in the constructor's pair order; swapping two decimals here would
        /// compile but put a rate in an amount slot.
        /// </summary>
        public IgTribCompraGovFacade Criar()
        {
            return new gTribCompraGovFacade(_percentualIbsCompetenciaEstado,
                _valorIbsUfCalculado,
                _percentualIbsCompetenciaMunicipio,
                _valorIbsCompetenciaMunicipio,
                _percentualCbs,
                _valorCbs);
        }
    }

    /// <summary>
    /// Holds one gTribRegular group: two integer codes followed by three effective-rate and amount
    /// pairs for state IBS, municipal IBS and CBS.
    /// </summary>
    public class gTribRegularFacade : IgTribRegularFacade
    {
        private readonly gTribRegular _gTribRegular;

        /// <summary>
        /// The codes are ints, so any leading zeros a code may have are not kept; the decimals are
        /// copied into the group unchanged.
        /// </summary>
        public gTribRegularFacade(int codigoSituacaoTributaria,
            int codigoClassificacaoTributaria,
            decimal percentualIbsUf,
            decimal valorIbsUf,
            decimal percentualIbsMunicipio,
            decimal valorIbsMunicipio,
            decimal percentualCbs,
            decimal valorCbs)
        {
            _gTribRegular = new gTribRegular
            {
                CSTReg = codigoSituacaoTributaria,
                cClassTribReg = codigoClassificacaoTributaria,
                pAliqEfetRegIBSUF = percentualIbsUf,
                vTribRegIBSUF = valorIbsUf,
                pAliqEfetRegIBSMun = percentualIbsMunicipio,
                vTribRegIBSMun = valorIbsMunicipio,
                pAliqEfetRegCBS = percentualCbs,
                vTribRegCBS = valorCbs
            };
        }

        public TgTribRegular Obter<TgTribRegular>() where TgTribRegular : class
        {
            return _gTribRegular as TgTribRegular;
        }
    }

    /// <summary>
    /// Fluent builder for gTribRegularFacade; codes left unset reach CSTReg and cClassTribReg as 0.
    /// </summary>
    public class gTribRegularFacadeFactory
    {
        private int _codigoSituacaoTributaria;
        private int _codigoClassificacaoTributaria;
        private decimal _percentualIbsUf;
        private decimal _valorIbsUf;
        private decimal _percentualIbsMunicipio;
        private decimal _valorIbsMunicipio;
        private decimal _percentualCbs;
        private decimal _valorCbs;

        public gTribRegularFacadeFactory SetarCodigoSituacaoTributaria(int codigoSituacaoTributaria)
        {
            _codigoSituacaoTributaria = codigoSituacaoTributaria;
            return this;
        }

        public gTribRegularFacadeFactory SetarCodigoClassificacaoTributaria(int codigoClassificacaoTributaria)
        {
            _codigoClassificacaoTributaria = codigoClassificacaoTributaria;
            return this;
        }

        public gTribRegularFacadeFactory SetarPercentualIbsUf(decimal percentualIbsUf)
        {
            _percentualIbsUf = percentualIbsUf;
            return this;
        }

        public gTribRegularFacadeFactory SetarValorIbsUf(decimal valorIbsUf)
        {
            _valorIbsUf = valorIbsUf;
            return this;
        }

        public gTribRegularFacadeFactory SetarPercentualIbsMunicipio(decimal percentualIbsMunicipio)
        {
            _percentualIbsMunicipio = percentualIbsMunicipio;
            return this;
        }

        public gTribRegularFacadeFactory SetarValorIbsMunicipio(decimal valorIbsMunicipio)
        {
            _valorIbsMunicipio = valorIbsMunicipio;
            return this;
        }

        public gTribRegularFacadeFactory SetarPercentualCbs(decimal percentualCbs)
        {
            _percentualCbs = percentualCbs;
            return this;
        }

        public gTribRegularFacadeFactory SetarValorCbs(decimal valorCbs)
        {
            _valorCbs = valorCbs;
            return this;
        }

        /// <summary>
        /// Creates a new facade on each call, so later setter calls do not affect facades already
        /// returned.
        /// </summary>
        public IgTribRegularFacade Criar()
        {
            return new gTribRegularFacade(_codigoSituacaoTributaria,
                _codigoClassificacaoTributaria,
                _percentualIbsUf,
                _valorIbsUf,
                _percentualIbsMunicipio,
                _valorIbsMunicipio,
                _percentualCbs,
                _valorCbs);
        }
    }

    /// <summary>
    /// Fluent builder for GuiaTransitoFacade holding guide type, issuing UF, series and number.
    /// </summary>
    public class GuiaTransitoFacadeFactory
    {
        private int _tipoGuia;
        private string _ufEmissao;
        private string _serieGuia;
        private int _numeroGuia;
        public GuiaTransitoFacadeFactory SetarTipoGuia(int tipoGuia)
        {
            _tipoGuia = tipoGuia;
            return this;
        }
        public GuiaTransitoFacadeFactory SetarUfEmissao(string ufEmissao)
        {
            _ufEmissao = ufEmissao;
            return this;
        }
        public GuiaTransitoFacadeFactory SetarSerieGuia(string serieGuia)
        {
            _serieGuia = serieGuia;
            return this;
        }
        public GuiaTransitoFacadeFactory SetarNumeroGuia(int numeroGuia)
        {
            _numeroGuia = numeroGuia;
            return this;
        }

        /// <summary>
        /// Example: calling only SetarNumeroGuia(15) gives nGuia 15, tpGuia 0, and null UFGuia and
        /// serieGuia.
        /// </summary>
        public IGuiaTransitoFacade Criar()
        {
            return new GuiaTransitoFacade(_tipoGuia, _ufEmissao, _serieGuia, _numeroGuia);
        }
    }
    /// <summary>
    /// Fluent builder for DefensivoFacade; both strings stay null unless set.
    /// </summary>
    public class DefensivoFacadeFactory
    {
        private string _nReceituario;
        private string _cpfResponsavelTecnico;

        public DefensivoFacadeFactory SetarReceituario(string nReceituario)
        {
            _nReceituario = nReceituario;
            return this;
        }
        public DefensivoFacadeFactory SetarCpfResponsavelTecnico(string cpfResponsavelTecnico)
        {
            _cpfResponsavelTecnico = cpfResponsavelTecnico;
            return this;
        }

        public IDefensivoFacade Criar()
        {
            return new DefensivoFacade(_nReceituario, _cpfResponsavelTecnico);
        }
    }
    /// <summary>
    /// Holds one GuiaTransito group built from the four constructor arguments, which map one-to-one
    /// onto its properties.
    /// </summary>
    public class GuiaTransitoFacade : IGuiaTransitoFacade
    {
        private readonly GuiaTransito _guiaTransito;
        public GuiaTransitoFacade(int tpGuia, string UFGuia, string serieGuia, int nGuia)
        {
            _guiaTransito = new GuiaTransito
            {
                tpGuia = tpGuia,
                UFGuia = UFGuia,
                serieGuia = serieGuia,
                nGuia = nGuia
            };
        }
        /// <summary>
        /// As-cast of the stored group; null when TGuia is not a type it converts to.
        /// </summary>
        public TGuia Obter<TGuia>() where TGuia : class
        {
            return _guiaTransito as TGuia;
        }
    }
    /// <summary>
    /// Holds one Defensivo group with the receituario number and the technical officer's CPF.
    /// </summary>
    public class DefensivoFacade : IDefensivoFacade
    {
        private readonly Defensivo _defensivo;

        /// <summary>
        /// Stores both strings as passed; CPFRespTec is not validated or formatted here.
        /// </summary>
        public DefensivoFacade(string nReceituario, string CPFRespTec)
        {
            _defensivo = new Defensivo
            {
                nReceituario = nReceituario,
                CPFRespTec = CPFRespTec
            };
        }
        public TDef Obter<TDef>() where TDef : class
        {
            return _defensivo as TDef;
        }
    }
}
