/*
 * Counter sequence for NFCe documents, tied to a series and a company, with a readable summary of
 * its current number.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaNFCe : SequenciaMovimentacaoSerie
    {
        public SequenciaNFCe(long contador, string serie, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(contador, serie, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        /// For Serie "1" and Contador 42 this yields "Série: 1 Número atual: 42"; a null Serie
        /// concatenates as empty text.
        /// </summary>
        public override string Descricao => "Série: " + Serie + " Número atual: " + Contador;

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.NFCe;

        /// <summary>
        /// Construtor para o esquema de relatórios
        /// </summary>
        public SequenciaNFCe()
        {
            ConstructorRelatorio();
        }
    }
}
