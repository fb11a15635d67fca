/*
 * Builds the outgoing PBM request file that effects a transaction. The fluent Com... methods each
 * store one value on the instance and return it, so calls can be chained. ObterArquivo then reads
 * all of that state. It builds one header record and appends one item record for each distinct
 * barcode among the sold products. The file's lines are the header record's content.
 * ProdutosVendidos must be set before ObterArquivo runs, because it is enumerated there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class EnvioEfetivacaoTransacao : ArquivoPbm<EnvioEfetivacaoTransacao, RespostaEfetivacaoTransacao>
    {
        #region [ OPTIONS ]
        /// <summary>
        /// CodigoMensagem, CodigoProcessamento and CodigoFormatoMensagens are fixed constants
        /// copied into every header record. The remaining values come only from the Com... setters.
        /// </summary>
        public string CodigoMensagem
        {
            get
            {
                return "0200";
            }
        }
        public string CodigoProcessamento
        {
            get
            {
                return "800300";
            }
        }
        public string Operadora
        {
            get;
            protected set;
        }
        public string NumeroAutorizacao
        {
            get;
            protected set;
        }
        public string CodigoFormatoMensagens
        {
            get
            {
                return "003";
            }
        }
        public string CnpjEstabelecimento
        {
            get;
            protected set;
        }
        public string CodigoTerminal
        {
            get;
            protected set;
        }
        public string HoraLocal
        {
            get;
            protected set;
        }
        public string DataLocal
        {
            get;
            protected set;
        }
        public string NumeroCartao
        {
            get;
            protected set;
        }
        public long NumeroDocumentoFiscal
        {
            get;
            protected set;
        }
        public int IndicadorContinuacao
        {
            get;
            protected set;
        }
        public int ItensElegibilidade
        {
            get;
            protected set;
        }
        public IEnumerable<IProdutoVendido> ProdutosVendidos
        {
            get;
            protected set;
        }
        /// <summary>
        /// This request reports an empty Funcao to the ArquivoPbm base.
        /// </summary>
        public override string Funcao
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion

        #region [ PMB-METHODS ]
        /// <summary>
        /// NumeroSequencial is six digits and CodigoTerminal is left-filled by their setters. For
        /// example, sequence 42 and terminal "7" give "000042_007.001".
        /// </summary>
        public override string ObterNomeArquivo() => string.Format("{0}_{1}.001", NumeroSequencial, CodigoTerminal);

        /// <summary>
        /// Any returned lines are accepted without inspecting them.
        /// </summary>
        public override bool ValidarArquivo(IEnumerable<string> retorno) => true;

        protected override IEnumerable<string> ObterArquivo()
        {
            // The header maps NumeroSequencial to NsuEstabelecimento and NumeroAutorizacao to
            // NsuAdministradora. Other fields map by name.
            var registro01 = new EnvioEfetivacaoTransacaoReq
            {
                CodigoMensagem = CodigoMensagem,
                CodigoProcesso = CodigoProcessamento,
                NsuEstabelecimento = NumeroSequencial,
                NomeOperadora = Operadora,
                NsuAdministradora = NumeroAutorizacao,
                CodigoFormatoMensagens = CodigoFormatoMensagens,
                CnpjEstabelecimento = CnpjEstabelecimento,
                CodigoTerminal = CodigoTerminal,
                HoraLocal = HoraLocal,
                DataLocal = DataLocal,
                NumeroCartao = NumeroCartao,
                NumeroDocumentoFiscal = NumeroDocumentoFiscal,
                Continuacao = IndicadorContinuacao,
                ItensElebibilidade = ItensElegibilidade
            };

            // Products are merged by CodigoBarras. A repeated barcode adds its Quantidade to the
            // first entry with that code instead of adding a new item. For example, sales of one
            // barcode with quantities 2 and 3 yield a single item with 5.
            var produtos = new List<dynamic>();

            foreach (IProdutoVendido itemVendido in ProdutosVendidos)
            {
                dynamic produto = itemVendido.Obter();
                if (produtos.Any(x => x.CodigoBarras == produto.CodigoBarras))
                {
                    var produtoExistente = produtos.FirstOrDefault(x => x.CodigoBarras == produto.CodigoBarras);
                    // The kept entry is the object Obter returned for the first occurrence. It is
                    // changed in place, and its prices, DadosComplementares and TipoEmbalagem win
                    // over later duplicates.
                    produtoExistente.Quantidade += produto.Quantidade;
                }
                else
                {
                    produtos.Add(produto);
                }
            }

            // Each item record gets a zero-based position in first-seen barcode order. Three
            // distinct barcodes get indexes 0, 1 and 2.
            var registroItemIndex = 0;
            foreach (var produto in produtos)
            {
                var registroItemReq = new EnvioEfetivacaoTransacaoItemReq(registroItemIndex)
                {
                    CodigoProduto = produto.CodigoBarras,
                    Quantidade = produto.Quantidade,
                    PrecoBruto = produto.PrecoBruto,
                    PrecoLiquido = produto.PrecoLiquido,
                    DadosComplementares = produto.DadosComplementares,
                    TipoEmbalagem = produto.TipoEmbalagem
                };

                // Each item's content lines are appended to the header record, so the header's
                // content also carries all items.
                registro01.AdicionarProduto(registroItemReq.Conteudo.Conteudo);
                registroItemIndex += 1;
            }
            // The returned lines are the header record's content, which now includes every
            // appended item.
            return registro01.Conteudo.Conteudo;
        }
        #endregion

        #region [ PMB-METHODS (EXTENDABLES) ]
        public EnvioEfetivacaoTransacao ComNumeroSequencial(int numeroSequencial)
        {
            // The "000000" format pads to at least six digits, so 42 becomes "000042". Values
            // above 999999 keep all their digits.
            NumeroSequencial = numeroSequencial.ToString("000000");
            return this;
        }
        public EnvioEfetivacaoTransacao ComOperadora(string operadora)
        {
            Operadora = operadora;
            return this;
        }
        public EnvioEfetivacaoTransacao ComNumeroAutorizacao(string numeroAutorizacao)
        {
            NumeroAutorizacao = numeroAutorizacao;
            return this;
        }
        public EnvioEfetivacaoTransacao ComCnpjEstabelecimento(string cnpjEstabelecimento)
        {
            CnpjEstabelecimento = cnpjEstabelecimento;
            return this;
        }
        public EnvioEfetivacaoTransacao ComCodigoTerminal(string codigoTerminal)
        {
            // The terminal code is passed to the left-fill helper with width 3 and '0'. The stored
            // result is used both in the header and in the file name.
            CodigoTerminal = HelperString.PreencherComCaractereEsquerda(codigoTerminal, 3, '0');
            return this;
        }
        public EnvioEfetivacaoTransacao ComHoraLocal(DateTime horaLocal)
        {
            // The time is stored as a string in the FormatoHora.HHmmss format chosen here, not as
            // a DateTime.
            HoraLocal = HelperTime.FormatarHora(horaLocal, FormatoHora.HHmmss);
            return this;
        }
        public EnvioEfetivacaoTransacao ComDataLocal(DateTime dataLocal)
        {
            // The FormatoData.MMdd format chosen here stores month and day only.
            DataLocal = HelperDate.FormatarData(dataLocal, FormatoData.MMdd);
            return this;
        }
        public EnvioEfetivacaoTransacao ComNumeroCartao(string numeroCartao)
        {
            NumeroCartao = numeroCartao;
            return this;
        }
        public EnvioEfetivacaoTransacao ComNumeroDocumentoFiscal(long numeroDocumentoFiscal)
        {
            NumeroDocumentoFiscal = numeroDocumentoFiscal;
            return this;
        }
        public EnvioEfetivacaoTransacao ComIndicadorContinuacao(int indicadorContinuacao)
        {
            IndicadorContinuacao = indicadorContinuacao;
            return this;
        }
        public EnvioEfetivacaoTransacao ComItensElegibilidade(int itensElegibilidade)
        {
            ItensElegibilidade = itensElegibilidade;
            return this;
        }
        public EnvioEfetivacaoTransacao ComProdutosVendidos(IEnumerable<IProdutoVendido> produtosVendidos)
        {
            // The sequence is stored as given and enumerated only inside ObterArquivo. Its
            // contents at that moment decide the items.
            ProdutosVendidos = produtosVendidos;
            return this;
        }
        #endregion
    }
}
