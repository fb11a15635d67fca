/*
 * Holds a record of type "1090" carrying PIS/COFINS data for one line. Its values are CST, credit
 * base, revenue nature, accounting value and exclusions, rates, taxed quantity, per-unit values,
 * tax amounts, freight nature, process references, credit link, base-reduction percentage and
 * payment codes. Only the credit base is derived, mapped from a stored item type through
 * HelperBaseCredito. Every other value is written as supplied, and the class computes nothing from
 * rates, bases or quantities. Construction follows the sibling records: Criar for an empty
 * instance, chained Com* calls that each return a copy made by Build, then ObterLinha for the text
 * line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes { 
    public class Registro1090 : IRegistro {
        public string Tipo { get { return "1090"; } }
        public int CstPisCofins { get; protected set; }
        /// <summary>
        /// Raw item type kept only to derive BaseCredito. It has no public getter, so it shows up
        /// solely through the mapped code.
        /// </summary>
        private int _tipoItem;
        /// <summary>
        /// Recomputed on every read by passing the item type to the helper. If ComTipoItem was
        /// never called, the helper receives 0.
        /// </summary>
        public string BaseCredito { get { return HelperBaseCredito.ObterCodigoBaseCredito(this._tipoItem); } }
        public int NaturezaReceita { get; protected set; }
        public decimal ValorContabil { get; protected set; }
        public decimal Exclusoes { get; protected set; }
        public decimal AliquotaPis { get; protected set; }
        public decimal AliquotaCofins { get; protected set; }
        public decimal QuantidadeTributada { get; protected set; }
        public decimal ValorPorUnidadePis { get; protected set; }
        public decimal ValorPorUnidadeCofins { get; protected set; }
        /// <summary>
        /// Stored as given, like ValorCofins. Neither amount is derived here from the accounting
        /// value, exclusions, rates or per-unit values, so the caller supplies the figures that go
        /// into the line.
        /// </summary>
        public decimal ValorPis { get; protected set; }
        public decimal ValorCofins { get; protected set; }
        public string NaturezaFrete { get; protected set; }
        public string NumeroProcessoAtoConcessorio { get; protected set; }
        public string OrigemProcesso { get; protected set; }
        public string VinculoCredito { get; protected set; }
        public decimal PercentualReducaoBaseCalculo { get; protected set; }
        public string CodigoRecolhimentoPis { get; protected set; }
        public string CodigoRecolhimentoCofins { get; protected set; }

        /// <summary>
        /// Starting state for Criar: every number is zero and every string is null until its Com*
        /// method runs.
        /// </summary>
        private Registro1090() { }

        /// <summary>
        /// The argument order must match the call in Build exactly. Many parameters share a type,
        /// so a swapped pair still compiles and quietly moves a value into the wrong column.
        /// </summary>
        private Registro1090(int cstpiscofins, int tipoItem, int naturezareceita, decimal valorcontabil, decimal exclusoes, decimal aliquotapis, decimal aliquotacofins, decimal quantidadetributada, decimal valorporunidadepis, decimal valorporunidadecofins, decimal valorpis, decimal valorcofins, string naturezafrete, string numeroprocessoatoconcessorio, string origemprocesso, string vinculocredito, decimal percentualreducaobasecalculo, string codigorecolhimentopis, string codigorecolhimentocofins)
        {
            this.CstPisCofins = cstpiscofins;
            this._tipoItem = tipoItem;
            this.NaturezaReceita = naturezareceita;
            this.ValorContabil = valorcontabil;
            this.Exclusoes = exclusoes;
            this.AliquotaPis = aliquotapis;
            this.AliquotaCofins = aliquotacofins;
            this.QuantidadeTributada = quantidadetributada;
            this.ValorPorUnidadePis = valorporunidadepis;
            this.ValorPorUnidadeCofins = valorporunidadecofins;
            this.ValorPis = valorpis;
            this.ValorCofins = valorcofins;
            this.NaturezaFrete = naturezafrete;
            this.NumeroProcessoAtoConcessorio = numeroprocessoatoconcessorio;
            this.OrigemProcesso = origemprocesso;
            this.VinculoCredito = vinculocredito;
            this.PercentualReducaoBaseCalculo = percentualreducaobasecalculo;
            this.CodigoRecolhimentoPis = codigorecolhimentopis;
            this.CodigoRecolhimentoCofins = codigorecolhimentocofins;
        }

        public static Registro1090 Criar() { return new Registro1090(); }

        /// <summary>
        /// Copies all nineteen stored values, the private item type included, into a new instance.
        /// BaseCredito is not copied but derived again on the copy.
        /// </summary>
        protected Registro1090 Build() { return new Registro1090(this.CstPisCofins, this._tipoItem, this.NaturezaReceita, this.ValorContabil, this.Exclusoes, this.AliquotaPis, this.AliquotaCofins, this.QuantidadeTributada, this.ValorPorUnidadePis, this.ValorPorUnidadeCofins, this.ValorPis, this.ValorCofins, this.NaturezaFrete, this.NumeroProcessoAtoConcessorio, this.OrigemProcesso, this.VinculoCredito, this.PercentualReducaoBaseCalculo, this.CodigoRecolhimentoPis, this.CodigoRecolhimentoCofins); }

        public Registro1090 ComCstPisCofins(int cstpiscofins) { this.CstPisCofins = cstpiscofins;return this.Build(); }
        /// <summary>
        /// Sets the private item type. This changes the BaseCredito code emitted later rather than
        /// any column directly.
        /// </summary>
        public Registro1090 ComTipoItem(int tipoItem) { this._tipoItem = tipoItem;return this.Build(); }
        public Registro1090 ComNaturezaReceita(int naturezareceita) { this.NaturezaReceita = naturezareceita;return this.Build(); }
        public Registro1090 ComValorContabil(decimal valorcontabil) { this.ValorContabil = valorcontabil;return this.Build(); }
        public Registro1090 ComExclusoes(decimal exclusoes) { this.Exclusoes = exclusoes;return this.Build(); }
        public Registro1090 ComAliquotaPis(decimal aliquotapis) { this.AliquotaPis = aliquotapis;return this.Build(); }
        public Registro1090 ComAliquotaCofins(decimal aliquotacofins) { this.AliquotaCofins = aliquotacofins;return this.Build(); }
        public Registro1090 ComQuantidadeTributada(decimal quantidadetributada) { this.QuantidadeTributada = quantidadetributada;return this.Build(); }
        public Registro1090 ComValorPorUnidadePis(decimal valorporunidadepis) { this.ValorPorUnidadePis = valorporunidadepis;return this.Build(); }
        public Registro1090 ComValorPorUnidadeCofins(decimal valorporunidadecofins) { this.ValorPorUnidadeCofins = valorporunidadecofins;return this.Build(); }
        public Registro1090 ComValorPis(decimal valorpis) { this.ValorPis = valorpis;return this.Build(); }
        public Registro1090 ComValorCofins(decimal valorcofins) { this.ValorCofins = valorcofins;return this.Build(); }
        public Registro1090 ComNaturezaFrete(string naturezafrete) { this.NaturezaFrete = naturezafrete;return this.Build(); }
        public Registro1090 ComNumeroProcessoAtoConcessorio(string numeroprocessoatoconcessorio) { this.NumeroProcessoAtoConcessorio = numeroprocessoatoconcessorio;return this.Build(); }
        public Registro1090 ComOrigemProcesso(string origemprocesso) { this.OrigemProcesso = origemprocesso;return this.Build(); }
        public Registro1090 ComVinculoCredito(string vinculocredito) { this.VinculoCredito = vinculocredito;return this.Build(); }
        /// <summary>
        /// The percentage is written with the same second argument (2) as the monetary amounts.
        /// </summary>
        public Registro1090 ComPercentualReducaoBaseCalculo(decimal percentualreducaobasecalculo) { this.PercentualReducaoBaseCalculo = percentualreducaobasecalculo;return this.Build(); }
        public Registro1090 ComCodigoRecolhimentoPis(string codigorecolhimentopis) { this.CodigoRecolhimentoPis = codigorecolhimentopis;return this.Build(); }
        public Registro1090 ComCodigoRecolhimentoCofins(string codigorecolhimentocofins) { this.CodigoRecolhimentoCofins = codigorecolhimentocofins;return this.Build(); }
        /// <summary>
        /// The second argument to FormatarNumerico varies by field. It is 0 for the CST and the
        /// revenue nature, 3 for the taxed quantity, 4 for the two per-unit values, and 2 for the
        /// remaining amounts, the rates and the reduction percentage. BaseCredito and all string
        /// fields go through FormatarAlfanumerico with 0.
        /// </summary>
        public string ObterLinha() { return 
                Formatos.FormatarAlfanumerico(this.Tipo, 0) +
                Formatos.FormatarNumerico(this.CstPisCofins, 0) +
                Formatos.FormatarAlfanumerico(this.BaseCredito, 0) +
                Formatos.FormatarNumerico(this.NaturezaReceita, 0) + 
                Formatos.FormatarNumerico(this.ValorContabil, 2) + 
                Formatos.FormatarNumerico(this.Exclusoes, 2) + 
                Formatos.FormatarNumerico(this.AliquotaPis, 2) + 
                Formatos.FormatarNumerico(this.AliquotaCofins, 2) + 
                Formatos.FormatarNumerico(this.QuantidadeTributada, 3) + 
                Formatos.FormatarNumerico(this.ValorPorUnidadePis, 4) + 
                Formatos.FormatarNumerico(this.ValorPorUnidadeCofins, 4) + 
                Formatos.FormatarNumerico(this.ValorPis, 2) + 
                Formatos.FormatarNumerico(this.ValorCofins, 2) + 
                Formatos.FormatarAlfanumerico(this.NaturezaFrete, 0) + 
                Formatos.FormatarAlfanumerico(this.NumeroProcessoAtoConcessorio, 0) + 
                Formatos.FormatarAlfanumerico(this.OrigemProcesso, 0) + 
                Formatos.FormatarAlfanumerico(this.VinculoCredito, 0) + 
                Formatos.FormatarNumerico(this.PercentualReducaoBaseCalculo, 2) + 
                Formatos.FormatarAlfanumerico(this.CodigoRecolhimentoPis, 0) + 
                Formatos.FormatarAlfanumerico(this.CodigoRecolhimentoCofins, 0) + 
                Formatos.Delimitador;
        }
    }
}
