/*
 * Collects the fields of a transfer between accounts through chained setters, each storing one
 * value and returning the same factory. Criar then passes them all to the Transferencia
 * constructor, together with Ativo, Versao and Id from the FactoryEntityBase base. Setters may be
 * called in any order and more than once, and the last value wins. Any field never set reaches the
 * constructor as its C# default: null for accounts and strings, zero for the amount. State is kept
 * after Criar, so a second call builds another transfer from the same values.
 */
using System;

using MongoDB.Bson;

using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;

using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias
{
    public class TransferenciaFactory : FactoryEntityBase<TransferenciaFactory>
    {
        private Conta contaOrigem;
        private Conta contaDestino;
        private string descricao;
        private string documento;
        private DateTime dataHoraCompetencia;
        private ObjectId empresaReferencia;
        private decimal valor;
        private string observacao;
        private ObjectId empresaDestinoReferencia;

        public virtual TransferenciaFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            this.empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual TransferenciaFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // A string that ObjectId.TryParse rejects raises no error: the boolean result is
            // discarded, and the out argument still overwrites the field with the default
            // ObjectId, replacing any earlier value.
            ObjectId.TryParse(empresaReferencia, out this.empresaReferencia);
            return this;
        }

        public virtual TransferenciaFactory SetarContaOrigem(Conta contaOrigem)
        {
            this.contaOrigem = contaOrigem;
            return this;
        }

        public virtual TransferenciaFactory SetarContaDestino(Conta contaDestino)
        {
            this.contaDestino = contaDestino;
            return this;
        }

        public virtual TransferenciaFactory SetarDescricao(string descricao)
        {
            this.descricao = descricao;
            return this;
        }

        public virtual TransferenciaFactory SetarDocumento(string documento)
        {
            this.documento = documento;
            return this;
        }

        public virtual TransferenciaFactory SetarObservacao(string observacao)
        {
            this.observacao = observacao;
            return this;
        }

        public virtual TransferenciaFactory SetarValor(decimal valor)
        {
            this.valor = valor;
            return this;
        }

        public virtual TransferenciaFactory SetarDataHoraCompetencia(DateTime dataHoraCompetencia)
        {
            this.dataHoraCompetencia = dataHoraCompetencia;
            return this;
        }

        public virtual TransferenciaFactory SetarEmpresaDestinoReferencia(string empresaDestino)
        {
            // Unlike the source company, which also has an ObjectId overload, the destination
            // company is accepted only as a string and is converted by TryParseReferencia.
            empresaDestinoReferencia = empresaDestino.TryParseReferencia();
            return this;
        }

        public virtual Transferencia Criar()
        {
            return new Transferencia(
                empresaReferencia,
                empresaDestinoReferencia,
                contaOrigem,
                contaDestino,
                descricao,
                documento,
                observacao,
                valor,
                dataHoraCompetencia,
                Ativo,
                Versao,
                Id
            );
        }
    }
}
