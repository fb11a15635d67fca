/*
 * Builds and serializes a CEI record with a drawback number, an export registration number, an
 * electronic key and an exported quantity. The two numbers are stored as ints and exposed as
 * strings, with zero turned into null. Com methods set the instance and return a Build copy, and
 * ObterLinha writes the fields in declaration order with fixed widths.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Cei : IRegistro
    {
        /// <summary>
        /// Zero counts as not informed: NumeroDrawback turns it into null rather than "0".
        /// </summary>
        private int _numeroDrawback = 0;

        private int _numeroRegistroExportacao = 0;

        public string NumeroDrawback
        {
            get
            {
                // For example, ComNumeroDrawback(0) makes this return null, while
                // ComNumeroDrawback(123) makes it return "123". The result feeds
                // FormatarAlfanumerico with width 11 in ObterLinha.
                return _numeroDrawback != 0 ? _numeroDrawback.ToString() : null;
            }
        }

        public string NumeroRegistroExportacao
        {
            get
            {
                return _numeroRegistroExportacao != 0 ? _numeroRegistroExportacao.ToString() : null;
            }
        }

        public string ChaveEletronica { get; protected set; }

        public decimal QuantidadeExportada { get; protected set; }

        private Cei(int numerodrawback, int numeroregistroexportacao, string chaveeletronica, decimal quantidadeexportada)
        {
            _numeroDrawback = numerodrawback;
            _numeroRegistroExportacao = numeroregistroexportacao;
            ChaveEletronica = chaveeletronica;
            QuantidadeExportada = quantidadeexportada;
        }

        private Cei()
        {
        }

        public string Tipo =>"CEI";

        /// <summary>
        /// Widths passed are 11 for NumeroDrawback, 12 for NumeroRegistroExportacao and 44 for
        /// ChaveEletronica; the quantity uses FormatarNumerico with 2.
        /// </summary>
        public string ObterLinha()
        {
            return $@"{Tipo}{Formatos.FormatarAlfanumerico(NumeroDrawback, 11)}{Formatos.FormatarAlfanumerico(NumeroRegistroExportacao, 12)}{Formatos.FormatarAlfanumerico(ChaveEletronica, 44)}{Formatos.FormatarNumerico(QuantidadeExportada, 2)}";
        }

        protected Cei Build()
        {
            // Passes the raw int backing fields, not the string properties, so the zero-to-null
            // mapping is applied on each read rather than stored.
            return new Cei(_numeroDrawback, _numeroRegistroExportacao, ChaveEletronica, QuantidadeExportada);
        }

        public static Cei Criar()
        {
            return new Cei();
        }

        public Cei ComNumeroDrawback(int numerodrawback)
        {
            _numeroDrawback = numerodrawback;
            return Build();
        }

        public Cei ComNumeroRegistroExportacao(int numeroregistroexportacao)
        {
            _numeroRegistroExportacao = numeroregistroexportacao;
            return Build();
        }

        public Cei ComChaveEletronica(string chaveeletronica)
        {
            ChaveEletronica = chaveeletronica;
            return Build();
        }

        public Cei ComQuantidadeExportada(decimal quantidadeexportada)
        {
            QuantidadeExportada = quantidadeexportada;
            return Build();
        }
    }
}
