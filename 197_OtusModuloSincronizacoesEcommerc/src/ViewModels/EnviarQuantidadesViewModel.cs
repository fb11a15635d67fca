/*
 * Builds the list of rows used to send stock quantities to the e-commerce API from a sync record,
 * and lets the user tick or untick every row at once. The constructor makes one ApiEcommerce
 * client from the system configuration's URL, token and proxy. It hands that client to each
 * ItemQuantidadeViewModel it creates. A product with grades becomes one row per grade line, and a
 * product without grades becomes a single row.
 */
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class EnviarQuantidadesViewModel : BindableBase
    {
        public EnviarQuantidadesViewModel(SincronizacaoEcommerceDto dto)
        {
            // One client is shared by every row, so all rows use the same URL, token and proxy.
            var proxyEcommerce = new ApiEcommerce(
                DadosSistema.ConfiguracaoDto.Ecommerce.Url.Valor,
                DadosSistema.ConfiguracaoDto.Ecommerce.Token.Valor,
                DadosSistema.ObterProxy());

            Itens = new Lista<ItemQuantidadeViewModel>();

            foreach (var produto in dto.Produtos)
            {
                // For example, two grades with three lines each give six rows. A product whose
                // grades all have no lines gives no row at all.
                if (produto.Grades.Any())
                {
                    foreach (var grade in produto.Grades)
                    {
                        foreach (var linha in grade.Linhas)
                        {
                            Itens.Adicionar(new ItemQuantidadeViewModel(produto, grade, linha, (IApiEcommerce)proxyEcommerce));
                        }
                    }
                }
                else
                {
                    Itens.Adicionar(new ItemQuantidadeViewModel(produto, (IApiEcommerce)proxyEcommerce));
                }
            }
        }

        public Lista<ItemQuantidadeViewModel> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public bool Todos
        {
            get { return GetProperty(() => Todos); }
            set { SetProperty(() => Todos, value, SelecionarTodos); }
        }

        private void SelecionarTodos()
        {
            foreach (var item in Itens.Itens)
            {
                item.Selecionado = Todos;
            }
        }

    }
}
