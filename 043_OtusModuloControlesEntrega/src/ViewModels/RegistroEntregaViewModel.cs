/*
 * Main view model for registering a delivery against an existing delivery control.
 * ProjectedAsViewModel stamps the current time, copies the number and customer, and builds one
 * item view model per control item in registration mode. ObterDto later turns the edited items,
 * date and receiver into a RegistroEntregaDto that refers to the control's Id. The validation
 * pendencies gather those of this view model and of every item.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosEmpresa;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    public class RegistroEntregaViewModel : ViewModelDtoBase<ControleEntregaDto>, IViewModelPrincipal
    {
        public RegistroEntregaViewModel() { }

        public RegistroEntregaViewModel(ControleEntregaDto dto) : base(dto)
        {
        }

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set { SetProperty(() => Data, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Quem recebeu' é obrigatório.")]
        public string Responsavel
        {
            get { return GetProperty(() => Responsavel); }
            set { SetProperty(() => Responsavel, value); }
        }
        public PessoaDto Cliente
        {
            get { return GetProperty(() => Cliente); }
            set { SetProperty(() => Cliente, value); }
        }

        [Valid]
        public Lista<ItemEntregaViewModel> ItensEntrega
        {
            get { return GetProperty(() => ItensEntrega); }
            set { SetProperty(() => ItensEntrega, value); }
        }

        public int Numero { get; set; }

        public override void ProjectedAsViewModel()
        {
            Numero = Dto.Numero;
            // The date is the moment of projection, not a value from the DTO.
            Data = DateTime.Now;
            Cliente = Dto.Cliente;
            ItensEntrega = new Lista<ItemEntregaViewModel>();
            foreach (var item in Dto.Itens)
            {
                var itemEntregaViewModel = new ItemEntregaViewModel(item, false);
                // Zeroes the delivered and returned amounts on the DTO item before projection, so
                // the row starts with nothing entered. This changes the item objects held by Dto.
                item.QuantidadeEntregue = 0;
                item.QuantidadeDevolvida = 0;
                itemEntregaViewModel.ProjectedAsViewModel();
                // Set after projection because ProjectedAsViewModel resets it to false. From here
                // on, QuantidadeEntregue edits subtract from the item's saved pending quantity.
                itemEntregaViewModel.IsRegistroEntrega = true;
                ItensEntrega.Adicionar(itemEntregaViewModel);
            }
        }

        public RegistroEntregaDto ObterDto()
        {
            var itens = ObterDtoItens();
            // Cliente and Numero are not carried into the registration DTO, and the control is
            // identified only by Dto.Id.
            var dtoRetorno = new RegistroEntregaDto()
            {
                ControleEntregaReferencia = Dto.Id,
                Itens = itens.Itens,
                Data = Data,
                Responsavel = Responsavel,
            };
            return dtoRetorno;
        }
        /// <summary>
        /// Writes each row's edited fields back into that row's own DTO and collects those DTOs in
        /// list order.
        /// </summary>
        private Lista<ControleEntregaItemDto> ObterDtoItens()
        {
            var retorno = new Lista<ControleEntregaItemDto>();
            foreach (var item in ItensEntrega.Itens)
            {
                var itemControleEntrega = item.Dto;
                item.AtualizarDto(ref itemControleEntrega);
                retorno.Adicionar(itemControleEntrega);
            }
            return retorno;
        }

        public override string[] Pendencies
        {
            get
            {
                var pendencias = new List<string>();
                pendencias.AddRange(base.Pendencies);
                // Before projection ItensEntrega is unset, so only the base pendencies are
                // returned.
                if (ItensEntrega.IsNull()) 
                    return pendencias.ToArray();

                foreach (var item in ItensEntrega.Itens)
                {
                    pendencias.AddRange(item.Pendencies);
                }
                return pendencias.ToArray();
            }
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }
        /// <summary>
        /// The form is built over this view model's DTO, so its tab works on the same control data.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new RegistroEntregaFormulario(Dto);
        }
        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }
}
