/*
 * Represents a "33" line for one service item. It holds a value, a discount and a material value,
 * the ISS base, rate and amount, the INSS withholding base, rate and amount, and several codes and
 * texts. Criar returns an empty record. Each Com* method assigns one property on the current
 * object and returns a new copy made by Build, so chained calls accumulate values. ObterLinha
 * writes Tipo, then every property through Formatos in declaration order, and closes with a blank
 * filler.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro33
        : Interfaces.IRegistro
    {
        /// <summary>
        /// Only Criar calls this constructor. The eight string properties stay null, the nine
        /// decimals stay 0 and DesmembramentoContabil stays 0 until a Com* method sets them.
        /// </summary>
        private Registro33()
        {
        }

        /// <summary>
        /// Eighteen parameters in property order. Decimals and strings come in runs, so this list
        /// and Build's arguments must stay aligned one to one, or values would land in neighbouring
        /// fields without any compile error.
        /// </summary>
        private Registro33(string descricao, decimal valor, decimal desconto, decimal valormaterial, decimal baseiss, decimal aliquotaiss, decimal valoriss, decimal baseretencaoinss, decimal aliquotaretencaoinss, decimal valorretencaoins, string codigoatividade, string cst, string codigoproprio, string basecalculocredito, int desmembramentocontabil, string codigolc116, string complementocodigoatividade, string complementodescricao)
        {
            Descricao = descricao;
            Valor = valor;
            Desconto = desconto;
            ValorMaterial = valormaterial;
            BaseIss = baseiss;
            AliquotaIss = aliquotaiss;
            ValorIss = valoriss;
            BaseRetencaoInss = baseretencaoinss;
            AliquotaRetencaoInss = aliquotaretencaoinss;
            ValorRetencaoIns = valorretencaoins;
            CodigoAtividade = codigoatividade;
            Cst = cst;
            CodigoProprio = codigoproprio;
            BaseCalculoCredito = basecalculocredito;
            DesmembramentoContabil = desmembramentocontabil;
            CodigoLc116 = codigolc116;
            ComplementoCodigoAtividade = complementocodigoatividade;
            ComplementoDescricao = complementodescricao;
        }

        /// <summary>
        /// Copies every property into a new instance, so each Com* call returns its own object. A
        /// new property must be added here and to the constructor.
        /// </summary>
        protected Registro33 Build()
        {
            return new Registro33(Descricao, Valor, Desconto, ValorMaterial, BaseIss, AliquotaIss, ValorIss, BaseRetencaoInss, AliquotaRetencaoInss, ValorRetencaoIns, CodigoAtividade, Cst, CodigoProprio, BaseCalculoCredito, DesmembramentoContabil, CodigoLc116, ComplementoCodigoAtividade, ComplementoDescricao);
        }

        public string Tipo
        {
            get { return "33"; }
        }

        public string Descricao { get; protected set; }
        public decimal Valor { get; protected set; }
        public decimal Desconto { get; protected set; }
        public decimal ValorMaterial { get; protected set; }
        public decimal BaseIss { get; protected set; }
        /// <summary>
        /// The two rate fields, AliquotaIss and AliquotaRetencaoInss, get 4 as the last
        /// FormatarNumerico argument, while the money amounts around them get 12.
        /// </summary>
        public decimal AliquotaIss { get; protected set; }
        public decimal ValorIss { get; protected set; }
        public decimal BaseRetencaoInss { get; protected set; }
        public decimal AliquotaRetencaoInss { get; protected set; }
        public decimal ValorRetencaoIns { get; protected set; }
        public string CodigoAtividade { get; protected set; }
        public string Cst { get; protected set; }
        public string CodigoProprio { get; protected set; }
        /// <summary>
        /// A string property, yet ObterLinha gives it 1, the smallest size passed for any field in
        /// this line.
        /// </summary>
        public string BaseCalculoCredito { get; protected set; }
        /// <summary>
        /// The only int property. It goes through the int FormatarNumerico overload with 7, true
        /// and a space.
        /// </summary>
        public int DesmembramentoContabil { get; protected set; }
        public string CodigoLc116 { get; protected set; }
        public string ComplementoCodigoAtividade { get; protected set; }
        public string ComplementoDescricao { get; protected set; }

        public static Registro33 Criar()
        {
            return new Registro33();
        }

        /// <summary>
        /// Descricao is passed to FormatarAlfanumerico with 45, and ComplementoDescricao with 60.
        /// Nothing here shortens or checks the text first.
        /// </summary>
        public Registro33 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public Registro33 ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public Registro33 ComDesconto(decimal desconto)
        {
            Desconto = desconto;
            return Build();
        }

        public Registro33 ComValorMaterial(decimal valormaterial)
        {
            ValorMaterial = valormaterial;
            return Build();
        }

        public Registro33 ComBaseIss(decimal baseiss)
        {
            BaseIss = baseiss;
            return Build();
        }

        public Registro33 ComAliquotaIss(decimal aliquotaiss)
        {
            AliquotaIss = aliquotaiss;
            return Build();
        }

        public Registro33 ComValorIss(decimal valoriss)
        {
            ValorIss = valoriss;
            return Build();
        }

        public Registro33 ComBaseRetencaoInss(decimal baseretencaoinss)
        {
            BaseRetencaoInss = baseretencaoinss;
            return Build();
        }

        public Registro33 ComAliquotaRetencaoInss(decimal aliquotaretencaoinss)
        {
            AliquotaRetencaoInss = aliquotaretencaoinss;
            return Build();
        }

        public Registro33 ComValorRetencaoIns(decimal valorretencaoins)
        {
            ValorRetencaoIns = valorretencaoins;
            return Build();
        }

        public Registro33 ComCodigoAtividade(string codigoatividade)
        {
            CodigoAtividade = codigoatividade;
            return Build();
        }

        public Registro33 ComCst(string cst)
        {
            Cst = cst;
            return Build();
        }

        public Registro33 ComCodigoProprio(string codigoproprio)
        {
            CodigoProprio = codigoproprio;
            return Build();
        }

        public Registro33 ComBaseCalculoCredito(string basecalculocredito)
        {
            BaseCalculoCredito = basecalculocredito;
            return Build();
        }

        /// <summary>
        /// No range check is made, so any int, including a negative one, is stored and handed to
        /// Formatos.
        /// </summary>
        public Registro33 ComDesmembramentoContabil(int desmembramentocontabil)
        {
            DesmembramentoContabil = desmembramentocontabil;
            return Build();
        }

        public Registro33 ComCodigoLc116(string codigolc116)
        {
            CodigoLc116 = codigolc116;
            return Build();
        }

        public Registro33 ComComplementoCodigoAtividade(string complementocodigoatividade)
        {
            ComplementoCodigoAtividade = complementocodigoatividade;
            return Build();
        }

        public Registro33 ComComplementoDescricao(string complementodescricao)
        {
            ComplementoDescricao = complementodescricao;
            return Build();
        }

        /// <summary>
        /// Concatenates without separators: Tipo, the description, the nine decimals, then the
        /// codes, DesmembramentoContabil and the texts. An empty string formatted with 16 fills the
        /// end. Changing any size argument moves every field after it.
        /// </summary>
        public string ObterLinha()
        {
            return string.Empty
                + Tipo
                + Formatos.FormatarAlfanumerico(Descricao, 45, true, ' ')
                + Formatos.FormatarNumerico(Valor, 2, 12)
                + Formatos.FormatarNumerico(Desconto, 2, 12)
                + Formatos.FormatarNumerico(ValorMaterial, 2, 12)
                + Formatos.FormatarNumerico(BaseIss, 2, 12)
                + Formatos.FormatarNumerico(AliquotaIss, 2, 4)
                + Formatos.FormatarNumerico(ValorIss, 2, 12)
                + Formatos.FormatarNumerico(BaseRetencaoInss, 2, 12)
                + Formatos.FormatarNumerico(AliquotaRetencaoInss, 2, 4)
                + Formatos.FormatarNumerico(ValorRetencaoIns, 2, 12)
                + Formatos.FormatarAlfanumerico(CodigoAtividade, 8, true, ' ')
                + Formatos.FormatarAlfanumerico(Cst, 3, true, ' ')
                + Formatos.FormatarAlfanumerico(CodigoProprio, 14, true, ' ')
                + Formatos.FormatarAlfanumerico(BaseCalculoCredito, 1, true, ' ')
                + Formatos.FormatarNumerico(DesmembramentoContabil, 7, true, ' ')
                + Formatos.FormatarAlfanumerico(CodigoLc116, 4, true, ' ')
                + Formatos.FormatarAlfanumerico(ComplementoCodigoAtividade, 4, true, ' ')
                + Formatos.FormatarAlfanumerico(ComplementoDescricao, 60, true, ' ')
                + Formatos.FormatarAlfanumerico("", 16, true, ' ');
        }
    }
}
