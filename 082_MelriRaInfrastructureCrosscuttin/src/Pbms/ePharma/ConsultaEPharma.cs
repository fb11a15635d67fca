/*
 * Builds an ePharma query request as a single line: sequence number, function "04", a 12-digit
 * authorization number and the agreement type's numeric value.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class ConsultaEPharma : ArquivoPbm<ConsultaEPharma, RetornoConsultaEPharma>
    {
        public string NumeroAutorizacao { get; protected set; }

        public TipoConvenioPbm TipoConvenioPbm { get; protected set; }

        public override string Funcao => "04";

        protected override IEnumerable<string> ObterArquivo()
        {
            var arquivo = new List<string>();
            // The parts are concatenated with no separator. For example, "000001" + "04" +
            // "000000012345" + "2" gives "000001040000000123452". An enum value of 10 or more adds
            // two characters.
            arquivo.Add(NumeroSequencial + Funcao + NumeroAutorizacao + (int)TipoConvenioPbm);

            return arquivo;
        }

        public ConsultaEPharma ComNumeroAutorizacao(string numeroAutorizacao)
        {
            // Pads on the left to 12 characters with '0', so "12345" becomes "000000012345".
            // Longer values are not cut, and a null argument throws.
            NumeroAutorizacao = numeroAutorizacao.PadLeft(12, '0');
            return this;
        }

        public ConsultaEPharma ComTipoConvenio(TipoConvenioPbm tipoConvenioPbm)
        {
            TipoConvenioPbm = tipoConvenioPbm;
            return this;
        }
    }
}
