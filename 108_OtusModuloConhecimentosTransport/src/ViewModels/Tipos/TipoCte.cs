/*
 * Base for each CT-e type option: a numeric code and a display description set through the
 * constructor, plus the view model type to instantiate.
 */
namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Tipos
{
    public abstract class TipoCte
    {
        public int Codigo { get; protected set; }

        public string Descricao { get; protected set; }

        public abstract System.Type ViewModel { get; }

        protected TipoCte(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }
    }
}
