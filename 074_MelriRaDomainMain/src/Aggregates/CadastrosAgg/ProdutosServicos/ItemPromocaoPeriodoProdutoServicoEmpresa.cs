/*
 * Works out whether a period promotion's price applies at the current moment.
 * ObterPrecoPromocional checks DateTime.Now against the stored validity window and returns the
 * inherited PrecoPromocional inside it, or zero outside it. RespeitarHorario picks between
 * comparing exact timestamps and comparing whole calendar days.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public partial class ItemPromocaoPeriodoProdutoServicoEmpresa : ItemPromocaoProdutoServicoEmpresa
    {
        #region Attributes

        private readonly DateTime _dataVigenciaInicial;
        private readonly DateTime _dataVigenciaFinal;
        private readonly bool _respeitarHorario;

        #endregion

        #region Constructors

        public ItemPromocaoPeriodoProdutoServicoEmpresa()
        {
        }

        #endregion

        #region Get, Set

        public virtual DateTime DataVigenciaInicial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dataVigenciaInicial; }
        }

        public virtual DateTime DataVigenciaFinal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dataVigenciaFinal; }
        }

        public virtual bool RespeitarHorario
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _respeitarHorario; }
        }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override decimal ObterPrecoPromocional()
        {
            // With RespeitarHorario set, the clock times of both bounds count. Example: a window
            // starting on day 5 at 10:00 does not match day 5 at 08:00.
            if (RespeitarHorario)
            {
                if(DateTime.Now >= DataVigenciaInicial && DateTime.Now <= DataVigenciaFinal)
                    return base.PrecoPromocional;
            }
            else
            {
                // Date drops the time of the start bound, and ToFinalDia stretches the end bound,
                // so whole days count. The day 5 at 08:00 case from above now falls inside the
                // window.
                if(DateTime.Now >= DataVigenciaInicial.Date && DateTime.Now <= DataVigenciaFinal.ToFinalDia())
                    return base.PrecoPromocional;
            }

            // Zero is the result both outside the window and before the values are loaded.
            return decimal.Zero;
        }

        #endregion
    }
}
