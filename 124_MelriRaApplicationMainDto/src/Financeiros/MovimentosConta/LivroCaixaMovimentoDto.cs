/*
 * Holds cash-book data as plain containers with no computation. LivroCaixaMovimentoDto carries the
 * amounts, balance, dates and flags for one entry, plus three nested objects: a
 * LivroCaixaPessoaDto in Pessoa, and two LivroCaixaTextoDto instances in PlanoConta and
 * CentroCusto. LivroCaixaResumoMensalDto stands apart with month bounds and balances. Every string
 * and nested-object property sits on a guarded backing field: the setter throws
 * ArgumentNullException on null, and the getter throws InvalidOperationException if the field is
 * null. Most of these fields start as empty strings or new instances, so a fresh object can be
 * read at once; the one exception is LivroCaixaResumoMensalDto.MesAno.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    /// <summary>
    /// No member reads another, so the class keeps no rule across properties, such as tying Saldo
    /// to Valor. Each value is only what the caller stored.
    /// </summary>
    public class LivroCaixaMovimentoDto
    {
        private string _id = string.Empty;

        /// <summary>
        /// Writing null throws ArgumentNullException with parameter name "value", and the field
        /// keeps its old value. The read-side throw can only fire if the field were null. Through
        /// this class's own code that cannot happen, because the field starts as an empty string
        /// and the setter refuses null.
        /// </summary>
        public string Id { get {
                string returnValue = this._id;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Id()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Id()' to null.");
                }

                this._id = value;
            } }

        /// <summary>
        /// Like Id, Descricao reads as an empty string until assigned, never as null.
        /// </summary>
        private string _descricao = string.Empty;

        public string Descricao { get {
                string returnValue = this._descricao;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Descricao()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Descricao()' to null.");
                }

                this._descricao = value;
            } }

        /// <summary>
        /// Valor is stored as given. There is no rounding, sign check or range check, so negative
        /// amounts and zero are accepted unchanged.
        /// </summary>
        public decimal Valor { get; set; }

        /// <summary>
        /// This is a plain int with no range check, so any integer, including zero or negative, is
        /// kept as set.
        /// </summary>
        public int CreditoDebitoItemSelecionado { get; set; }

        /// <summary>
        /// Documento follows the same guard: it starts empty, and null is rejected on write.
        /// </summary>
        private string _documento = string.Empty;

        public string Documento { get {
                string returnValue = this._documento;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Documento()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Documento()' to null.");
                }

                this._documento = value;
            } }

        /// <summary>
        /// Saldo is an independent stored value. Nothing here derives it from Valor or from earlier
        /// entries, so the caller must keep it consistent.
        /// </summary>
        public decimal Saldo { get; set; }

        /// <summary>
        /// MinValue equals default(DateTime), so an unassigned date compares equal to
        /// DateTime.MinValue. That test cannot tell "never set" from "explicitly set to MinValue".
        /// </summary>
        public System.DateTime DataInclusao { get; set; } = System.DateTime.MinValue;

        /// <summary>
        /// DataHoraCompetencia has the same MinValue default and no check against DataInclusao.
        /// Either date may come before the other.
        /// </summary>
        public System.DateTime DataHoraCompetencia { get; set; } = System.DateTime.MinValue;

        /// <summary>
        /// Especie starts empty, and null is rejected on write.
        /// </summary>
        private string _especie = string.Empty;

        public string Especie { get {
                string returnValue = this._especie;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Especie()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Especie()' to null.");
                }

                this._especie = value;
            } }

        /// <summary>
        /// NumeroCheque is a string, so leading zeros or non-digit characters are kept exactly as
        /// set; an empty string is the unassigned state.
        /// </summary>
        private string _numeroCheque = string.Empty;

        public string NumeroCheque { get {
                string returnValue = this._numeroCheque;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::NumeroCheque()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::NumeroCheque()' to null.");
                }

                this._numeroCheque = value;
            } }

        /// <summary>
        /// Both flags default to false and are independent; nothing stops both from being true at
        /// once.
        /// </summary>
        public bool IsEstorno { get; set; }

        public bool IsLancamentoManual { get; set; }

        /// <summary>
        /// ReferenciaLancamentoOrigem is empty until set. No link to another entry's Id is checked
        /// here.
        /// </summary>
        private string _referenciaLancamentoOrigem = string.Empty;

        public string ReferenciaLancamentoOrigem { get {
                string returnValue = this._referenciaLancamentoOrigem;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::ReferenciaLancamentoOrigem()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::ReferenciaLancamentoOrigem()' to null.");
                }

                this._referenciaLancamentoOrigem = value;
            } }

        /// <summary>
        /// Starting with a new instance lets callers read Pessoa.Nome or Pessoa.Id as empty strings
        /// without a null check. The setter stores the reference it is given, so assigning one
        /// LivroCaixaPessoaDto to two movements makes them share and mutate the same object.
        /// </summary>
        private LivroCaixaPessoaDto _pessoa = new LivroCaixaPessoaDto();

        public LivroCaixaPessoaDto Pessoa { get {
                LivroCaixaPessoaDto returnValue = this._pessoa;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaPessoaDto MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Pessoa()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaPessoaDto MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::Pessoa()' to null.");
                }

                this._pessoa = value;
            } }

        /// <summary>
        /// PlanoConta gets its own LivroCaixaTextoDto instance. It is separate from CentroCusto's,
        /// so changing PlanoConta.ToText does not affect CentroCusto.
        /// </summary>
        private LivroCaixaTextoDto _planoConta = new LivroCaixaTextoDto();

        public LivroCaixaTextoDto PlanoConta { get {
                LivroCaixaTextoDto returnValue = this._planoConta;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaTextoDto MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::PlanoConta()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaTextoDto MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::PlanoConta()' to null.");
                }

                this._planoConta = value;
            } }

        /// <summary>
        /// CentroCusto is likewise created per movement and replaced only through the
        /// null-rejecting setter.
        /// </summary>
        private LivroCaixaTextoDto _centroCusto = new LivroCaixaTextoDto();

        public LivroCaixaTextoDto CentroCusto { get {
                LivroCaixaTextoDto returnValue = this._centroCusto;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaTextoDto MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::CentroCusto()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaTextoDto MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaMovimentoDto::CentroCusto()' to null.");
                }

                this._centroCusto = value;
            } }
    }

    /// <summary>
    /// Both members use the same guard as the movement class and start as empty strings. A new
    /// LivroCaixaPessoaDto therefore reads Id == "" and Nome == "" rather than throwing.
    /// </summary>
    public class LivroCaixaPessoaDto
    {
        private string _id = string.Empty;

        public string Id { get {
                string returnValue = this._id;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaPessoaDto::Id()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaPessoaDto::Id()' to null.");
                }

                this._id = value;
            } }

        private string _nome = string.Empty;

        public string Nome { get {
                string returnValue = this._nome;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaPessoaDto::Nome()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaPessoaDto::Nome()' to null.");
                }

                this._nome = value;
            } }
    }

    /// <summary>
    /// ToText here is a property, not an override of ToString. Formatting the object itself, for
    /// example in string interpolation, yields the type name rather than this text.
    /// </summary>
    public class LivroCaixaTextoDto
    {
        /// <summary>
        /// Starts empty, so PlanoConta.ToText and CentroCusto.ToText on a new movement read as "".
        /// </summary>
        private string _toText = string.Empty;

        public string ToText { get {
                string returnValue = this._toText;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaTextoDto::ToText()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaTextoDto::ToText()' to null.");
                }

                this._toText = value;
            } }
    }

    /// <summary>
    /// The class holds only stored values. It computes no totals from LivroCaixaMovimentoDto
    /// entries, and it does not check that the dates or balances agree with each other.
    /// </summary>
    public class LivroCaixaResumoMensalDto
    {
        /// <summary>
        /// Unlike every other guarded field in this namespace, _mesAno has no initializer and is
        /// null until first assigned. Reading MesAno before any assignment therefore throws
        /// InvalidOperationException, so any code building this object must set MesAno before
        /// anything reads it.
        /// </summary>
        private string _mesAno;

        public string MesAno { get {
                string returnValue = this._mesAno;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaResumoMensalDto::MesAno()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaResumoMensalDto::MesAno()' to null.");
                }

                this._mesAno = value;
            } }

        /// <summary>
        /// Both month bounds default to DateTime.MinValue. Nothing checks that PrimeiroDiaMes is on
        /// or before UltimoDiaMes, or that either matches MesAno.
        /// </summary>
        public System.DateTime PrimeiroDiaMes { get; set; }

        public System.DateTime UltimoDiaMes { get; set; }

        /// <summary>
        /// SaldoInicial, SaldoFinal and SaldoAtual are three separate stored decimals. SaldoFinal
        /// is not computed from SaldoInicial. For example, SaldoInicial = 100 and SaldoFinal = 40
        /// are kept as given, whatever the month's movements total.
        /// </summary>
        public decimal SaldoInicial { get; set; }

        public decimal SaldoFinal { get; set; }

        public decimal SaldoAtual { get; set; }

        /// <summary>
        /// Conta starts as an empty string, so unlike MesAno it can be read on a new summary
        /// without throwing.
        /// </summary>
        private string _conta = string.Empty;

        public string Conta { get {
                string returnValue = this._conta;
                return returnValue ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaResumoMensalDto::Conta()' is null.");
            } set {
                if (value == null) {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.LivroCaixaResumoMensalDto::Conta()' to null.");
                }

                this._conta = value;
            } }
    }
}
