using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using NClone;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// A restaurant tab line that can be selected, have its quantity adjusted within the original
    /// amount, or be split into parts for partial payment.
    /// </summary>
    public class ItemMesaConta : ItemCheckBox
    {
        private ItemMesaConta(ItemMesaContaDto dto)
        {
            Dto = dto;
            // Example: code 12 with description Coke shows as "12 - Coke".
            Descricao = $"{dto.Codigo} - {dto.Descricao}";
            // Starts at the full ordered quantity; the Dto quantity is the upper bound for
            // increases.
            Quantidade = Dto.Quantidade;
            Agrupado = true;
            AumentarQuantidadeCommand = new DelegateCommand(AumentarQuantidade, PodeAumentarQuantidade);
            DiminuirQuantidadeCommand = new DelegateCommand(DiminuirQuantidade, PodeDiminuirQuantidade);
            DividirCommand = new DelegateCommand(Dividir, PodeDividir);
        }

        /// <summary>
        /// Verifica se os botões devem aparecer. Não deveria aparecer para Ecf.
        /// </summary>
        public bool MostrarBotoes => !DadosSistema.IsPafEcf;
        
        /// <summary>
        /// Dto do item
        /// </summary>
        public ItemMesaContaDto Dto { get; protected set; }

        /// <summary>
        /// Lista de adicionais em formato string para exibir na tela.
        /// </summary>
        public string AdicionaisToString =>
            Dto.Adicionais.IsNotNull() && Dto.Adicionais.Any() ?
                    string.Join(Environment.NewLine, Dto.Adicionais.Select(x => $"  + {x.Quantidade} x {x.DescricaoTela}")) : string.Empty;

        
        /// <summary>
        /// Quantidade
        /// </summary>
        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        /// <summary>
        /// Agrupar
        /// </summary>
        public bool Agrupado
        {
            get { return GetProperty(() => Agrupado); }
            set { SetProperty(() => Agrupado, value); }
        }

        /// <summary>
        /// Referência aos itens divididos caso tenha
        /// </summary>
        public Lista<ItemMesaConta> ItensDesmembrados
        {
            get { return GetProperty(() => ItensDesmembrados); }
            set { SetProperty(() => ItensDesmembrados, value); }
        }

        /// <summary>
        /// Total do item
        /// </summary>
        public decimal Total => Dto.TotalAdicionais + Dto.ValorUnitario;

        /// <summary>
        /// Comando para aumentar a quantidade
        /// </summary>
        public ICommand AumentarQuantidadeCommand { get; set; }
        
        /// <summary>
        /// Comando para diminuir a quantidade
        /// </summary>
        public ICommand DiminuirQuantidadeCommand { get; set; }
        
        /// <summary>
        /// Comando para dividir o item
        /// </summary>
        public ICommand DividirCommand { get; set; }

        /// <summary>
        /// Aumenta a quantidade
        /// </summary>
        private void AumentarQuantidade()
        {
            // Below 1 the step is 0.1, so 0.5 goes to 0.6 and 1 goes to 2.
            Quantidade += (Quantidade < 1 ? 0.1m : 1);

            // Clamps to the ordered amount, e.g. 2.5 ordered from 2 gives 3 and is cut back to
            // 2.5.
            if (Quantidade > Dto.Quantidade)
            {
                Quantidade = Dto.Quantidade;
            }
        }

        /// <summary>
        /// Valida se a quantidade pode ser aumentada
        /// </summary>
        private bool PodeAumentarQuantidade()
        {
            return Quantidade < Dto.Quantidade && !Dto.Cancelado;
        }

        /// <summary>
        /// Diminui a quantidade
        /// </summary>
        private void DiminuirQuantidade()
        {
            // At or below 1 the step is 0.1, so 1 goes to 0.9 and 2 goes to 1.
            Quantidade -= (Quantidade <= 1 ? 0.1m : 1);
        }

        /// <summary>
        /// Valida se a quantidade pode ser diminuida
        /// </summary>
        private bool PodeDiminuirQuantidade()
        {
            // Prevents going below 0.1; cancelled lines cannot be changed.
            return Quantidade > 0.1m && !Dto.Cancelado;
        }

        /// <summary>
        /// Divide o item
        /// </summary>
        private void Dividir()
        {
            // Asks for the number of parts, from a minimum of 2; a result of zero means the dialog
            // was dismissed.
            var partes = DialogoFactory.MostrarDialogoLancamentoManualInteiro("Partes", 2, 2, int.MaxValue);
            if (partes == decimal.Zero)
            {
                return;
            }

            ItensDesmembrados = new Lista<ItemMesaConta>();

            // The parent must be selected for the split to take effect.
            Selecionado = true;//o item pai deve estar selecionado para que seja desmembrado

            // Commission is rounded per part, so the parts' total commission may differ from the
            // original by cents.
            var comissao = (Dto.ValorComissao / partes).ArredondarParaDuasCasasDecimais();

            for (int i = 0; i < partes; i++)
            {
                // Each part gets a deep copy of the Dto so changing one part never alters the
                // parent or its siblings.
                var item = Clone.ObjectGraph(Dto);
                // Example: 1 split into 3 gives 0.333 for each part, which sums to 0.999.
                item.Quantidade = (Quantidade / partes).Arredondar(3);
                item.ValorComissao = comissao;

                ItensDesmembrados.Adicionar(Criar(item));
            }

            // Rounding may leave a remainder, which goes to the last part: 1 - 0.999 adds 0.001,
            // making 0.334.
            if (Quantidade != ItensDesmembrados.Itens.Sum(x => x.Quantidade)) //verificar se realmente há divergencia
            {
                var diferenca = Quantidade - ItensDesmembrados.Itens.Sum(x => x.Quantidade);
                ItensDesmembrados.Itens.LastOrDefault().Quantidade += diferenca;
                // Updates the Dto too, otherwise the last part's upper bound for increases would
                // stay below its own quantity.
                ItensDesmembrados.Itens.LastOrDefault().Dto.Quantidade += diferenca;
            }

            ItensDesmembrados.Itens?.FirstOrDefault()?.Selecionar();

            // Once parts exist the line is shown as not grouped.
            Agrupado = !ItensDesmembrados?.Itens?.Any() ?? true;
        }

        /// <summary>
        /// Valida se o item pode ser dividido
        /// </summary>
        private bool PodeDividir()
        {
            // A line with zero quantity or cancelled cannot be split.
            return Quantidade > 0 && !Dto.Cancelado;
        }

        /// <summary>
        /// Cria um item
        /// </summary>
        public static ItemMesaConta Criar(ItemMesaContaDto dto)
        {
            return new ItemMesaConta(dto);
        }

        /// <summary>
        /// Retorna a Dto contendo a quantidade e a referência do item de mesa conta
        /// </summary>
        public ItemMesaContaParcialDto ObterDto()
        {
            // When split, only the selected parts count toward the partial quantity; otherwise the
            // whole current quantity is used.
            if (ItensDesmembrados?.Itens?.Any() == true)
            {
                if (!ItensDesmembrados.Itens.Any(x => x.Selecionado))
                {
                    // Throws if split but no part is selected, so the caller must handle it.
                    throw new Exception("Selecione pelo menos uma parte");
                }
                
                return new ItemMesaContaParcialDto
                {
                    Quantidade = ItensDesmembrados.Itens.Where(x => x.Selecionado).Sum(y => y.Quantidade), 
                    ItemMesaContaReferencia = Dto.Id
                };
            }

            return new ItemMesaContaParcialDto
            {
                Quantidade = Quantidade, 
                ItemMesaContaReferencia = Dto.Id
            };
        }
    }
}
