/*
 * Builds the TSC record: a fixed-layout line for a service with its ISS taxation code, rate,
 * state, municipality, nature and work code. It uses the same chain as SVC. Criar gives an empty
 * instance, each Com method assigns on the current instance and returns a new Build copy carrying
 * every field, and ObterLinha concatenates the fields in layout order. Tributacao is computed at
 * read time from the municipality, nature and type of ISS taxation.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
    public class Tsc : IRegistro
    {
        private int _municipioEmpresa;
        private NaturezaTributacaoIss _naturezaTributacaoIss;
        private TipoTributacaoIss _tipoTributacaoIss;

        /// <summary>
        /// Public full constructor, also used by Build. The arguments are positional and several
        /// share the string or decimal type, so callers and Build must keep this exact order.
        /// </summary>
        public Tsc(int municipioEmpresa, NaturezaTributacaoIss naturezaTributacaoIss, TipoTributacaoIss tipoTributacaoIss, string codigoServico, decimal subtotal, string atividade, decimal valorServicoIss, decimal aliquota, string uf, string municipio, string naturezaServicos, string codigoObra)
        {
            _municipioEmpresa = municipioEmpresa;
            _naturezaTributacaoIss = naturezaTributacaoIss;
            _tipoTributacaoIss = tipoTributacaoIss;
            CodigoServico = codigoServico;
            Subtotal = subtotal;
            Atividade = atividade;
            ValorServicoIss = valorServicoIss;
            Aliquota = aliquota;
            Uf = uf;
            Municipio = municipio;
            NaturezaServicos = naturezaServicos;
            CodigoObra = codigoObra;
        }

        private Tsc()
        {
        }

        public string Tipo => "TSC";
        public string CodigoServico { get; protected set; }
        public decimal Subtotal { get; protected set; }
        public string Atividade { get; protected set; }
        /// <summary>
        /// Read-time ISS code built from the three private fields, so the order of their setters
        /// does not matter.
        /// </summary>
        public string Tributacao => HelperTributacoes.ObterTributacaoIss(_tipoTributacaoIss, _naturezaTributacaoIss, _municipioEmpresa);
        public decimal ValorServicoIss { get; protected set; }
        public decimal Aliquota { get; protected set; }
        public string Uf { get; protected set; }
        public string Municipio { get; protected set; }
        public string NaturezaServicos { get; protected set; }
        public string CodigoObra { get; protected set; }

        /// <summary>
        /// Writes the tag and then the fields with no separators. Text widths are 6, 9, 2, 2, 5, 30
        /// and 10 in order, and the two numeric fields are each passed 2.
        /// </summary>
        public string ObterLinha()
        {
            return
                Tipo +
                Formatos.FormatarAlfanumerico(CodigoServico, 6) +
                Formatos.FormatarNumerico(Subtotal, 2) +
                Formatos.FormatarAlfanumerico(Atividade, 9) +
                Formatos.FormatarAlfanumerico(Tributacao, 2) +
                Formatos.FormatarNumerico(ValorServicoIss, 2) +
                Formatos.FormatarNumerico(Aliquota, 2) +
                Formatos.FormatarAlfanumerico(Uf, 2) +
                Formatos.FormatarAlfanumerico(Municipio, 5) +
                Formatos.FormatarAlfanumerico(NaturezaServicos, 30) +
                Formatos.FormatarAlfanumerico(CodigoObra, 10);
        }

        protected Tsc Build()
        {
            return new Tsc(_municipioEmpresa, _naturezaTributacaoIss, _tipoTributacaoIss, CodigoServico, Subtotal, Atividade, ValorServicoIss, Aliquota, Uf, Municipio, NaturezaServicos, CodigoObra);
        }

        public static Tsc Criar()
        {
            return new Tsc();
        }

        public Tsc ComSubtotal(decimal subtotal)
        {
            Subtotal = subtotal;
            return Build();
        }

        public Tsc ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        public Tsc ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Tsc ComValorServicoIss(decimal servicos)
        {
            ValorServicoIss = servicos;
            return Build();
        }

        public Tsc ComUf(string uf)
        {
            Uf = uf;
            return Build();
        }

        public Tsc ComNaturezaServicos(string naturezaservicos)
        {
            NaturezaServicos = naturezaservicos;
            return Build();
        }

        public Tsc ComCodigoServico(string codigoservico)
        {
            CodigoServico = codigoservico;
            return Build();
        }

        public Tsc ComCodigoObra(string codigoobra)
        {
            CodigoObra = codigoobra;
            return Build();
        }

        /// <summary>
        /// Unlike the other setters, this one takes the numeric municipality code and converts it
        /// instead of storing it as given. Its decimal text is passed with 2, 5 and true to
        /// HelperString.CopiarTexto, and the returned string is what the 5-wide Municipio column
        /// writes.
        /// </summary>
        public Tsc ComMunicipio(int municipio)
        {
            Municipio = HelperString.CopiarTexto(municipio.ToString(), 2, 5, true);
            return Build();
        }

        public Tsc ComTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            _tipoTributacaoIss = tipoTributacaoIss;
            return Build();
        }

        public Tsc ComNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            _naturezaTributacaoIss = naturezaTributacaoIss;
            return Build();
        }

        /// <summary>
        /// Used only as an input to Tributacao; it is not written as its own column.
        /// </summary>
        public Tsc ComMunicipioEmpresa(int municipioEmpresa)
        {
            _municipioEmpresa = municipioEmpresa;
            return Build();
        }
    }
}
