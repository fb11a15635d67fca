/*
 * Shows the product DTOs handed in as a printable grid. The constructor wraps each DTO in a
 * ConsultaProduto and copies them into Lista. The IViewModelImprimirGrid members give the report a
 * fixed title, Retrato set to false and the tag "ResumoEnviadosParaAnalise".
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class EnviadosParaAnaliseViewModel : ViewModelDtoBase<IEnumerable<ConsultaProduto>>, IViewModelImprimirGrid
    {
        public EnviadosParaAnaliseViewModel(IEnumerable<ConsultaProdutoDto> produtos)
            : base(produtos.Select(x => new ConsultaProduto(x)))
        {
            Lista = new ObservableCollection<ConsultaProduto>(Dto);
        }


        public ObservableCollection<ConsultaProduto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public override void ProjectedAsViewModel()
        {

        }

        public override bool Valido
        {
            get
            {
                return true;
            }
        }

        public string TituloRelatorio
        {
            get { return "Produtos enviados para análise"; }
        }

        public string SubTituloRelatorio
        {
            // Reads Lista.Count at each call, so three rows give "Quantidade de registros: 3", and
            // later changes to Lista are reflected.
            get { return string.Format("Quantidade de registros: {0}", Lista.Count); }
        }

        public bool Retrato
        {
            get { return false; }
        }

        public string TagProperty
        {
            get { return "ResumoEnviadosParaAnalise"; }
        }
    }
}
