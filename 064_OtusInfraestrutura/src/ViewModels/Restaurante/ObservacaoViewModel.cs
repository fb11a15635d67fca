/*
 * Holds an observation text and an optional group name, both upper-cased when constructed, and
 * joins them for display.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class ObservacaoViewModel : BindableBase
    {
        #region Propriedades

        public string DescricaoGrupo
        {
            get { return GetProperty(() => DescricaoGrupo); }
            set { SetProperty(() => DescricaoGrupo, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string DescricaoCompleta
        {
            // For example, group "BEBIDA" with "SEM GELO" gives "BEBIDA: SEM GELO", and an empty
            // or null group gives "SEM GELO".
            get { return DescricaoGrupo.IsNullOrEmpty() ? Descricao : $"{DescricaoGrupo}: {Descricao}"; }            
        }

        #endregion

        #region Constutor

        /// <summary>
        /// ToUpper is called on both arguments, so neither may be null. Callers that have no group
        /// pass string.Empty.
        /// </summary>
        public ObservacaoViewModel(string descricaoGrupo, string descricao)
        {
            DescricaoGrupo = descricaoGrupo.ToUpper();
            Descricao = descricao.ToUpper();
        }

        #endregion
    }
}
