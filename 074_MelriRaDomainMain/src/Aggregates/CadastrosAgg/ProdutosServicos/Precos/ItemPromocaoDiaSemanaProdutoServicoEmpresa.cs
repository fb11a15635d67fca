using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class ItemPromocaoDiaSemanaProdutoServicoEmpresa : ItemPromocaoProdutoServicoEmpresa
    {
        private readonly IEnumerable<DiaPromocao> _diasPromocao;

        public ItemPromocaoDiaSemanaProdutoServicoEmpresa(decimal precoPromocional, IEnumerable<DiaPromocao> diasPromocao, ObjectId promocaoReferencia)
            : base(precoPromocional, promocaoReferencia)
        {
            // The sequence is stored as given, without a copy. Later changes to it show through
            // DiasPromocao.
            _diasPromocao = diasPromocao;
        }

        public virtual IEnumerable<DiaPromocao> DiasPromocao
        {
            get
            {
                return _diasPromocao;
            }
        }

        /// <summary>
        /// Obtem o preco promocional desse item de promocao, sendo que o mesmo pode ser nulo e/ou o dia diferente 
        /// de acordo com o dia de hoje. Quando isso acontecer o retorno sera zero
        /// </summary>
        public override decimal ObterPrecoPromocional()
        {
            // Returns zero instead of the promotional price unless some entry matches today's
            // weekday and the current hour falls in its window. An empty DiasPromocao therefore
            // always yields zero. The clock is read separately for the day and for the hour.
            if (!DiasPromocao.Any(x => x.Dia.Equals(DateTime.Now.DayOfWeek) && HelperDateTime.HourBetween(DateTime.Now, x.HoraVigenciaInicial, x.HoraVigenciaFinal)))
                return decimal.Zero;

            return base.PrecoPromocional;
        }

        public ItemPromocaoDiaSemanaProdutoServicoEmpresa() : base() { }
    }
}
