/*
 * Same layout as LoteInfIsc, built on the Nfse variants of receipt, item, invoice and
 * additional-information types. Criar creates the empty lists and ComCNPJ sets the only assignable
 * header value. The Adicionar methods append children, and Obter produces an INCLUIR … SALVAR
 * header followed by every child's lines.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class LoteInfIscNfse
    {
        private readonly List<ReciboProvisorioServicoInfIscNfse> _recibosProvisoriosServicosInfIscNfse;
        private readonly List<ItemInfIscNfse> _itensInfIscNfse;
        private readonly List<FaturaInfIscNfse> _faturasInfIscNfse;
        private readonly List<InformacaoAdicionalInfIscNfse> _informacoesAdicionaisInfIscNfse;

        private LoteInfIscNfse()
        {
            _recibosProvisoriosServicosInfIscNfse = new List<ReciboProvisorioServicoInfIscNfse>();
            _itensInfIscNfse = new List<ItemInfIscNfse>();
            _faturasInfIscNfse = new List<FaturaInfIscNfse>();
            _informacoesAdicionaisInfIscNfse = new List<InformacaoAdicionalInfIscNfse>();
        }

        public string versao { get { return "1.0"; } }
        public string CNPJ { get; protected set; }
        /// <summary>
        /// Evaluated at each read: the line Obter emits shows the local time of that call, such as
        /// HH:mm:ss on a 24-hour clock, not the time the batch was created.
        /// </summary>
        public string dhTrans { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); } }
        public static LoteInfIscNfse Criar()
        {
            return new LoteInfIscNfse();
        }

        public LoteInfIscNfse ComCNPJ(string cnpj)
        {
            CNPJ = cnpj;
            return this;
        }

        public void AdicionarReciboProvisorioServico(ReciboProvisorioServicoInfIscNfse reciboProvisorioServicoInfIsc)
        {
            _recibosProvisoriosServicosInfIscNfse.Add(reciboProvisorioServicoInfIsc);
        }

        public void AdicionarItem(ItemInfIscNfse itemInfIsc)
        {
            _itensInfIscNfse.Add(itemInfIsc);
        }

        /// <summary>
        /// Invoices are appended in array order. When the helper yields no elements, the list stays
        /// as it was.
        /// </summary>
        public void AdicionarFaturas(FaturaInfIscNfse[] faturaInfIscNfse)
        {
            var faturas = faturaInfIscNfse.ToListEmptyWhenNull();
            if (!faturas.Any())
            {
                return;
            }

            _faturasInfIscNfse.AddRange(faturas);
        }

        /// <summary>
        /// Observations are kept in insertion order and rendered after all other child blocks.
        /// </summary>
        public void AdicionarObservacao(InformacaoAdicionalInfIscNfse informacaoAdicionalInfIsc)
        {
            _informacoesAdicionaisInfIscNfse.Add(informacaoAdicionalInfIsc);
        }

        public IEnumerable<string> Obter()
        {
            var strings = new List<string>(new[]
                                    {
                                          "INCLUIR",
                                    });
            // Reflection lists versao, CNPJ and dhTrans as Name=Value lines. A CNPJ never set
            // appears as "CNPJ=" because a null argument formats as empty text.
            strings.AddRange(GetType().GetProperties().ToList().Select(propertyInfo => string.Format("{0}={1}", propertyInfo.Name, propertyInfo.GetValue(this))));
            strings.Add("SALVAR");
            // After SALVAR come receipts, items, invoices and observations, in that order.
            strings.AddRange(_recibosProvisoriosServicosInfIscNfse.SelectMany(rps => rps.Obter()));
            strings.AddRange(_itensInfIscNfse.SelectMany(rps => rps.Obter()));
            strings.AddRange(_faturasInfIscNfse.SelectMany(rps => rps.Obter()));
            strings.AddRange(_informacoesAdicionaisInfIscNfse.SelectMany(rps => rps.Obter()));
            return strings;
        }
    }
}
