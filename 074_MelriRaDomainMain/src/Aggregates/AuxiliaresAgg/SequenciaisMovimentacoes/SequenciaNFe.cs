/*
 * Counter sequence for NFe documents, tied to a series and a company, that reports itself with the
 * NFE type.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaNFe : SequenciaMovimentacaoSerie
    {
        public SequenciaNFe(long contador, string serie, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(contador, serie, empresaReferencia, ativo, versao, id)
        {
        }

        /// <summary>
        /// Series "2" with Contador 1500 gives "Série: 2 Número atual: 1500"; the text matches
        /// SequenciaNFCe, so only Tipo tells the two apart.
        /// </summary>
        public override string Descricao => "Série: " + Serie + " Número atual: " + Contador;

        public override TipoSequenciaMovimentacao Tipo => TipoSequenciaMovimentacao.NFE;

        /// <summary>
        /// Construtor para o esquema de relatórios
        /// </summary>
        public SequenciaNFe()
        {
            ConstructorRelatorio();
        }
    }
}
