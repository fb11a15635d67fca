/*
 * Option without paging whose search can draw on data handed in through SetarDados, which is
 * stored for subclasses.
 */
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using DevExpress.Mvvm;
using System;
using System.Windows;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class OpcaoDados<TDados> : OpcaoSemPaginacao
    {
        protected TDados Dados;

        /// <summary>
        /// Replaces the base search without the loader: the result is stored and published, and any
        /// error appears in a dialog.
        /// </summary>
        protected override async Task Pesquisar()
        {
            try
            {
                _resultado = await ExecutarPesquisa();
                OnResultadoEvent(_resultado);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
        }

        public void SetarDados(TDados dados)
        {
            Dados = dados;
        }
    }
}
