/*
 * Holds the shared data of a movement that another movement points to: number, issue time, person
 * name, municipality and neighbourhood, the referenced movement's ObjectId, total and a type text.
 * All of these can be set only from this class or its subclasses, and subclasses add only their
 * PodeGerarDfr answer.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public abstract class MovimentacaoReferenciada
    {
        public virtual long Numero { get; protected set; }

        public virtual DateTime DataHoraEmissao { get; protected set; }

        public virtual string NomePessoa { get; protected set; }

        public virtual string MunicipioPessoa { get; protected set; }

        public virtual string BairroPessoa { get; protected set; }

        public virtual ObjectId MovimentacaoReferencia { get; protected set; }

        public virtual decimal Total { get; protected set; }

        public virtual string TipoMovimentacao { get; protected set; }

        /// <summary>
        /// Leaves every property at its default, for example Numero 0, Total 0 and the strings
        /// null.
        /// </summary>
        public MovimentacaoReferenciada()
        {
            
        }

        protected MovimentacaoReferenciada(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total, string tipoMovimentacao)
        {
            Numero = numero;
            DataHoraEmissao = dataHoraEmissao;
            NomePessoa = nomePessoa;
            MunicipioPessoa = municipioPessoa;
            BairroPessoa = bairroPessoa;
            MovimentacaoReferencia = movimentacaoReferencia;
            Total = total;
            TipoMovimentacao = tipoMovimentacao;
        }

        /// <summary>
        /// Each concrete subclass answers this itself, so it is not one of the constructor's values
        /// and does not depend on any stored property.
        /// </summary>
        public abstract bool PodeGerarDfr { get; }
    }
}
