/*
 * Promotion valid over a date range. Its validating constructor rejects a range that ends on an
 * earlier day than it starts, then stores both bounds and the RespeitarHorario flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Validation;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes
{
    public class PromocaoPeriodo : Promocao
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PromocaoPeriodo(string descricao, DateTime dataVigenciaInicial, DateTime dataVigenciaFinal, bool respeitarHorario, IEnumerable<ItemPromocao> itens, bool ativo = true, TimeSpan versao = default(TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : base(descricao, itens, ativo, versao, id)
        {
            // Only the date parts are compared, so on the same day a start at 18:00 and an end at
            // 08:00 still pass, while an end one day before the start is rejected.
            AssertionConcern.AssertArgumentFalse(dataVigenciaFinal.Date < dataVigenciaInicial.Date,
                "A Data de vigência final não pode ser menor que a Data da vigência inicial");

            this.DataVigenciaInicial = dataVigenciaInicial;
            this.DataVigenciaFinal = dataVigenciaFinal;
            this.RespeitarHorario = respeitarHorario;
        }

        /// <summary>
        /// Sets nothing, so both dates keep DateTime.MinValue and RespeitarHorario stays false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PromocaoPeriodo()
        {
        }

        public virtual DateTime DataVigenciaInicial { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual DateTime DataVigenciaFinal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual bool RespeitarHorario { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
    }
}
