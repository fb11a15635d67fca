/*
 * Collects the ReciboProvisorioServico entries, invoices and referenced fiscal documents of one
 * batch, plus sender data, and turns them into a list of text lines. Criar makes an empty batch,
 * the Com methods set header values and return the same instance for chaining, and the Adicionar
 * methods append children. Obter comes last: it writes an INCLUIR … SALVAR header from every
 * public property, then each child's own lines. Several header values are computed from the
 * receipt list when they are read, so they reflect whatever was added before Obter.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class Lote
    {
        private readonly List<ReciboProvisorioServico> _recibosProvisoriosServicos;
        private readonly List<Fatura> _faturas;
        private readonly List<DocumentosFiscaisReferenciados> _DocumentosFiscaisReferenciados;
        /// <summary>
        /// Batch number. It stays 0 until ComSequencia is called and is exposed both as text
        /// (IdLote) and as a number (NumeroLote).
        /// </summary>
        private long _sequencia;

        private Lote()
        {
            _recibosProvisoriosServicos = new List<ReciboProvisorioServico>();
            _faturas = new List<Fatura>();
            _DocumentosFiscaisReferenciados = new List<DocumentosFiscaisReferenciados>();
        }

        public string IdLote { get { return _sequencia.ToString(); } }
        public long NumeroLote { get { return _sequencia; } }
        public string CpfCnpjRemetente { get; protected set; }
        public string InscricaoMunicipalRemetente { get; protected set; }
        public string RazaoSocialRemetente { get; protected set; }
        public int CodigoCidadeRemetente { get; protected set; }
        public int QuantidadeRps { get { return _recibosProvisoriosServicos.Count; } }
        /// <summary>
        /// Fixed values, written as Transacao=true and MetodoEnvio=WS in every header.
        /// </summary>
        public string Transacao { get { return "true"; } }
        /// <summary>
        /// Dates are ordered as strings, so this is the textually smallest entry and DataFim the
        /// largest. With no receipt added, First and Last throw InvalidOperationException, and
        /// Obter reads this property, so at least one receipt must be added before Obter.
        /// </summary>
        public string DataInicio { get { return _recibosProvisoriosServicos.OrderBy(a => a.DataEmissaoNfse).First().DataEmissaoNfse; } }
        public string DataFim { get { return _recibosProvisoriosServicos.OrderBy(a => a.DataEmissaoNfse).Last().DataEmissaoNfse; } }
        public string MetodoEnvio { get { return "WS"; } }
        /// <summary>
        /// Sums are formatted with the invariant culture, so the separator is a dot on any machine:
        /// receipts of 10.5 and 2.25 give "12.75".
        /// </summary>
        public string ValorTotalServicos { get { return _recibosProvisoriosServicos.Sum(a => a.ObterValorServicos()).ToString(CultureInfo.InvariantCulture); } }
        public string ValorTotalDeducoes { get { return _recibosProvisoriosServicos.Sum(a => a.ObterValorDeducoes()).ToString(CultureInfo.InvariantCulture); } }
        public string ValorTotalBaseCalculo { get { return _recibosProvisoriosServicos.Sum(a => a.ObterBaseCalculo()).ToString(CultureInfo.InvariantCulture); } }
        public static Lote Criar()
        {
            return new Lote();
        }

        public Lote ComSequencia(long sequencia)
        {
            _sequencia = sequencia;
            return this;
        }

        public Lote ComCpfCnpjRemetente(string cpfCnpjRemetente)
        {
            CpfCnpjRemetente = cpfCnpjRemetente;
            return this;
        }

        public Lote ComInscricaoMunicipalRemetente(string inscricaoMunicipalRemetente)
        {
            InscricaoMunicipalRemetente = inscricaoMunicipalRemetente;
            return this;
        }

        public Lote ComRazaoSocialRemetente(string razaoSocialRemetente)
        {
            RazaoSocialRemetente = razaoSocialRemetente;
            return this;
        }

        public Lote ComCodigoCidadeRemetente(int codigoCidadeRemetente)
        {
            CodigoCidadeRemetente = codigoCidadeRemetente;
            return this;
        }

        public void AdicionarReciboProvisorioServico(ReciboProvisorioServico reciboProvisorioServico)
        {
            _recibosProvisoriosServicos.Add(reciboProvisorioServico);
        }

        /// <summary>
        /// Appends the given invoices in array order. An empty list from the helper leaves the
        /// batch unchanged.
        /// </summary>
        public void AdicionarFaturas(Fatura[] fatura)
        {
            var faturas = fatura.ToListEmptyWhenNull();
            if (!faturas.Any())
            {
                return;
            }

            _faturas.AddRange(faturas);
        }

        public void AdicionarDocumentosFiscaisReferenciados(IEnumerable<DocumentosFiscaisReferenciados> DocumentosFiscaisReferenciados)
        {
            var DFRs = DocumentosFiscaisReferenciados.ToListEmptyWhenNull();
            if (!DFRs.Any())
            {
                return;
            }

            _DocumentosFiscaisReferenciados.AddRange(DFRs);
        }

        public IEnumerable<string> Obter()
        {
            var strings = new List<string>(new[]
                                    {
                                          "INCLUIR",
                                    });
            // Writes one Name=Value line per public property, in the order reflection returns
            // them. A null value prints as nothing, so an unset RazaoSocialRemetente gives
            // "RazaoSocialRemetente=". Exceptions from getters reach the caller wrapped in
            // TargetInvocationException.
            strings.AddRange(GetType().GetProperties().ToList().Select(propertyInfo => string.Format("{0}={1}", propertyInfo.Name, propertyInfo.GetValue(this))));
            strings.Add("SALVAR");
            // Child blocks follow SALVAR in a fixed order: receipts, then invoices, then
            // referenced documents, each in insertion order.
            strings.AddRange(_recibosProvisoriosServicos.SelectMany(rps => rps.Obter()));
            strings.AddRange(_faturas.SelectMany(rps => rps.Obter()));
            strings.AddRange(_DocumentosFiscaisReferenciados.SelectMany(rps => rps.Obter()));
            return strings;
        }
    }
}
