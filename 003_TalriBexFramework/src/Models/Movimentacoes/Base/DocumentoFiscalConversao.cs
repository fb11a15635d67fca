/*
 * Holds the fiscal-document fields shared by converted documents. SetarDocumentoFiscal stores the
 * model, series and import note and starts an empty reference list, and
 * AdicionarMovimentacaoReferenciada appends references to earlier movements found in
 * InformacaoPropriedade.Movimentacoes.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas.Movimentacoes;
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Movimentacoes.Base
{
    public abstract class DocumentoFiscalConversao : DocumentoAuxiliarConversao
    {
        public void SetarDocumentoFiscal(string modelo, string serie, string observacaoDocumentoImportado)
        {
            Modelo = modelo;
            Serie = serie;
            ObservacaoDocumentoImportado = observacaoDocumentoImportado;
            // The list is created only here, so SetarDocumentoFiscal has to run before
            // AdicionarMovimentacaoReferenciada, and calling it again drops references already
            // added.
            MovimentacoesReferenciadas = new List<MovimentacaoReferenciada>();
        }

        public void AdicionarMovimentacaoReferenciada(int idMovimentacao)
        {
            if (idMovimentacao == 0)
            {
                return;
            }

            // An id missing from the lookup leaves movimentacao null, and the reference is skipped
            // without error, just as id 0 is above.
            InformacaoPropriedade.Movimentacoes.TryGetValue(idMovimentacao, out var movimentacao);

            if (movimentacao == null)
            {
                return;
            }

            var movimentacaoReferenciada = new MovimentacaoReferenciada(movimentacao.Numero, movimentacao.TipoMovimentacao,
                movimentacao.DataEmissao, movimentacao.NomePessoa, movimentacao.NumeroSequencialEcf, movimentacao.ObjectId);

            MovimentacoesReferenciadas.Add(movimentacaoReferenciada);
        }

        public string Modelo { get; private set; }
        public string Serie { get; private set; }
        public string ObservacaoDocumentoImportado { get; private set; }
        public IList<MovimentacaoReferenciada> MovimentacoesReferenciadas { get; private set; }
    }
}
