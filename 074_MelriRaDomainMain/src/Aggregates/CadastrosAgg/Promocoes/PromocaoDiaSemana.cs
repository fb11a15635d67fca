/*
 * Promotion that applies on chosen weekdays, with a step run after MongoDB deserialization that
 * turns days stored under the extra element DiasSemana into DiaPromocao entries. Elements without
 * a mapped member land in ExtraElements, and the driver calls EndInit on ISupportInitialize types
 * once the document has been read.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes
{
    public class PromocaoDiaSemana : Promocao, ISupportInitialize
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PromocaoDiaSemana(string descricao, IEnumerable<DiaPromocao> diasPromocao, IEnumerable<ItemPromocao> itens, bool ativo = true, TimeSpan versao = default(TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : base(descricao, itens, ativo, versao, id)
        {
            this.DiasPromocao = diasPromocao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PromocaoDiaSemana()
        {
        }

        public virtual IEnumerable<DiaPromocao> DiasPromocao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MongoDB.Bson.Serialization.Attributes.BsonExtraElements]
        public virtual IDictionary<string, object> ExtraElements { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } 

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void BeginInit()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void EndInit()
        {
            if(this.ExtraElements != null)
            {
                object diasPromocao;
                // The key is removed even when DiasPromocao already holds days, so it is not
                // carried along in ExtraElements.
                if(this.ExtraElements.TryGetValue("DiasSemana", out diasPromocao))
                {
                    // Each stored day is later unboxed straight to DayOfWeek, so the values must
                    // be boxed Int32, e.g. 1 becomes Monday.
                    var dias = ((IList<object>)diasPromocao);
                    this.ExtraElements.Remove("DiasSemana");

                    if(this.DiasPromocao == null || !this.DiasPromocao.Any())
                    {
                        // Each day covers the whole of today, 00:00:00 to 23:59:59. The Select is
                        // not materialized, so every enumeration builds new DiaPromocao objects
                        // from the date of that moment.
                        this.DiasPromocao =
                            dias
                            .Select(
                                dayOfWeek =>
                                    DiaPromocao.Criar()
                                    .ComDia((DayOfWeek)dayOfWeek)
                                    .ComHoraVigenciaInicial(DateTime.Today.Date)
                                    .ComHoraVigenciaFinal(DateTime.Today.Date.AddDays(1).AddSeconds(-1)));
                    }
                }
            }
        }
    }
}
