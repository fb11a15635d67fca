/*
 * Base for the optional remessa sections. A CSTIPIDtoNull-style IPIDtoNull DTO is not projected,
 * and a section with no detail view model counts as valid with no pendencies.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public abstract class TributacaoIpiRemessaViewModel : TributacaoIpiBaseViewModel
    {
        protected TributacaoIpiRemessaViewModel(IPIDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            // Skipping projection leaves IPIViewModel null, which Valido below reads as nothing to
            // validate.
            if(Dto is IPIDtoNull) return;
            base.ProjectedAsViewModel();
        } 
        
        public override bool Valido
        {
            get { return IPIViewModel == null || base.Valido; }
        }

        public override string[] Pendencies
        {
            // A valid section returns an empty array instead of the base list.
            get { return Valido ? Enumerable.Empty<string>().ToArray() : base.Pendencies; }
        }

        public abstract string Titulo { get;  }

        public string SubTitulo
        {
            get { return "Percentual, Base de cálculo..."; }
        }
    }
}
