/*
 * Extends the invoice conversion with electronic-document data. SetarDocumentoFiscalEletronico
 * first resolves the numbering sequence to reference, using the sequence type fixed at
 * construction, then parses the DANFE and consumer indicators from strings. The Adicionar methods
 * fill two lists created in the constructor. One holds the CPF/CNPJ entries allowed to obtain the
 * XML. The other holds referenced fiscal documents: coupons, access keys or rural producer notes,
 * built either from explicit values or from a movement looked up by id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas;
using TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas.DocumentosFiscais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Movimentacoes.Base
{
    public class DocumentoFiscalEletronicoConversao : NotaFiscalConversao
    {
        /// <summary>
        /// Kept as an int because it is used as the key into InformacaoPropriedade.Numeracoes.
        /// </summary>
        private readonly int _tipoSequenciaMovimentacao;

        public DocumentoFiscalEletronicoConversao(TipoSequenciaMovimentacao tipoSequenciaMovimentacao)
        {
            _tipoSequenciaMovimentacao = (int)tipoSequenciaMovimentacao;
            ListaCpfCnpjAutorizacaoObterXmlDaNfe = new List<string>();
            DocumentosFiscaisReferenciados = new List<DocumentoFiscalReferenciado>();
        }

        public void SetarDocumentoFiscalEletronico(string orientacaoDanfe, string indicadorPresencaComprador, string ieSubstitutoTributario, string indicadorOperacaoConsumidorFinal, string observacaoInteresseFisco)
        {
            SetarSequenciaMovimentacao();
            
            OrientacaoDanfe = orientacaoDanfe.StringToEnum<TipoOrientacaoDanfe>();
            IndicadorPresencaComprador = indicadorPresencaComprador.StringToEnum<TipoIndicadorPresencaComprador>();
            IeSubstitutoTributario = ieSubstitutoTributario;
            IndicadorOperacaoConsumidorFinal = indicadorOperacaoConsumidorFinal.StringToEnum<TipoIndicadorOperacaoConsumidorFinal>();
            ObservacaoInteresseFisco = observacaoInteresseFisco;
        }

        private void SetarSequenciaMovimentacao()
        {
            // Takes the ObjectId of the first numbering registered for that sequence type; when
            // that collection is empty the reference becomes null.
            SequenciaMovimentacaoReferencia = InformacaoPropriedade.Numeracoes[_tipoSequenciaMovimentacao].FirstOrDefault()?.ObjectId;
        }

        public void AdicionarPessoaAutorizadaObterXmlNfe(string cpfCnpj)
        {
            // Entries are appended as given, with no validation or duplicate check.
            ListaCpfCnpjAutorizacaoObterXmlDaNfe.Add(cpfCnpj);
        }

        public void AdicionarCupomFiscalReferenciado(int numeroEcf, int numeroCoo)
        {
            DocumentosFiscaisReferenciados.Add(new CupomFiscalReferenciado(numeroEcf, numeroCoo));
        }

        public void AdicionarCupomFiscalReferenciado(int idMovimentacao)
        {
            if (idMovimentacao == 0)
            {
                return;
            }

            InformacaoPropriedade.Movimentacoes.TryGetValue(idMovimentacao, out var movimentacao);

            // Only a movement whose TipoMovimentacao string parses to CupomFiscal is referenced;
            // an unknown id or any other type is ignored without error.
            if (movimentacao == null || movimentacao.TipoMovimentacao.StringToEnum<TipoMovimentacao>() != TipoMovimentacao.CupomFiscal)
            {
                return;
            }

            DocumentosFiscaisReferenciados.Add(new CupomFiscalReferenciado(movimentacao));
        }

        public void AdicionarChaveAcessoReferenciado(string chaveAcesso, int idMovimentacao)
        {
            // When the key passes IsNotNullOrEmpty it takes precedence and idMovimentacao is
            // ignored; otherwise the key is taken from the movement with that id.
            if (chaveAcesso.IsNotNullOrEmpty())
            {
                DocumentosFiscaisReferenciados.Add(new ChaveAcessoReferenciado(chaveAcesso));
            }
            else
            {
                AdicionarChaveAcesso(idMovimentacao);
            }
        }

        private void AdicionarChaveAcesso(int idMovimentacao)
        {
            if (idMovimentacao == 0)
            {
                return;
            }

            InformacaoPropriedade.Movimentacoes.TryGetValue(idMovimentacao, out var movimentacao);

            // Skips a zero id, an id not found and a movement without an access key, so nothing is
            // added in those cases.
            if (string.IsNullOrEmpty(movimentacao?.ChaveAcesso))
            {
                return;
            }

            DocumentosFiscaisReferenciados.Add(new ChaveAcessoReferenciado(movimentacao.ChaveAcesso));
        }

        public void AdicionarNotaFiscalProdutorRuralReferenciado(int ufCodigoIbge, int mes, int ano, string serie, string numero,
            string cnpj, string cpf, string ie, string modelo, string chaveDeAcessoCte)
        {
            // Builds a DateTime from month and year by adding both to year 1, month 1. For
            // example, mes 3 and ano 10 give month 4 of year 11, and mes 12 rolls over to month 1
            // of the following year; the day is always 1.
            var dataMesAno = System.DateTime.MinValue;
            dataMesAno = dataMesAno.AddMonths(mes);
            var dataAnoMes = dataMesAno.AddYears(ano);

            DocumentosFiscaisReferenciados.Add(new NotaFiscalProdutoRuralReferenciado(ufCodigoIbge, dataAnoMes, serie,
            numero, cnpj, cpf, ie, modelo, chaveDeAcessoCte));
        }

        public string SequenciaMovimentacaoReferencia { get; private set; }
        public TipoOrientacaoDanfe OrientacaoDanfe { get; private set; }
        public TipoIndicadorPresencaComprador IndicadorPresencaComprador { get; private set; }
        public string IeSubstitutoTributario { get; private set; }

        public IList<string> ListaCpfCnpjAutorizacaoObterXmlDaNfe { get; }
        public IList<DocumentoFiscalReferenciado> DocumentosFiscaisReferenciados { get; }
        public TipoIndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { get; private set; }
        public string ObservacaoInteresseFisco { get; private set; }
    }
}
