/*
 * Fluent builder that gathers price-change settings and, in Criar, picks which concrete
 * AlteracaoPreco to build from them. Each Setar method overwrites one field and returns the
 * factory for chaining. Fields never set keep their defaults of null, zero or false. Ativo, Versao
 * and Id from FactoryEntityBase are handed on to every branch except the manual one.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco
{
    public class AlteracaoPrecoFactory : FactoryEntityBase<AlteracaoPrecoFactory>
    {
        private string _descricao;
        private decimal _percentual;
        /// <summary>
        /// The tax, commission and fixed-cost percentages are used only when building a Markup; the
        /// other branches ignore them.
        /// </summary>
        private decimal _percentualImpostos;
        private decimal _percentualComissao;
        private decimal _percentualCustosFixos;
        private bool _margemBrutaDesconto;
        private bool _tipoCalculoMarkup;
        private decimal _valorAlterado;
        private decimal _valorBase;

        public virtual AlteracaoPrecoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        public virtual AlteracaoPrecoFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;

            return this;
        }

        public virtual AlteracaoPrecoFactory SetarPercentualImpostos(decimal percentualImpostos)
        {
            _percentualImpostos = percentualImpostos;

            return this;
        }

        public virtual AlteracaoPrecoFactory SetarPercentualComissao(decimal percentualComissao)
        {
            _percentualComissao = percentualComissao;

            return this;
        }

        public virtual AlteracaoPrecoFactory SetarPercentualCustosFixos(decimal percentualCustosFixos)
        {
            _percentualCustosFixos = percentualCustosFixos;

            return this;
        }

        public virtual AlteracaoPrecoFactory SetarTipoCalculoParaMarkup(bool tipoCalculoMarkup)
        {
            _tipoCalculoMarkup = tipoCalculoMarkup;

            return this;
        }

        public virtual AlteracaoPrecoFactory SetarMargemBrutaDesconto(bool margemBrutaDesconto)
        {
            _margemBrutaDesconto = margemBrutaDesconto;

            return this;
        }

        public virtual AlteracaoPrecoFactory SetarValorBase(decimal valorBase)
        {
            _valorBase = valorBase;

            return this;
        }

        public virtual AlteracaoPrecoFactory SetarValorAlterado(decimal valorAlterado)
        {
            _valorAlterado = valorAlterado;

            return this;
        }

        public virtual AlteracaoPreco Criar()
        {
            // Branches are checked in order: a positive altered value wins over every flag, then
            // markup, then the discount margin, otherwise plain gross margin. For example,
            // _valorAlterado 10 with _tipoCalculoMarkup true still yields AlteracaoPrecoManual. A
            // zero or negative altered value falls through to the flags, and with no flag set the
            // result is MargemBruta.
            if (_valorAlterado > 0)
                return new AlteracaoPrecoManual(_valorAlterado);

            else if (_tipoCalculoMarkup)
                return new Markup(_descricao, _percentual, _valorBase, _percentualImpostos, _percentualComissao, _percentualCustosFixos, Ativo, Versao, Id);

            else if (_margemBrutaDesconto)
                return new MargemBrutaDesconto(_descricao, _percentual, _valorBase, Ativo, Versao, Id);

            else
                return new MargemBruta(_descricao, _percentual, _valorBase, Ativo, Versao, Id);
        }
    }
}
