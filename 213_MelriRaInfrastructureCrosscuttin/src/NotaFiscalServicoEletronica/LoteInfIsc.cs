/*
 * Builds a batch for one CNPJ out of four lists: receipts, items, invoices and additional
 * information of the InfIsc kind. It renders the batch as text lines. After Criar and ComCNPJ, the
 * Adicionar methods fill the lists. Obter then writes an INCLUIR … SALVAR header from the public
 * properties, followed by each child's lines.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class LoteInfIsc
    {
        private readonly List<ReciboProvisorioServicoInfIsc> _recibosProvisoriosServicosInfIsc;
        private readonly List<ItemInfIsc> _itensInfIsc;
        private readonly List<FaturaInfIsc> _faturasInfIsc;
        private readonly List<InformacaoAdicionalInfIsc> _informacoesAdicionaisInfIsc;

        private LoteInfIsc()
        {
            _recibosProvisoriosServicosInfIsc = new List<ReciboProvisorioServicoInfIsc>();
            _itensInfIsc = new List<ItemInfIsc>();
            _faturasInfIsc = new List<FaturaInfIsc>();
            _informacoesAdicionaisInfIsc = new List<InformacaoAdicionalInfIsc>();
        }

        /// <summary>
        /// Constant, written as versao=1.0.
        /// </summary>
        public string versao { get { return "1.0"; } }
        public string CNPJ { get; protected set; }
        /// <summary>
        /// Computed on every read, so the header carries the local time at which Obter runs, to the
        /// second on a 24-hour clock.
        /// </summary>
        public string dhTrans { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); } }
        public static LoteInfIsc Criar()
        {
            return new LoteInfIsc();
        }

        public LoteInfIsc ComCNPJ(string cnpj)
        {
            CNPJ = cnpj;
            return this;
        }

        public void AdicionarReciboProvisorioServico(ReciboProvisorioServicoInfIsc reciboProvisorioServicoInfIsc)
        {
            _recibosProvisoriosServicosInfIsc.Add(reciboProvisorioServicoInfIsc);
        }

        public void AdicionarItem(ItemInfIsc itemInfIsc)
        {
            _itensInfIsc.Add(itemInfIsc);
        }

        /// <summary>
        /// Appends invoices in array order. An empty list from the helper adds nothing.
        /// </summary>
        public void AdicionarFaturas(FaturaInfIsc[] faturaInfIsc)
        {
            var faturas = faturaInfIsc.ToListEmptyWhenNull();
            if (!faturas.Any())
            {
                return;
            }

            _faturasInfIsc.AddRange(faturas);
        }

        public void AdicionarObservacao(InformacaoAdicionalInfIsc informacaoAdicionalInfIsc)
        {
            _informacoesAdicionaisInfIsc.Add(informacaoAdicionalInfIsc);
        }

        public IEnumerable<string> Obter()
        {
            var strings = new List<string>(new[]
                                    {
                                          "INCLUIR",
                                    });
            // Header lines come from versao, CNPJ and dhTrans. None of these getters reads the
            // lists, so Obter also works on an empty batch. An unset CNPJ prints as "CNPJ=".
            strings.AddRange(GetType().GetProperties().ToList().Select(propertyInfo => string.Format("{0}={1}", propertyInfo.Name, propertyInfo.GetValue(this))));
            strings.Add("SALVAR");
            // Child lines follow in a fixed order: receipts, items, invoices, then additional
            // information, each in insertion order.
            strings.AddRange(_recibosProvisoriosServicosInfIsc.SelectMany(rps => rps.Obter()));
            strings.AddRange(_itensInfIsc.SelectMany(rps => rps.Obter()));
            strings.AddRange(_faturasInfIsc.SelectMany(rps => rps.Obter()));
            strings.AddRange(_informacoesAdicionaisInfIsc.SelectMany(rps => rps.Obter()));
            return strings;
        }
    }
}
