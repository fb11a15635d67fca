/*
 * Builds one fixed-layout "NVC" text record from a sales document's header values. Callers start
 * from the empty instance returned by Criar and chain ComX calls. Each call writes one value onto
 * the current object and, in every case but ComUfParticipante, returns a fresh copy made by Build.
 * ObterLinha then reads the public properties in a set order, formats each to a set width and
 * joins them into one line. When the document's situation is cancelled, most monetary and
 * descriptive properties return empty text, so a cancelled note produces a line with those fields
 * blank. The child collections are stored, but only Pnc feeds into the line, through the Frete and
 * Seguro sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
    /// <summary>
    /// Implements IRegistro, so it exposes a Tipo code and an ObterLinha method that yields the
    /// record's text. Header values live partly in private fields, whose public getters format
    /// them, and partly in auto-properties that ObterLinha reads directly.
    /// </summary>
    public class Nvc : IRegistro
    {
        /// <summary>
        /// Read only by Especie, which passes it to HelperEspecies.ObterEspecie.
        /// </summary>
        private TipoMovimentacao _tipoMovimentacao;

        /// <summary>
        /// The single input that decides _cancelado, so changing it switches most output properties
        /// between their formatted value and empty text.
        /// </summary>
        private SituacaoDocumento _situacaoDocumento;
        private DateTime _dataSaida;
        private decimal _totalProdutos;
        private decimal _totalDescontoGlobal;
        private int _quantidadeItensProdutos;
        private TipoFatura _fatura;
        private decimal _receitaTributavelCofins;
        private decimal _receitaTributavelPis;
        private decimal _receitaTributavelCsl1;
        private decimal _receitaTributavelCsl2;
        private decimal _receitaTributavelIrpj1;
        private decimal _receitaTributavelIrpj2;
        private decimal _receitaTributavelIrpj3;
        private decimal _receitaTributavelIrpj4;
        private string _observacao;
        private decimal _valorTotal;
        private int _indicadorPresenca;
        private decimal _totalServicoIss;
        private bool _issRetido;
        private decimal _cofinsRetidoFonte;
        private decimal _pisRetidoFonte;
        private decimal _cslRetidoFonte;
        private decimal _irpjRetidoFonte;
        private decimal _inssRetidoFonte;
        private string _servico;

        /// <summary>
        /// True only for the Cancelado and CanceladoExtemporaneo situations. For example, a
        /// document set to Cancelado makes TotalProdutos return "" and DataSaida return
        /// DateTime.MinValue, whatever totals were set.
        /// </summary>
        private bool _cancelado
        {
            get
            {
                return _situacaoDocumento == Types.SituacaoDocumento.Cancelado || _situacaoDocumento == Types.SituacaoDocumento.CanceladoExtemporaneo;
            }
        }

        /// <summary>
        /// Emitted only when CodigoParticipante's state and cancellation checks pass; otherwise the
        /// stored number is ignored.
        /// </summary>
        private int _codigoParticipante;

        /// <summary>
        /// Compared as an exact, case-sensitive string against "DF", "MA" and "RS" in
        /// CodigoParticipante.
        /// </summary>
        private string _ufParticipante;

        /// <summary>
        /// Reached only through Criar, so every field starts at its type default: zero decimals,
        /// null strings and collections, default dates and enums.
        /// </summary>
        private Nvc()
        {
        }

        /// <summary>
        /// Build passes arguments purely by position, and many neighbouring parameters share the
        /// same type, decimal or string. Reordering or inserting a parameter without changing Build
        /// the same way would still compile but would silently move values into the wrong fields.
        /// </summary>
        private Nvc(string ufParticipante, TipoMovimentacao tipoMovimentacao, SituacaoDocumento situacaoDocumento, DateTime dataSaida, decimal totalProdutos, decimal totalDescontoGlobal, int quantidadeItensProdutos, TipoFatura fatura, decimal receitaTributavelCofins, decimal receitaTributavelPis, decimal receitaTributavelCsl1, decimal receitaTributavelCsl2, decimal receitaTributavelIrpj1, decimal receitaTributavelIrpj2, decimal receitaTributavelIrpj3, decimal receitaTributavelIrpj4, string observacao, decimal valorTotal, int indicadorPresenca, decimal totalServicoIss, bool issRetido, decimal cofinsRetidoFonte, decimal pisRetidoFonte, decimal cslRetidoFonte, decimal irpjRetidoFonte, decimal inssRetidoFonte, string servico, string estabelecimento, string aidf, string serie, string subserie, string numeroInicial, string numeroFinal, string formularioInicial, string formularioFinal, DateTime dataEmissao, int codigoParticipante, decimal outrasDespesas, string chaveEletronica, string motivoCancelamento, long naturezaOperacao, IEnumerable<Pnc> pnc, IEnumerable<Svc> svc, IEnumerable<Tsc> tsc, IEnumerable<Ivc> ivc, IEnumerable<Ovc> ovc, IEnumerable<Nfp> nfp, Fvc fvc, IEnumerable<Pru> pru, IEnumerable<Bce> bce)
        {
            _ufParticipante = ufParticipante;
            _tipoMovimentacao = tipoMovimentacao;
            _situacaoDocumento = situacaoDocumento;
            _dataSaida = dataSaida;
            _totalProdutos = totalProdutos;
            _totalDescontoGlobal = totalDescontoGlobal;
            _quantidadeItensProdutos = quantidadeItensProdutos;
            _fatura = fatura;
            _receitaTributavelCofins = receitaTributavelCofins;
            _receitaTributavelPis = receitaTributavelPis;
            _receitaTributavelCsl1 = receitaTributavelCsl1;
            _receitaTributavelCsl2 = receitaTributavelCsl2;
            _receitaTributavelIrpj1 = receitaTributavelIrpj1;
            _receitaTributavelIrpj2 = receitaTributavelIrpj2;
            _receitaTributavelIrpj3 = receitaTributavelIrpj3;
            _receitaTributavelIrpj4 = receitaTributavelIrpj4;
            _observacao = observacao;
            _valorTotal = valorTotal;
            _indicadorPresenca = indicadorPresenca;
            _totalServicoIss = totalServicoIss;
            _issRetido = issRetido;
            _cofinsRetidoFonte = cofinsRetidoFonte;
            _pisRetidoFonte = pisRetidoFonte;
            _cslRetidoFonte = cslRetidoFonte;
            _irpjRetidoFonte = irpjRetidoFonte;
            _inssRetidoFonte = inssRetidoFonte;
            _servico = servico;
            Estabelecimento = estabelecimento;
            Aidf = aidf;
            Serie = serie;
            Subserie = subserie;
            NumeroInicial = numeroInicial;
            NumeroFinal = numeroFinal;
            FormularioInicial = formularioInicial;
            FormularioFinal = formularioFinal;
            DataEmissao = dataEmissao;
            _codigoParticipante = codigoParticipante;
            OutrasDespesas = outrasDespesas;
            ChaveEletronica = chaveEletronica;
            MotivoCancelamento = motivoCancelamento;
            NaturezaOperacao = naturezaOperacao;
            Pnc = pnc;
            Svc = svc;
            Tsc = tsc;
            Ivc = ivc;
            Ovc = ovc;
            Nfp = nfp;
            Fvc = fvc;
            Pru = pru;
            Bce = bce;
        }

        /// <summary>
        /// Constant record code written first on every line by ObterLinha.
        /// </summary>
        public string Tipo { get { return "NVC"; } }
        public string Estabelecimento { get; protected set; }
        public string Aidf { get; protected set; }
        public string Serie { get; protected set; }
        public string Subserie { get; protected set; }
        public string NumeroInicial { get; protected set; }
        public string NumeroFinal { get; protected set; }
        public string FormularioInicial { get; protected set; }
        public string FormularioFinal { get; protected set; }
        public DateTime DataEmissao { get; protected set; }
        /// <summary>
        /// Exposes the enum's numeric value. It is not blanked for cancelled documents, because the
        /// cancelled state itself has to appear in the line.
        /// </summary>
        public int SituacaoDocumento { get { return (int)_situacaoDocumento; } }
        /// <summary>
        /// Cancelled documents report DateTime.MinValue, not the stored departure date, and
        /// FormatarData then receives that value.
        /// </summary>
        public DateTime DataSaida { get { return _cancelado ? DateTime.MinValue : _dataSaida; } }
        /// <summary>
        /// Decimal totals follow one pattern: empty text when cancelled, otherwise
        /// Formatos.DecimalToString with two decimal places. FormatarAlfanumerico then fits that
        /// text to the width ObterLinha gives it.
        /// </summary>
        public string TotalProdutos { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_totalProdutos, 2); } }
        public string TotalDescontoGlobal { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_totalDescontoGlobal, 2); } }
        /// <summary>
        /// The count is turned into text with ToString, with no padding here. The width of 4 is
        /// applied later in ObterLinha.
        /// </summary>
        public string QuantidadeItensProdutos { get { return _cancelado ? string.Empty : _quantidadeItensProdutos.ToString(); } }
        /// <summary>
        /// Uses the enum's description from HelperEnum.RetornarDescricao. ObterLinha gives it a
        /// width of one character.
        /// </summary>
        public string Fatura { get { return _cancelado ? string.Empty : HelperEnum.RetornarDescricao(_fatura); } }
        /// <summary>
        /// This field and NumeroCupomFiscal are always empty for this record, but they still take
        /// their widths of 3 and 6 in the line.
        /// </summary>
        public string NumeroEcf { get { return string.Empty; } }
        public string NumeroCupomFiscal { get { return string.Empty; } }
        public string ReceitaTributavelCofins
        {
            get { return _cancelado ? string.Empty : Formatos.DecimalToString(_receitaTributavelCofins, 2); }
        }

        public string ReceitaTributavelPis { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_receitaTributavelPis, 2); } }
        public string ReceitaTributavelCsl1 { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_receitaTributavelCsl1, 2); } }
        public string ReceitaTributavelCsl2 { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_receitaTributavelCsl2, 2); } }
        public string ReceitaTributavelIrpj1
        {
            get { return _cancelado ? string.Empty : Formatos.DecimalToString(_receitaTributavelIrpj1, 2); }
        }

        public string ReceitaTributavelIrpj2 { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_receitaTributavelIrpj2, 2); } }
        public string ReceitaTributavelIrpj3 { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_receitaTributavelIrpj3, 2); } }
        public string ReceitaTributavelIrpj4 { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_receitaTributavelIrpj4, 2); } }
        /// <summary>
        /// Blank when cancelled. ObterLinha passes it with width 0, unlike the fixed widths used
        /// for the other text fields.
        /// </summary>
        public string Observacao { get { return _cancelado ? string.Empty : _observacao; } }

        /// <summary>
        /// Returns null, not empty text, in three cases: the document is cancelled, the state is
        /// null or empty, or the state is not DF, MA or RS. Example: state "RS" with code 123 on an
        /// active document gives "123", while state "SP" gives null.
        /// </summary>
        public string CodigoParticipante { get { return !_cancelado && !string.IsNullOrEmpty(_ufParticipante) && HelperBool.In(_ufParticipante, "DF", "MA", "RS") ? _codigoParticipante.ToString() : null; } }
        /// <summary>
        /// Computed on each read from the movement type. Nothing else in this class feeds it, and
        /// it is not blanked when cancelled.
        /// </summary>
        public string Especie { get { return HelperEspecies.ObterEspecie(_tipoMovimentacao, null); } }
        public string Frete
        {
            get
            {
                // Sums the Frete of every Pnc item after passing the collection through
                // ToListEmptyWhenNull. For example, items with freight 10.50 and 4.25 give the sum
                // 14.75, which is then formatted to two decimals. The sum is recomputed each time
                // the property is read.
                return _cancelado ? string.Empty : Formatos.DecimalToString(Pnc.ToListEmptyWhenNull().Sum(x => x.Frete), 2);
            }
        }

        public string Seguro
        {
            get
            {
                // Same aggregation as Frete, applied to each Pnc item's Seguro value.
                return _cancelado ? string.Empty : Formatos.DecimalToString(Pnc.ToListEmptyWhenNull().Sum(x => x.Seguro), 2);
            }
        }

        /// <summary>
        /// Kept as a raw decimal and formatted by FormatarNumerico in ObterLinha. Unlike the other
        /// amounts, it is not blanked for cancelled documents.
        /// </summary>
        public decimal OutrasDespesas { get; protected set; }
        /// <summary>
        /// The total comes from the stored value set by ComValorTotal, not from summing the other
        /// amounts.
        /// </summary>
        public string ValorTotal { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_valorTotal, 2); } }
        /// <summary>
        /// ChaveEletronica, MotivoCancelamento and NaturezaOperacao are written as stored, with no
        /// cancellation check.
        /// </summary>
        public string ChaveEletronica { get; protected set; }
        public string MotivoCancelamento { get; protected set; }
        public long NaturezaOperacao { get; protected set; }
        /// <summary>
        /// Returned unchanged, even when cancelled, and written with FormatarInteiro, which takes
        /// no width argument.
        /// </summary>
        public int IndicadorPresenca { get { return _indicadorPresenca; } }
        public string TotalServicoIss { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_totalServicoIss, 2); } }
        public string IssRetido
        {
            // Maps the flag to "S" when true and "N" when false. Cancelled documents get empty
            // text.
            get { return _cancelado ? string.Empty : (!_issRetido ? "N" : "S"); }
        }

        public string CofinsRetidoFonte
        {
            get { return _cancelado ? string.Empty : Formatos.DecimalToString(_cofinsRetidoFonte, 2); }
        }

        public string PisRetidoFonte { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_pisRetidoFonte, 2); } }
        public string CslRetidoFonte { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_cslRetidoFonte, 2); } }
        public string IrpjRetidoFonte { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_irpjRetidoFonte, 2); } }
        public string InssRetidoFonte { get { return _cancelado ? string.Empty : Formatos.DecimalToString(_inssRetidoFonte, 2); } }
        public string Servico { get { return _cancelado ? string.Empty : _servico; } }
        /// <summary>
        /// Constant "0", written as a single character. Cno beside it is always empty with a width
        /// of 20.
        /// </summary>
        public string PrestadorServicosObraConstrucaoCivil { get { return "0"; } }
        public string Cno { get { return string.Empty; } }
        /// <summary>
        /// Child record collections are stored as given. ObterLinha does not write them, and Pnc is
        /// read only by Frete and Seguro.
        /// </summary>
        public IEnumerable<Pnc> Pnc { get; protected set; }
        public IEnumerable<Svc> Svc { get; protected set; }
        public IEnumerable<Tsc> Tsc { get; protected set; }
        public IEnumerable<Ivc> Ivc { get; protected set; }
        public IEnumerable<Ovc> Ovc { get; protected set; }
        public IEnumerable<Nfp> Nfp { get; protected set; }
        public Fvc Fvc { get; protected set; }

        public IEnumerable<Pru> Pru { get; protected set; }

        public IEnumerable<Bce> Bce { get; protected set; }

        /// <summary>
        /// Field order and widths here define the record layout. Moving, adding or resizing a
        /// segment shifts every later field in the output. Most segments read the formatted string
        /// properties, so the cancellation rules are already applied before padding.
        /// </summary>
        public string ObterLinha()
        {
            // Dates and integers use their own formatters without a width. OutrasDespesas and
            // NaturezaOperacao are formatted from their raw numeric values, not from the
            // pre-formatted strings.
            return
                Tipo +
                Formatos.FormatarAlfanumerico(Estabelecimento, 4) +
                Formatos.FormatarAlfanumerico(Aidf, 25) +
                Formatos.FormatarAlfanumerico(Serie, 3) +
                Formatos.FormatarAlfanumerico(Subserie, 3) +
                Formatos.FormatarAlfanumerico(NumeroInicial, 9) +
                Formatos.FormatarAlfanumerico(NumeroFinal, 9) +
                Formatos.FormatarAlfanumerico(FormularioInicial, 6) +
                Formatos.FormatarAlfanumerico(FormularioFinal, 6) +
                Formatos.FormatarData(DataEmissao) +
                Formatos.FormatarInteiro(SituacaoDocumento) +
                Formatos.FormatarData(DataSaida) +
                Formatos.FormatarAlfanumerico(TotalProdutos, 15) +
                Formatos.FormatarAlfanumerico(TotalDescontoGlobal, 15) +
                Formatos.FormatarAlfanumerico(QuantidadeItensProdutos, 4) +
                Formatos.FormatarAlfanumerico(Fatura, 1) +
                Formatos.FormatarAlfanumerico(NumeroEcf, 3) +
                Formatos.FormatarAlfanumerico(NumeroCupomFiscal, 6) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelCofins, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelPis, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelCsl1, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelCsl2, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj1, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj2, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj3, 15) +
                Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj4, 15) +
                Formatos.FormatarAlfanumerico(Observacao, 0) +
                Formatos.FormatarAlfanumerico(CodigoParticipante, 9) +
                Formatos.FormatarAlfanumerico(Especie, 5) +
                Formatos.FormatarAlfanumerico(Frete, 15) +
                Formatos.FormatarAlfanumerico(Seguro, 15) +
                Formatos.FormatarNumerico(OutrasDespesas, 2) +
                Formatos.FormatarAlfanumerico(ValorTotal, 15) +
                Formatos.FormatarAlfanumerico(ChaveEletronica, 44) +
                Formatos.FormatarAlfanumerico(MotivoCancelamento, 100) +
                Formatos.FormatarLong(NaturezaOperacao, 8) +
                Formatos.FormatarInteiro(IndicadorPresenca) +
                Formatos.FormatarAlfanumerico(TotalServicoIss, 15) +
                Formatos.FormatarAlfanumerico(IssRetido, 1) +
                Formatos.FormatarAlfanumerico(CofinsRetidoFonte, 15) +
                Formatos.FormatarAlfanumerico(PisRetidoFonte, 15) +
                Formatos.FormatarAlfanumerico(CslRetidoFonte, 15) +
                Formatos.FormatarAlfanumerico(IrpjRetidoFonte, 15) +
                Formatos.FormatarAlfanumerico(InssRetidoFonte, 15) +
                Formatos.FormatarAlfanumerico(Servico, 2) +
                Formatos.FormatarAlfanumerico(PrestadorServicosObraConstrucaoCivil, 1) +
                Formatos.FormatarAlfanumerico(Cno, 20);
        }

        /// <summary>
        /// Entry point of the fluent chain. It returns a blank record that the ComX methods fill
        /// in.
        /// </summary>
        public static Nvc Criar()
        {
            return new Nvc();
        }

        /// <summary>
        /// Copies every field and property into a new instance through the private full
        /// constructor. Collection references are passed as they are, so the copy and the source
        /// share the same collection objects.
        /// </summary>
        protected Nvc Build()
        {
            return new Nvc(
                _ufParticipante,
                _tipoMovimentacao,
                _situacaoDocumento,
                _dataSaida,
                _totalProdutos,
                _totalDescontoGlobal,
                _quantidadeItensProdutos,
                _fatura,
                _receitaTributavelCofins,
                _receitaTributavelPis,
                _receitaTributavelCsl1,
                _receitaTributavelCsl2,
                _receitaTributavelIrpj1,
                _receitaTributavelIrpj2,
                _receitaTributavelIrpj3,
                _receitaTributavelIrpj4,
                _observacao,
                _valorTotal,
                _indicadorPresenca,
                _totalServicoIss,
                _issRetido,
                _cofinsRetidoFonte,
                _pisRetidoFonte,
                _cslRetidoFonte,
                _irpjRetidoFonte,
                _inssRetidoFonte,
                _servico,
                Estabelecimento,
                Aidf,
                Serie,
                Subserie,
                NumeroInicial,
                NumeroFinal,
                FormularioInicial,
                FormularioFinal,
                DataEmissao,
                _codigoParticipante,
                OutrasDespesas,
                ChaveEletronica,
                MotivoCancelamento,
                NaturezaOperacao,
                Pnc,
                Svc,
                Tsc,
                Ivc,
                Ovc,
                Nfp,
                Fvc,
                Pru,
                Bce
                );
        }

        /// <summary>
        /// Each ComX method follows this pattern: it first changes the current instance, then
        /// returns a Build copy. The receiver therefore keeps the new value as well, and any
        /// earlier reference to it sees the change.
        /// </summary>
        public Nvc ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Nvc ComAidf(string aidf)
        {
            Aidf = aidf;
            return Build();
        }

        public Nvc ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Nvc ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        public Nvc ComNumeroInicial(string numeroinicial)
        {
            NumeroInicial = numeroinicial;
            return Build();
        }

        public Nvc ComNumeroFinal(string numerofinal)
        {
            NumeroFinal = numerofinal;
            return Build();
        }

        public Nvc ComFormularioInicial(string formularioinicial)
        {
            FormularioInicial = formularioinicial;
            return Build();
        }

        public Nvc ComFormularioFinal(string formulariofinal)
        {
            FormularioFinal = formulariofinal;
            return Build();
        }

        public Nvc ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        /// <summary>
        /// Setting Cancelado or CanceladoExtemporaneo here blanks most formatted outputs of this
        /// record and of any instance later built from it.
        /// </summary>
        public Nvc ComSituacaoDocumento(SituacaoDocumento situacaodocumento)
        {
            _situacaoDocumento = situacaodocumento;
            return Build();
        }

        public Nvc ComDataSaida(DateTime datasaida)
        {
            _dataSaida = datasaida;
            return Build();
        }

        public Nvc ComTotalProdutos(decimal totalprodutos)
        {
            _totalProdutos = totalprodutos;
            return Build();
        }

        public Nvc ComTotalDescontoGlobal(decimal totaldescontoglobal)
        {
            _totalDescontoGlobal = totaldescontoglobal;
            return Build();
        }

        public Nvc ComQuantidadeItensProdutos(int quantidadeitensprodutos)
        {
            _quantidadeItensProdutos = quantidadeitensprodutos;
            return Build();
        }

        public Nvc ComFatura(TipoFatura fatura)
        {
            _fatura = fatura;
            return Build();
        }

        public Nvc ComReceitaTributavelCofins(decimal receitatributavelcofins)
        {
            _receitaTributavelCofins = receitatributavelcofins;
            return Build();
        }

        public Nvc ComReceitaTributavelPis(decimal receitatributavelpis)
        {
            _receitaTributavelPis = receitatributavelpis;
            return Build();
        }

        public Nvc ComReceitaTributavelCsl1(decimal receitatributavelcsl1)
        {
            _receitaTributavelCsl1 = receitatributavelcsl1;
            return Build();
        }

        public Nvc ComReceitaTributavelCsl2(decimal receitatributavelcsl2)
        {
            _receitaTributavelCsl2 = receitatributavelcsl2;
            return Build();
        }

        public Nvc ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            _receitaTributavelIrpj1 = receitatributavelirpj1;
            return Build();
        }

        public Nvc ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            _receitaTributavelIrpj2 = receitatributavelirpj2;
            return Build();
        }

        public Nvc ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            _receitaTributavelIrpj3 = receitatributavelirpj3;
            return Build();
        }

        public Nvc ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            _receitaTributavelIrpj4 = receitatributavelirpj4;
            return Build();
        }

        public Nvc ComObservacao(string observacao)
        {
            _observacao = observacao;
            return Build();
        }

        public Nvc ComTipoMovimentacao(TipoMovimentacao tipoMovimentacao)
        {
            _tipoMovimentacao = tipoMovimentacao;
            return Build();
        }

        public Nvc ComCodigoParticipante(int codigoparticipante)
        {
            _codigoParticipante = codigoparticipante;
            return Build();
        }

        /// <summary>
        /// Sets the state on the current instance and returns that same object rather than a Build
        /// copy. Later ComX calls in the chain still carry the value, because Build copies
        /// _ufParticipante.
        /// </summary>
        public Nvc ComUfParticipante(string ufParticipante)
        {
            _ufParticipante = ufParticipante;
            return this;
        }

        public Nvc ComOutrasDespesas(decimal outrasdespesas)
        {
            OutrasDespesas = outrasdespesas;
            return Build();
        }

        /// <summary>
        /// Stores the total used by ValorTotal, with no check against the other amounts.
        /// </summary>
        public Nvc ComValorTotal(decimal valortotal)
        {
            _valorTotal = valortotal;
            return Build();
        }

        public Nvc ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }

        public Nvc ComMotivoCancelamento(string motivocancelamento)
        {
            MotivoCancelamento = motivocancelamento;
            return Build();
        }

        public Nvc ComNaturezaOperacao(long naturezaoperacao)
        {
            NaturezaOperacao = naturezaoperacao;
            return Build();
        }

        public Nvc ComIndicadorPresenca(int indicadorpresenca)
        {
            _indicadorPresenca = indicadorpresenca;
            return Build();
        }

        public Nvc ComTotalServicoIss(decimal totalservicoiss)
        {
            _totalServicoIss = totalservicoiss;
            return Build();
        }

        /// <summary>
        /// The flag is stored as a bool and only turned into "S" or "N" when IssRetido is read.
        /// </summary>
        public Nvc ComIssRetido(bool issretido)
        {
            _issRetido = issretido;
            return Build();
        }

        public Nvc ComCofinsRetidoFonte(decimal cofinsretidofonte)
        {
            _cofinsRetidoFonte = cofinsretidofonte;
            return Build();
        }

        public Nvc ComPisRetidoFonte(decimal pisretidofonte)
        {
            _pisRetidoFonte = pisretidofonte;
            return Build();
        }

        public Nvc ComCslRetidoFonte(decimal cslretidofonte)
        {
            _cslRetidoFonte = cslretidofonte;
            return Build();
        }

        public Nvc ComIrpjRetidoFonte(decimal irpjretidofonte)
        {
            _irpjRetidoFonte = irpjretidofonte;
            return Build();
        }

        public Nvc ComInssRetidoFonte(decimal inssretidofonte)
        {
            _inssRetidoFonte = inssretidofonte;
            return Build();
        }

        /// <summary>
        /// Stored as given. ObterLinha later fits it to a two-character field, and Servico blanks
        /// it when cancelled.
        /// </summary>
        public Nvc ComServico(string servico)
        {
            _servico = servico;
            return Build();
        }

        /// <summary>
        /// Replacing Pnc changes the Frete and Seguro values produced on the next read, since both
        /// are summed from this collection.
        /// </summary>
        public Nvc ComPnc(IEnumerable<Pnc> pnc)
        {
            Pnc = pnc;
            return Build();
        }

        public Nvc ComSvc(IEnumerable<Svc> svc)
        {
            Svc = svc;
            return Build();
        }

        public Nvc ComTsc(IEnumerable<Tsc> tsc)
        {
            Tsc = tsc;
            return Build();
        }

        public Nvc ComIvc(IEnumerable<Ivc> ivc)
        {
            Ivc = ivc;
            return Build();
        }

        public Nvc ComOvc(IEnumerable<Ovc> ovc)
        {
            Ovc = ovc;
            return Build();
        }

        public Nvc ComNfp(IEnumerable<Nfp> nfp)
        {
            Nfp = nfp;
            return Build();
        }

        /// <summary>
        /// Unlike the other children, Fvc is a single object, not a collection.
        /// </summary>
        public Nvc ComFvc(Fvc fvc)
        {
            Fvc = fvc;
            return Build();
        }

        public Nvc ComPru(IEnumerable<Pru> pru)
        {
            Pru = pru;
            return Build();
        }

        public Nvc ComBce(IEnumerable<Bce> bce)
        {
            Bce = bce;
            return Build();
        }
    }
}
