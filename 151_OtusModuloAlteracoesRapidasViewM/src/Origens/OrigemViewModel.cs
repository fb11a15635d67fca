/*
 * Abstract base for the source view models: the protected constructor sets Codigo and Descricao
 * once, CamposFiltro and CamposAlterar are bindable lists, and abstract members make each subclass
 * decide which parts of the view are visible and which OpcaoOrigemDadosAlteracaoRapida it returns.
 */
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.OrigensAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Campos;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Origens
{
    public abstract class OrigemViewModel : BindableBase
    {
        public abstract Visibility CamposFiltroVisivel { get; }

        public abstract Visibility CampoNumeroItensVisivel { get; }

        public int Codigo { get; protected set; }

        public string Descricao { get; protected set; }

        /// <summary>
        /// Neither list is created here; the subclasses shown assign both in their constructors,
        /// and a replacement goes through SetProperty so bindings see the new instance.
        /// </summary>
        public Lista<CampoViewModel> CamposFiltro
        {
            get { return GetProperty(() => CamposFiltro); }
            set { SetProperty(() => CamposFiltro, value); }
        }

        public Lista<CampoViewModel> CamposAlterar
        {
            get { return GetProperty(() => CamposAlterar); }
            set { SetProperty(() => CamposAlterar, value); }
        }

        protected OrigemViewModel(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public abstract OpcaoOrigemDadosAlteracaoRapida ObterOrigem();
    }
}
