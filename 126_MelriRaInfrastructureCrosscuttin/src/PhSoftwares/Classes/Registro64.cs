/*
 * Builds the optional type-64 complement line that carries an item's freight, other expenses,
 * PIS/COFINS base, values and rates, a deduction and three FCP amounts. A caller starts from
 * Criar, chains Com* calls, then calls ObterLinha to get the fixed-width text. Each Com* call
 * writes its value into the object it was called on, and then Build copies all eleven values into
 * a new Registro64. The chain therefore always returns a complete copy, while the original object
 * also keeps the change. Any amount never set stays at the decimal default of zero.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro Complementar Opcional para informações fiscais do item, em tabela separada
    /// </summary>
    public class Registro64 : IRegistro
    {
        /// <summary>
        /// Private, so instances come only from Criar or Build; every amount starts at 0.
        /// </summary>
        private Registro64()
        {

        }
        /// <summary>
        /// Used only by Build. All eleven parameters are decimals, so a swap in the order Build
        /// passes them would compile without error and move values into the wrong columns.
        /// </summary>
        private Registro64(decimal frete, decimal outrasdespesas, decimal basepiscofins, decimal valorpis, decimal valorcofins, decimal aliquotapis, decimal aliquotacofins, decimal abatimentontncomercial, decimal fcpoperacaopropria, decimal fcpsubstituicaotributaria, decimal fcpretencao)
        {
            Frete = frete;
            OutrasDespesas = outrasdespesas;
            BasePisCofins = basepiscofins;
            ValorPis = valorpis;
            ValorCofins = valorcofins;
            AliquotaPis = aliquotapis;
            AliquotaCofins = aliquotacofins;
            AbatimentoNTNComercial = abatimentontncomercial;
            FcpOperacaoPropria = fcpoperacaopropria;
            FcpSubstituicaoTributaria = fcpsubstituicaotributaria;
            FcpRetencao = fcpretencao;
        }
        /// <summary>
        /// Caracter 01 : Tipo
        ///     Caractere “64”.
        /// </summary>
        public string Tipo
        {
            get
            {
                // Two fixed characters that open every line this class produces.
                return "64";
            }
        }

        /// <summary>
        /// Caracter 02-013 : Frete
        ///     Formato: 9(1+12).
        /// </summary>
        public decimal Frete { get; protected set; }

        /// <summary>
        /// Caracter 014-025 : Outras Despesas
        ///     Formato: 9(1+12).
        /// </summary>
        public decimal OutrasDespesas { get; protected set; }

        /// <summary>
        /// Caracter 026-037 : Base de cálculo do PIS/COFINS
        ///     Formato: 9(1+12)
        /// </summary>
        public decimal BasePisCofins { get; protected set; }

        /// <summary>
        /// Caracter 038-049 : Valor do PIS
        ///     Formato: 9(1+12)
        /// </summary>
        public decimal ValorPis { get; protected set; }

        /// <summary>
        /// Caracter 050-061 : Valor do COFINS.
        ///     Formato: 9(1+12)
        /// </summary>
        public decimal ValorCofins { get; protected set; }

        /// <summary>
        /// Caracter 062-067 : Aliquota do PIS.
        ///     Formato: 9(1+4)V9(2)
        /// </summary>
        public decimal AliquotaPis { get; protected set; }

        /// <summary>
        /// Caracter 068-073 : Aliquota do COFINS.
        ///     Formato: 9(1+4)V9(2)
        /// </summary>
        public decimal AliquotaCofins { get; protected set; }

        /// <summary>
        /// Caracter 074-085 : Abatimento Não-Tributado Concedido nas Operações Comerciais e Dispensado por Lei
        /// </summary>
        public decimal AbatimentoNTNComercial { get; protected set; }

        /// <summary>
        /// Caracter 086-097 : FCP Operação Própria
        /// </summary>
        public decimal FcpOperacaoPropria { get; protected set; }

        /// <summary>
        /// Caracter 098-109 : FCP Substituição Tributária
        /// </summary>
        public decimal FcpSubstituicaoTributaria { get; protected set; }

        /// <summary>
        /// Caracter 110-121 : FCP Retenção Anterior Substituição Tributária
        /// </summary>
        public decimal FcpRetencao { get; protected set; }

        /// <summary>
        /// Entry point of the fluent chain; returns a record with every amount at zero.
        /// </summary>
        public static Registro64 Criar()
        {
            return new Registro64();
        }

        /// <summary>
        /// Copies the current values into a new instance. A field added to the class must also be
        /// added here and to the private constructor, or each Com* call would drop it from the
        /// copy.
        /// </summary>
        protected Registro64 Build()
        {
            return new Registro64(Frete, OutrasDespesas, BasePisCofins, ValorPis, ValorCofins, AliquotaPis, AliquotaCofins,
                AbatimentoNTNComercial, FcpOperacaoPropria, FcpSubstituicaoTributaria, FcpRetencao);
        }

        /// <summary>
        /// Every Com* method below works the same way: it sets the property on this instance, then
        /// returns a fresh copy. For example, Criar().ComFrete(10m).ComValorPis(1.5m) yields a
        /// record with Frete 10 and ValorPis 1.5, because each step carries the earlier values
        /// forward.
        /// </summary>
        public Registro64 ComFrete(decimal frete)
        {
            Frete = frete;
            return Build();
        }
        public Registro64 ComOutrasDespesas(decimal outrasdespesas)
        {
            OutrasDespesas = outrasdespesas;
            return Build();
        }
        public Registro64 ComBasePisCofins(decimal basepiscofins)
        {
            BasePisCofins = basepiscofins;
            return Build();
        }
        public Registro64 ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }
        public Registro64 ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }
        public Registro64 ComAliquotaPis(decimal aliquotapis)
        {
            AliquotaPis = aliquotapis;
            return Build();
        }
        public Registro64 ComAliquotaCofins(decimal aliquotacofins)
        {
            AliquotaCofins = aliquotacofins;
            return Build();
        }
        public Registro64 ComAbatimentoNTNComercial(decimal abatimentontncomercial)
        {
            AbatimentoNTNComercial = abatimentontncomercial;
            return Build();
        }
        public Registro64 ComFcpOperacaoPropria(decimal fcpoperacaopropria)
        {
            FcpOperacaoPropria = fcpoperacaopropria;
            return Build();
        }
        public Registro64 ComFcpSubstituicaoTributaria(decimal fcpsubstituicaotributaria)
        {
            FcpSubstituicaoTributaria = fcpsubstituicaotributaria;
            return Build();
        }
        public Registro64 ComFcpRetencao(decimal fcpretencao)
        {
            FcpRetencao = fcpretencao;
            return Build();
        }

        /// <summary>
        /// Produces the record as one string by appending Tipo and then each field in the
        /// documented column order. The order of the terms is the layout, so moving one shifts
        /// every later column.
        /// </summary>
        public string ObterLinha()
        {
            // Each amount goes to Formatos.FormatarNumerico with 2 and 12, except the two rates,
            // which use 2 and 6. The 12 and 6 match the widths of the documented ranges, such as
            // 02-013 and 062-067. A 134-character call to FormatarAlfanumerico with an empty
            // string closes the line.
            return (string.Empty
                 + Tipo
                 + Formatos.FormatarNumerico(Frete, 2, 12)
                 + Formatos.FormatarNumerico(OutrasDespesas, 2, 12)
                 + Formatos.FormatarNumerico(BasePisCofins, 2, 12)
                 + Formatos.FormatarNumerico(ValorPis, 2, 12)
                 + Formatos.FormatarNumerico(ValorCofins, 2, 12)
                 + Formatos.FormatarNumerico(AliquotaPis, 2, 6)
                 + Formatos.FormatarNumerico(AliquotaCofins, 2, 6)
                 + Formatos.FormatarNumerico(AbatimentoNTNComercial, 2, 12)
                 + Formatos.FormatarNumerico(FcpOperacaoPropria, 2, 12)
                 + Formatos.FormatarNumerico(FcpSubstituicaoTributaria, 2, 12)
                 + Formatos.FormatarNumerico(FcpRetencao, 2, 12)
                 + Formatos.FormatarAlfanumerico("", 134)
                 );
        }
    }
}
