/*
 * Base for options that fetch a single unpaged result. The command runs Pesquisar, which shows a
 * loader, stores the result in _resultado and publishes it through ResultadoEvent. Any error is
 * shown in a dialog.
 */
using DevExpress.Mvvm;
using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class OpcaoSemPaginacao : OpcaoBase
    {
        protected object _resultado;

        protected OpcaoSemPaginacao()
        {
            PesquisarCommand = new AsyncCommand(Pesquisar);
        }

        /// <summary>
        /// Virtual so that subclasses such as OpcaoDados can replace the whole search flow.
        /// </summary>
        protected virtual async Task Pesquisar()
        {
            try
            {
                Models.LoaderProcessoService.MostrarLoader("Pesquisando...");
                _resultado = await ExecutarPesquisa();
                OnResultadoEvent(_resultado);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                Models.LoaderProcessoService.EsconderLoader();
            }
        }

        protected abstract Task<object> ExecutarPesquisa();

        public override void Limpar()
        {
            // Clearing drops the last result before the base resets the search text.
            _resultado = null;
            base.Limpar();
        }
    }
}
