/*
 * Screen logic for the password list. It keeps the recent passwords from ISenhaModuleService in
 * Lista, reloading on creation, every 30 seconds and after each call or re-announcement. New
 * passwords are entered through a dialog and, when more than one panel is configured, can target
 * one panel. Service calls run through DadosSistema.GetService().Canal. Each async add or announce
 * continues with a handler that reports a fault and then reloads. Every reload goes through
 * AtualizarLista and Preencher, which keep the user's selection across reloads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Infrastructure.Crosscutting.Constant;
using System.Reactive.Linq;
using System.Collections.Generic;

namespace Otus.Modulo.GerenciadorSenhas.ViewModels
{
    public class GerenciadorSenhaListaViewModel : NavigationBase
    {
        public GerenciadorSenhaListaViewModel() : base("Gerenciador de senhas")
        {
            Lista = new Lista<SenhaDto>();
            ChamarNovamenteCommand = new DelegateCommand<SenhaDto>(ChamarNovamente, PodeChamarNovamente);
            ChamarSenhaCommand = new DelegateCommand(ChamarSenha);
            ExcluirTodasCommand = new DelegateCommand(ExcluirTodas);

            // First load; later loads come from the 30-second timer below, whose ticks arrive off
            // the UI thread and are handed to ThreadPrincipal.Executar as well.
            ThreadPrincipal.Executar(async () => await AtualizarLista());

            Observable.Interval(TimeSpan.FromSeconds(30)).Subscribe(x =>
            {
                ThreadPrincipal.Executar(async () => await AtualizarLista());
            });
        }

        /// <summary>
        /// Disables the re-call command while no row is passed.
        /// </summary>
        private bool PodeChamarNovamente(SenhaDto arg)
        {
            return arg != null;
        }

        private void ChamarNovamente(SenhaDto senha)
        {
            DadosSistema.GetService().Canal<ISenhaModuleService>(service => service.AnunciarAsync(senha).ContinueWith(AposAnunciar));
        }

        public async Task AtualizarLista()
        {
            try
            {
                // Asks the service for at most 40 of the latest passwords; any failure in the call
                // or in filling the list is shown rather than rethrown.
                IEnumerable<SenhaDto> result = await DadosSistema.GetService().Canal<ISenhaModuleService, Task<IEnumerable<SenhaDto>>>(service => service.ObterUltimasSenhas(40));
                Preencher(result);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private void Preencher(IEnumerable<SenhaDto> result)
        {
            // Selection is remembered by Valor, not by reference, because the reload replaces
            // every item with new instances.
            var senhaSelecionada = Lista.PossuiItemSelecionado ? Lista.ItemSelecionado.Valor : string.Empty;

            Lista.Limpar();

            // Newest first by Id, e.g. Ids 5, 9, 3 are added as 9, 5, 3.
            foreach (SenhaDto senha in result.OrderByDescending(x => x.Id))
                Lista.Adicionar(senha);
            
            // A selected item whose Valor is empty is treated like no selection and also moves to
            // the first row.
            if (senhaSelecionada == string.Empty)
            {
                Lista.PosicionarNoPrimeiro();
                return;
            }

            Lista.Posicionar(x => x.Valor.Equals(senhaSelecionada));
        }

        private void ChamarSenha()
        {
            string senha = string.Empty;
            if (DialogoFactory.MostrarDialogoEntradaString(ref senha, "Senha", "Informe a senha.") != MessageBoxResult.OK)
                return;

            SenhaDto novaSenha;
            if (DadosSistema.ConfiguracaoDto.Saida.QuantidadePaineisSenha.Valor > 1)
            {
                List<KeyValuePair<int,string>> lista = new List<KeyValuePair<int, string>>() { new KeyValuePair<int, string>(0, "Todos") };
                for (int i = 1; i <= DadosSistema.ConfiguracaoDto.Saida.QuantidadePaineisSenha.Valor; i++)
                {
                    lista.Add(new KeyValuePair<int, string>(i, $"Painel {i}"));
                }

                var resultado = DialogoFactory.MostrarDialogoComboBox(@"Selecione o painel", @"Painel de senha", lista, "Value");
                if (resultado.Key == 0)
                {
                    novaSenha = new SenhaDto() { Valor = senha.Trim() };
                    Chamar(novaSenha);
                    return;
                }

                novaSenha = new SenhaDto() { Valor = senha.Trim(), NumeroPainel = resultado.Key };
                Chamar(novaSenha);
                return;
            }

            novaSenha = new SenhaDto() { Valor = senha.Trim() };
            Chamar(novaSenha);
        }

        private void Chamar(SenhaDto senha)
        {
            // ContinueWith runs whether the add succeeds or fails, so the list is refreshed in
            // both cases.
            DadosSistema.GetService().Canal<ISenhaModuleService>(service => service.AdicionarAsync(senha, true).ContinueWith(AposAdicionar));
        }

        private void ExcluirTodas()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja excluir todas as senhas?") != MessageBoxResult.Yes)
                return;

            // The local list is cleared right after the call without waiting for or checking its
            // result; the next reload shows what the service really holds.
            DadosSistema.GetService().Canal<ISenhaModuleService>(service => service.ExcluirTodas());
            Lista.Limpar();
        }

        public Lista<SenhaDto> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }
        
        public ICommand ChamarNovamenteCommand { get; set; }
        public ICommand ChamarSenhaCommand { get; set; }
        public ICommand ExcluirTodasCommand { get; set; }
        public ICommand<SenhaDto> NavegarViewCommand { get; set; }

        /// <summary>
        /// Shares its logic with AposAdicionar: report a fault if any, then always reload.
        /// </summary>
        private void AposAnunciar(Task<SenhaDto> task)
        {
            if (task.IsFaulted)
            {
                HelperException.ShowLastException(task.Exception);
            }

            ThreadPrincipal.Executar(async () => await AtualizarLista());
        }

        private void AposAdicionar(Task<SenhaDto> task)
        {
            if (task.IsFaulted)
            {
                HelperException.ShowLastException(task.Exception);
            }

            ThreadPrincipal.Executar(async () => await AtualizarLista());
        }
    }
}
