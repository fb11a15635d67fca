/*
 * Builds and serializes a DAL record of one base amount and three rates. Each value is kept as a
 * private decimal and exposed as text: zero becomes an empty string, and any other value is
 * converted by DecimalToString with 2. ObterLinha then lays these strings out as alphanumeric
 * fields. Com methods assign the decimal and return a Build copy.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Dal : IRegistro
    {
        /// <summary>
        /// A zero value here cannot be told apart from one never set; both produce an empty string.
        /// </summary>
        private decimal _baseCalculo = 0;

        private decimal _aliquotaFecop = 0;

        private decimal _aliquotaOrigem = 0;

        private decimal _aliquotaInterna = 0;

        private Dal(decimal basecalculo, decimal aliquotafecop, decimal aliquotaorigem, decimal aliquotainterna)
        {
            _baseCalculo = basecalculo;
            _aliquotaFecop = aliquotafecop;
            _aliquotaOrigem = aliquotaorigem;
            _aliquotaInterna = aliquotainterna;
        }

        private Dal()
        {
        }

        public string Tipo => "DAL";

        public string BaseCalculo
        {
            get
            {
                // For example, 0m yields string.Empty, while 1500m yields whatever
                // DecimalToString(1500m, 2) returns. The same rule holds for the three rate
                // properties below.
                return _baseCalculo != 0 ? Formatos.DecimalToString(_baseCalculo, 2) : string.Empty;
            }
        }

        public string AliquotaFecop
        {
            get
            {
                return _aliquotaFecop != 0 ? Formatos.DecimalToString(_aliquotaFecop, 2) : string.Empty;
            }
        }

        public string AliquotaOrigem
        {
            get
            {
                return _aliquotaOrigem != 0 ? Formatos.DecimalToString(_aliquotaOrigem, 2) : string.Empty;
            }
        }

        public string AliquotaInterna
        {
            get
            {
                return _aliquotaInterna != 0 ? Formatos.DecimalToString(_aliquotaInterna, 2) : string.Empty;
            }
        }

        public string ObterLinha()
        {
            // Widths are 15 for BaseCalculo and 5 for each rate. Because the values arrive as
            // strings, FormatarAlfanumerico rather than FormatarNumerico decides their layout.
            return $@"{Tipo}{Formatos.FormatarAlfanumerico(BaseCalculo, 15)}{Formatos.FormatarAlfanumerico(AliquotaFecop, 5)}" +
                $@"{Formatos.FormatarAlfanumerico(AliquotaOrigem, 5)}{Formatos.FormatarAlfanumerico(AliquotaInterna, 5)}";

        }

        public static Dal Criar()
        {
            return new Dal();
        }

        protected Dal Build()
        {
            // Copies the raw decimals, so the zero-to-empty conversion is repeated on every read.
            return new Dal(_baseCalculo, _aliquotaFecop, _aliquotaOrigem, _aliquotaInterna);
        }

        public Dal ComBaseCalculo(decimal basecalculo)
        {
            _baseCalculo = basecalculo;
            return Build();
        }

        public Dal ComAliquotaFecop(decimal aliquotafecop)
        {
            _aliquotaFecop = aliquotafecop;
            return Build();
        }

        public Dal ComAliquotaOrigem(decimal aliquotaorigem)
        {
            _aliquotaOrigem = aliquotaorigem;
            return Build();
        }

        public Dal ComAliquotaInterna(decimal aliquotainterna)
        {
            _aliquotaInterna = aliquotainterna;
            return Build();
        }
    }
}
