/*
 * Lets the user collect table or account numbers as strings and then import their items for a
 * counter fiscal document. Numbers are added by hand through AdicionarCommand, or in bulk from the
 * server's list of tables pending closing, and removed with RemoverCommand. ImportarCommand sends
 * all collected numbers to IRestauranteModuleService and hands the result to listeners of
 * ImportouItensEvent. CancelarCommand clears the numbers and raises the same event with an empty
 * sequence, so listeners get an empty sequence both on cancel and when nothing was found.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class MovimentacaoDocumentoBalcaoImportarMesasContasViewModel : ViewModelBase
    {
        public MovimentacaoDocumentoBalcaoImportarMesasContasViewModel()
        {
            AdicionarCommand = new DelegateCommand<string>(Adicionar, PodeAdicionar);
            // Remove is enabled only for a string already in Numeros, compared with Equals.
            RemoverCommand = new DelegateCommand<string>(arg => Numeros.Remover(arg), arg => Numeros.Existe(x => x.Equals(arg)));
            ImportarCommand = new AsyncCommand(Importar, PodeImportar);
            ListarPendentesDeFechamentoCommand = new DelegateCommand(ListarPendentesDeFechamento, PodeListarPendentesDeFechamento);
            CancelarCommand = new DelegateCommand(Cancelar, () => true);
            Numeros = new Lista<string>();
        }

        private bool PodeAdicionar(string arg)
        {
            // Blocks empty input and exact string duplicates; "12" and " 12" count as different
            // entries.
            return !string.IsNullOrEmpty(arg) && Numeros.Existe(item => item.Equals(arg)) == false;
        }

        private void Adicionar(string obj)
        {
            // An unparsable value leaves numero at 0, so "abc" and "0" both get the invalid-number
            // dialog. Any other value, negatives included, is added as typed, untrimmed.
            long.TryParse(obj.Trim(), out var numero);

            if (numero == 0)
            {
                DialogoFactory.MostrarDialogoConfirma("O número informado não é válido!");
                return;
            }

            Numeros.Adicionar(obj);
            Numero = string.Empty;
            // MudarFocoNumero flips FocoNumero, so the value changes on every call and a bound
            // view is notified each time.
            MudarFocoNumero();
        }

        private bool PodeImportar()
        {
            return Numeros.Numero > 0;
        }

        private async Task Importar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            var service = DadosSistema.GetService();

            // Convert.ToInt64 accepts surrounding spaces, so untrimmed entries that passed
            // Adicionar still convert here.
            var numeros = Numeros.Itens.Select(numero => Convert.ToInt64(numero)).ToArray();
            // The service is called with 0 and an empty string alongside the numbers. Because the
            // continuation is awaited, Importar finishes only after the result has been handled.
            await service.Canal<IRestauranteModuleService, Task<System.Collections.Generic.IEnumerable<ItemMesaContaDto>>>(s => s.ObterItensParaDocumentoFiscal(0, string.Empty, numeros))
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        // Results are handled on the main thread; an empty result still raises
                        // ImportouItensEvent after the warning dialog.
                        ThreadPrincipal.Executar(() =>
                        {
                            var itens = task.Result.ToListEmptyWhenNull();

                            if (!itens.Any())
                            {
                                DialogoFactory.MostrarDialogoConfirma("Nenhum item localizado!");
                            }

                            OnImportouItensEvent(itens);
                        });
                    }
                    // Reached on both the faulted and the successful path, so the loader is hidden
                    // either way.
                    LoaderProcessoService.EsconderLoader();
                });
        }

        private void Cancelar()
        {
            Numero = string.Empty;
            Numeros.Limpar();
            OnImportouItensEvent(new ItemMesaContaDto[] { });
        }

        public string Numero
        {
            get => GetProperty(() => Numero);
            set => SetProperty(() => Numero, value);
        }

        public bool FocoNumero
        {
            get => GetProperty(() => FocoNumero);
            set => SetProperty(() => FocoNumero, value);
        }

        public Lista<string> Numeros { get; set; }

        public event EventHandler<System.Collections.Generic.IEnumerable<ItemMesaContaDto>> ImportouItensEvent;

        public bool MudarFocoNumero()
        {
            return FocoNumero = !FocoNumero;
        }

        protected virtual void OnImportouItensEvent(System.Collections.Generic.IEnumerable<ItemMesaContaDto> e)
        {
            ImportouItensEvent?.Invoke(this, e);
        }

        public ICommand<string> AdicionarCommand { get; set; }
        public ICommand<string> RemoverCommand { get; set; }
        public System.Windows.Input.ICommand ImportarCommand { get; set; }
        public System.Windows.Input.ICommand ListarPendentesDeFechamentoCommand { get; set; }
        public System.Windows.Input.ICommand CancelarCommand { get; set; }

        private bool PodeListarPendentesDeFechamento()
        {
            // The option is offered only when the output configuration flag is present and true; a
            // missing configuration disables it.
            return DadosSistema.ConfiguracaoDto?.Saida?.MostrarOpcaoImportarTodasPendentes.Valor == true;
        }

        private void ListarPendentesDeFechamento()
        {
            var result = DialogoFactory.MostrarDialogoSimNao($"ATENÇÃO! Tem certeza que deseja importar todas as {DadosSistema.TipoRestaurante}(s) pendentes de fechamento?");

            if (result != MessageBoxResult.Yes) return;

            var numerosMesas = DadosSistema.GetService().Canal<IRestauranteModuleService, System.Collections.Generic.IEnumerable<long>>(
                service => service.ObterNumerosMesasPendentesFechamento());

            foreach (var mesa in numerosMesas)
            {
                // Numbers are compared as text, so with "3" already listed and the server
                // returning 3 and 5, only "5" is added.
                var numero = Numeros.Itens.Any(a => a.Equals(mesa.ToString()));

                if (!numero)
                {
                    Numeros.Adicionar(mesa.ToString());
                }
            }
        }
    }
}
