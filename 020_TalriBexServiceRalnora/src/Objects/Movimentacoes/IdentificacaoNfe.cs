/*
 * Gathers the identification settings of an NF-e into an object that cannot change after
 * construction. The consumer-operation indicator, the recipient IE indicator and the
 * substitute-taxpayer IE are passed through unchanged. The numeric buyer-presence code is
 * translated into an enum. Each authorized-download entry is reduced to a PessoaDownloadNfe built
 * from its Cnpj alone.
 */
using TalriBex.ServiceRalnora.Types;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class IdentificacaoNfe
    {
        public IdentificacaoNfe(IndicadorOperacaoConsumidor indicadorOperacaoConsumidor,
            int indicadorPresenca, IndicadorIeDestinatario indicadorIeDestinatario,
            string ieSubstitutoTributario, IEnumerable<Nfe_AutXml> pessoasDownloadsNfe)
        {
            // The DANFE print type is not a parameter, so every instance uses the normal portrait
            // layout.
            TipoImpressaoDanfe = ImpressaoDanfe.DanfeNormalRetrato;
            IndicadorOperacaoConsumidor = indicadorOperacaoConsumidor;
            SetarIndicadorPresencaComprador(indicadorPresenca);
            IeSubstitutoTributario = ieSubstitutoTributario;
            IndicadorIeDestinatario = indicadorIeDestinatario;
            // ToList runs the projection once, here, instead of on every read of the property.
            // Passing a null sequence makes Select throw ArgumentNullException. Only Cnpj is
            // carried over from each entry.
            PessoasDownloadsNfe = pessoasDownloadsNfe.Select(pessoaDownloadNfe => new PessoaDownloadNfe(pessoaDownloadNfe.Cnpj)).ToList();
        }

        private void SetarIndicadorPresencaComprador(int indicadorPresenca)
        {
            // Codes 1 to 4 map onto the presence kinds; for example, 2 yields
            // OperaçaoNaoPresencialPelaInternet. Any other number, including 0 or a negative
            // value, silently becomes NaoSeAplica instead of raising an error.
            switch (indicadorPresenca)
            {
                case 1:
                    IndicadorPresencaComprador = IndicadorPresencaComprador.OperacaoPresencial;
                    break;

                case 2:
                    IndicadorPresencaComprador = IndicadorPresencaComprador.OperaçaoNaoPresencialPelaInternet;
                    break;

                case 3:
                    IndicadorPresencaComprador = IndicadorPresencaComprador.OperaçaoNaoPresencialTeleatendimento;
                    break;

                case 4:
                    IndicadorPresencaComprador = IndicadorPresencaComprador.OperacaoNaoPresencialOutros;
                    break;

                default:
                    IndicadorPresencaComprador = IndicadorPresencaComprador.NaoSeAplica;
                    break;
            }
        }

        public ImpressaoDanfe TipoImpressaoDanfe { get; }

        public IndicadorOperacaoConsumidor IndicadorOperacaoConsumidor { get; }

        public IndicadorPresencaComprador IndicadorPresencaComprador { get; private set; }

        public string IeSubstitutoTributario { get; }

        public IndicadorIeDestinatario IndicadorIeDestinatario { get; }

        public IEnumerable<PessoaDownloadNfe> PessoasDownloadsNfe { get; }
    }
}
