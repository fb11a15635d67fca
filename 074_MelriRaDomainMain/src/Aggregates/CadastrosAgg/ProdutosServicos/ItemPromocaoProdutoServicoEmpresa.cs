using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public abstract class ItemPromocaoProdutoServicoEmpresa
    {
        private readonly decimal _precoPromocional;
        private readonly ObjectId _promocaoReferencia;

        #region Constructores

        /// <summary>
        /// Both values are kept as given, with no range check on the price.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ItemPromocaoProdutoServicoEmpresa(decimal precoPromocional, ObjectId promocaoReferencia)
        {
            _precoPromocional = precoPromocional;
            _promocaoReferencia = promocaoReferencia;
        }

        public ItemPromocaoProdutoServicoEmpresa()
        {
        }

        #endregion

        #region Get, Set

        public virtual decimal PrecoPromocional
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _precoPromocional; }
        }

        public virtual ObjectId PromocaoReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _promocaoReferencia; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Implementations return the price when their own rule holds at call time, and zero
        /// otherwise.
        /// </summary>
        public abstract decimal ObterPrecoPromocional();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ItemPromocaoProdutoServicoEmpresa Criar(Promocao promocao, ItemPromocao itemPromocao)
        {
            // Stays null unless a lambda runs, so callers can get null back.
            ItemPromocaoProdutoServicoEmpresa item = null;

            // The closure writes to the outer item. The price comes from itemPromocao, and the
            // dates, the time flag and the Id come from the promotion.
            promocao.ToDo<PromocaoPeriodo>(x => item = new ItemPromocaoPeriodoProdutoServicoEmpresa(itemPromocao.PrecoPromocional
                                                                                                    , x.DataVigenciaInicial
                                                                                                    , x.DataVigenciaFinal
                                                                                                    , x.RespeitarHorario
                                                                                                    , x.Id));

            // This runs after the period branch, so if both lambdas ran, this assignment would
            // overwrite the earlier one.
            promocao.ToDo<PromocaoDiaSemana>(x => item = new ItemPromocaoDiaSemanaProdutoServicoEmpresa(itemPromocao.PrecoPromocional
                                                                                                      , x.DiasPromocao
                                                                                                      , x.Id));

            return item;
        }

        #endregion
    }
}
