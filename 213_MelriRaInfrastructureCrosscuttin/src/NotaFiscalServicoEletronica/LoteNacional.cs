/*
 * Holds the ReciboProvisorioServicoNacional entries, FaturaNacional invoices and referenced fiscal
 * documents of a batch, together with sender data set through chained Com methods. Obter only
 * concatenates the children's own lines. Unlike the other batch types here, it writes no INCLUIR …
 * SALVAR header and no Name=Value lines of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class LoteNacional
    {
        private readonly List<ReciboProvisorioServicoNacional> _recibosProvisoriosServicos;
        private readonly List<FaturaNacional> _faturas;
        private readonly List<DocumentosFiscaisReferenciados> _DocumentosFiscaisReferenciados;

        private LoteNacional()
        {
            _recibosProvisoriosServicos = new List<ReciboProvisorioServicoNacional>();
            _faturas = new List<FaturaNacional>();
            _DocumentosFiscaisReferenciados = new List<DocumentosFiscaisReferenciados>();
        }

        /// <summary>
        /// Each sender value is null until its Com method is called.
        /// </summary>
        public string CpfCnpjRemetente { get; protected set; }
        public string InscricaoMunicipalRemetente { get; protected set; }
        public string RazaoSocialRemetente { get; protected set; }
        public static LoteNacional Criar()
        {
            return new LoteNacional();
        }

        public LoteNacional ComCpfCnpjRemetente(string cpfCnpjRemetente)
        {
            CpfCnpjRemetente = cpfCnpjRemetente;
            return this;
        }

        public LoteNacional ComInscricaoMunicipalRemetente(string inscricaoMunicipalRemetente)
        {
            InscricaoMunicipalRemetente = inscricaoMunicipalRemetente;
            return this;
        }

        public LoteNacional ComRazaoSocialRemetente(string razaoSocialRemetente)
        {
            RazaoSocialRemetente = razaoSocialRemetente;
            return this;
        }

        public void AdicionarReciboProvisorioServico(ReciboProvisorioServicoNacional reciboProvisorioServico)
        {
            _recibosProvisoriosServicos.Add(reciboProvisorioServico);
        }

        /// <summary>
        /// Appends invoices in array order. An empty list from the helper leaves the batch
        /// unchanged.
        /// </summary>
        public void AdicionarFaturas(FaturaNacional[] fatura)
        {
            var faturas = fatura.ToListEmptyWhenNull();
            if (!faturas.Any())
            {
                return;
            }

            _faturas.AddRange(faturas);
        }

        /// <summary>
        /// Referenced documents are appended in enumeration order. An empty sequence adds nothing.
        /// </summary>
        public void AdicionarDocumentosFiscaisReferenciados(IEnumerable<DocumentosFiscaisReferenciados> DocumentosFiscaisReferenciados)
        {
            var DFRs = DocumentosFiscaisReferenciados.ToListEmptyWhenNull();
            if (!DFRs.Any())
            {
                return;
            }

            _DocumentosFiscaisReferenciados.AddRange(DFRs);
        }

        /// <summary>
        /// Returns an empty list when nothing was added. Otherwise it returns the receipts' lines
        /// first, then the invoices', then the referenced documents', each in insertion order.
        /// </summary>
        public IEnumerable<string> Obter()
        {
            var strings = new List<string>();
            strings.AddRange(_recibosProvisoriosServicos.SelectMany(rps => rps.Obter()));
            strings.AddRange(_faturas.SelectMany(rps => rps.Obter()));
            strings.AddRange(_DocumentosFiscaisReferenciados.SelectMany(rps => rps.Obter()));
            return strings;
        }
    }
}
