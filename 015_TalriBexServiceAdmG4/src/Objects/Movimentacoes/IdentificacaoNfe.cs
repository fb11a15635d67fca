/*
 * Builds a read-only set of identification settings for an electronic invoice from values the
 * caller has already resolved. The consumer-operation indicator, the recipient IE indicator and
 * the substitute-taxpayer IE are stored as given. The buyer-presence indicator arrives as a raw
 * integer and is mapped to an enum. The DANFE print type is fixed. The people allowed to download
 * the invoice are projected from their stored records into PessoaDownloadNfe objects that keep
 * only the CPF/CNPJ. All work happens in the constructor, and only the private mapper can set the
 * presence indicator.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class IdentificacaoNfe
    {
        public IdentificacaoNfe(IndicadorOperacaoConsumidor indicadorOperacaoConsumidor, int indicadorPresenca, IndicadorIeDestinatario indicadorIeDestinatario, string ieSubstitutoTributario, IEnumerable<Pessoas_Autorizadas_Xml_Nfe> pessoasDownloadsNfe)
        {
            // The print type is not a constructor argument, so every instance uses the normal
            // portrait DANFE.
            TipoImpressaoDanfe = ImpressaoDanfe.DanfeNormalRetrato;
            IndicadorOperacaoConsumidor = indicadorOperacaoConsumidor;
            // Runs inside the constructor, so IndicadorPresencaComprador is set before the
            // instance is returned and keeps that value afterward.
            SetarIndicadorPresencaComprador(indicadorPresenca);
            IeSubstitutoTributario = ieSubstitutoTributario;
            IndicadorIeDestinatario = indicadorIeDestinatario;
            // ToList evaluates the projection once at construction, so later changes to the source
            // sequence are not reflected. A null sequence makes Select throw. An empty one yields
            // an empty list.
            PessoasDownloadsNfe = pessoasDownloadsNfe.Select(pessoaDownloadNfe => new PessoaDownloadNfe(pessoaDownloadNfe.Cpf_Cnpj)).ToList();
        }

        /// <summary>
        /// Codes 1 to 4 map to the matching presence values, and any other integer, including 0 or
        /// negative numbers, falls to NaoSeAplica. For example, 2 gives
        /// OperaçaoNaoPresencialPelaInternet and 9 gives NaoSeAplica.
        /// </summary>
        private void SetarIndicadorPresencaComprador(int indicadorPresenca)
        {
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
        /// <summary>
        /// Indicador da IE do Destinatario
        /// </summary>
        public IndicadorIeDestinatario IndicadorIeDestinatario { get; }
        
        /// <summary>
        /// Holds a materialized List built from the constructor argument, with one entry per source
        /// record and duplicates kept.
        /// </summary>
        public IEnumerable<PessoaDownloadNfe> PessoasDownloadsNfe { get; }
    }
}
