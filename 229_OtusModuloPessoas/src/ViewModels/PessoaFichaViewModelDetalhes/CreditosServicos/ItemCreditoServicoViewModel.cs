/*
 * Represents one service credit of a person in a billing list. It holds the quantity to be sold,
 * either as units or as an "hhh:mm" hour string chosen by the service's unit of measure, and
 * checks it against the credit's available quantity. A remove command wraps a delegate supplied by
 * the owner.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto;
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.CreditosServicos
{
    public class ItemCreditoServicoViewModel : BindableBase
    {
        #region Propriedades

        public CreditoServicoDto CreditoServicoDto
        {
            get { return GetProperty(() => CreditoServicoDto); }
            set { SetProperty(() => CreditoServicoDto, value); }
        }

        public string QuantidadeSeraVendidaHora
        {
            get { return GetProperty(() => QuantidadeSeraVendidaHora); }
            set
            {
                SetProperty(() => QuantidadeSeraVendidaHora, value);
            }
        }


        public decimal QuantidadeSeraVendidaUnidade
        {
            get { return GetProperty(() => QuantidadeSeraVendidaUnidade); }
            set
            {
                SetProperty(() => QuantidadeSeraVendidaUnidade, value);
            }
        }

        public decimal Preco
        {
            get { return GetProperty(() => Preco); }
            set
            {
                SetProperty(() => Preco, value);
            }
        }

        public bool MostrarQuantidadeEmHora
        {
            get { return GetProperty(() => MostrarQuantidadeEmHora); }
            set { SetProperty(() => MostrarQuantidadeEmHora, value); }
        }

        /// <summary>
        /// Computed on each read and not raised through SetProperty, so bindings refresh only when
        /// something re-reads it.
        /// </summary>
        public bool PodeFaturar
        {
            get
            {
                return VerificarPodeFaturar();
            }
        }

        public bool VerificarPodeFaturar()
        {
            // In unit mode the quantity must be above zero and no greater than the credit's
            // QuantidadeCredito converted to a decimal.
            if (!MostrarQuantidadeEmHora)
                return QuantidadeSeraVendidaUnidade > 0 && QuantidadeSeraVendidaUnidade <= ObjectToDecimalConverter.TryConvertToDecimal(CreditoServicoDto.QuantidadeCredito);

            // In hour mode the colon is replaced by a comma before conversion, so "005:30" and
            // "010:00" become "005,30" and "010,00" before they are compared. An empty value or
            // "000:00" is refused outright.
            return !HelperIEnumerable.IsEmpty<char>(QuantidadeSeraVendidaHora) && QuantidadeSeraVendidaHora != "000:00" && ObjectToDecimalConverter.TryConvertToDecimal(QuantidadeSeraVendidaHora.Replace(":", ",")) <= ObjectToDecimalConverter.TryConvertToDecimal(CreditoServicoDto.QuantidadeCredito.Replace(":", ","));
        }

        #endregion

        public ItemCreditoServicoViewModel(CreditoServicoDto creditoServico, Action<object> remover)
        {
            CreditoServicoDto = creditoServico;
            // Starts at "000:00", which VerificarPodeFaturar rejects, so a new hour item cannot be
            // billed until a time is entered.
            QuantidadeSeraVendidaHora = "000:00";
            RemoverCommand = new DelegateCommand<object>(remover);
            // The unit of measure alone decides which quantity field is validated and shown.
            MostrarQuantidadeEmHora = creditoServico.Servico.ProdutoServico.UnidadeMedida.IsHora;
        }

        public bool PodeRemover
        {
            get
            {
                // Checked against the logged-in user's permissions on each read.
                return DadosSistema.VerificarPermissao<Pessoa, PermitirRemoverCreditoServico>();
            }
        }

        public System.Windows.Input.ICommand RemoverCommand { get; set; }
    }
}
