/*
 * Base for options that search page by page. The command's short argument is the page number,
 * which ExecutarPesquisa fetches. The result goes to ResultadoEvent while a loader and a wait
 * cursor show progress.
 */
using DevExpress.Mvvm;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class OpcaoPaginacao : OpcaoBase
    {
        /// <summary>
        /// Stays 0 until SetarRegistrosPorPagina is called; subclasses such as ValueObjectTodos
        /// pass it as the page size.
        /// </summary>
        protected short RegistrosPorPagina;

        protected OpcaoPaginacao()
        {
            TabStopFiltroPesquisa = true;
            PesquisarCommand = new AsyncCommand<short>(Pesquisar, PodePesquisar);
        }

        protected virtual bool PodePesquisar(short arg)
        {
            return true;
        }

        public async Task Pesquisar(short pagina = 1)
        {
            try
            {
                Models.LoaderProcessoService.MostrarLoader("Pesquisando...");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                var resultado = await ExecutarPesquisa(pagina);
                OnResultadoEvent(resultado);
                // The filter keeps its tab stop only when the search came back null or with an
                // empty list, so focus can return to it.
                TabStopFiltroPesquisa = resultado is null || !resultado.Lista.Any();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception e)
            {
                // Any failure, including one from ExecutarPesquisa, is shown as a dialog, and the
                // loader is hidden in finally either way.
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                Models.LoaderProcessoService.EsconderLoader();
            }
        }

        protected abstract Task<IPaginaDto> ExecutarPesquisa(short pagina = 1);

        public void SetarRegistrosPorPagina(short registrosPorPagina)
        {
            RegistrosPorPagina = registrosPorPagina;
        }

        public override void Limpar()
        {
            TabStopFiltroPesquisa = true;
            base.Limpar();
        }
    }
}
