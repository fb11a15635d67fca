/*
 * Holds one invoice record tagged FTC and renders it as a pipe-delimited line. Criar starts an
 * empty record. Each Com method writes its value onto the instance it is called on and returns a
 * fresh copy built from all current values, so chained calls carry every field forward. The
 * attached Ttc sequence is kept for the caller but is not written by ObterLinha.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte
{
    public class Ftc: IRegistro
    {
        private Ftc()
        {
        }

        private Ftc(string numerofatura, decimal valorfatura, decimal valordesconto, IEnumerable<Ttc> ttc)
        {
            NumeroFatura = numerofatura;
            ValorFatura = valorfatura;
            ValorDesconto = valordesconto;
            Ttc = ttc;
        }

        public string Tipo => "FTC";

        public string NumeroFatura { get; protected set; }

        public string TipoOperacao => "2";

        public string TipoDocumentoFatura => "1";

        public decimal ValorFatura { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        public IEnumerable<Ttc> Ttc { get; protected set; }

        public string ObterLinha()
        {
            // The line begins with the bare tag, and each field adds its own leading "|", giving
            // "FTC|<numero>|2|1|...". The number is cut to 60 characters, and both amounts use two
            // decimal places.
            return  $""
                    + $"{Tipo}"
                    + $"{NumeroFatura.FormatarAlfanumerico(60)}"
                    + $"{TipoOperacao.FormatarAlfanumerico(1)}"
                    + $"{TipoDocumentoFatura.FormatarAlfanumerico(6)}"
                    + $"{ValorFatura.FormatarNumerico()}"
                    + $"{ValorDesconto.FormatarNumerico()}"
                ;
        }

        protected Ftc Build()
        {
            // The copy shares the same Ttc sequence object rather than a duplicate of it.
            return new Ftc(NumeroFatura, ValorFatura, ValorDesconto, Ttc);
        }

        public static Ftc Criar()
        {
            return new Ftc();
        }

        public Ftc ComNumeroFatura(string numerofatura)
        {
            NumeroFatura = numerofatura;
            return Build();
        }

        public Ftc ComValorFatura(decimal valorfatura)
        {
            ValorFatura = valorfatura;
            return Build();
        }

        public Ftc ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Ftc ComTtc(IEnumerable<Ttc> ttc)
        {
            Ttc = ttc;
            return Build();
        }
    }
}
