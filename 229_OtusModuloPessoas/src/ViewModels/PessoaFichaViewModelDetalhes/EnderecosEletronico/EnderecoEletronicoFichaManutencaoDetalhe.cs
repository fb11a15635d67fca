/*
 * Edit form for one electronic address. It exposes Endereco, Contato and a type combo, and the
 * input mask follows the selected type. ProjectedAsViewModel builds the combo from the entry, the
 * available types and the flag, subscribes to its selection-change event, and then calls the
 * handler once so the mask matches the first selection. AtualizarDto writes the type, address and
 * contact back into the entry. Dispose unsubscribes and disposes the combo.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using DevExpress.Xpf.Editors;

using MelriRa.Infrastructure.Crosscutting.Helper;

using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico.TiposEnderecoEletronico;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico
{
    public class EnderecoEletronicoFichaManutencaoDetalhe : FichaManutencaoDetalheBase<EnderecoEletronico>
    {
        /// <summary>
        /// These fields are kept only so that ProjectedAsViewModel can pass them to the combo it
        /// builds.
        /// </summary>
        private readonly IEnumerable<TipoEnderecoEletronico> _tipoEnderecoEletronicosDisponiveis;
        private readonly bool _permitirTipoCotacao;
        public EnderecoEletronicoFichaManutencaoDetalhe(EnderecoEletronico baseDto, IEnumerable<TipoEnderecoEletronico> tipoEnderecoEletronicosDisponiveis, bool permitirTipoCotacao) : base(baseDto)
        {
            _tipoEnderecoEletronicosDisponiveis = tipoEnderecoEletronicosDisponiveis;
            _permitirTipoCotacao = permitirTipoCotacao;
        }

        /// <summary>
        /// TipoMascara and Mascara are set only from the selected type, by the selection handler.
        /// </summary>
        public MaskType TipoMascara
        {
            get { return GetProperty(() => TipoMascara); }
            set { SetProperty(() => TipoMascara, value); }
        }

        public string Mascara
        {
            get { return GetProperty(() => Mascara); }
            set { SetProperty(() => Mascara, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Endereço' é obrigatório.")]
        public string Endereco
        {
            get { return GetProperty(() => Endereco); }
            set { SetProperty(() => Endereco, value); }
        }

        public string Contato
        {
            get { return GetProperty(() => Contato); }
            set { SetProperty(() => Contato, value); }
        }

        public TipoEnderecoEletronicoComboBoxViewModel TiposEnderecoEletronico
        {
            get { return GetProperty(() => TiposEnderecoEletronico); }
            set { SetProperty(() => TiposEnderecoEletronico, value); }
        }

        public override void ProjectedAsViewModel()
        {
            TiposEnderecoEletronico = new TipoEnderecoEletronicoComboBoxViewModel(Dto, _tipoEnderecoEletronicosDisponiveis, _permitirTipoCotacao);
            TiposEnderecoEletronico.AlterouItemSelecionadoEvent += TiposEnderecoEletronicoOnAlterouItemSelecionadoEvent;
            Endereco = Dto.EnderecoEletronicoDto.Endereco;
            Contato = Dto.EnderecoEletronicoDto.Contato;
            // The direct call is needed because subscribing does not run the handler for the item
            // that is already selected. Without it, the mask stays unset until the user changes
            // the type.
            TiposEnderecoEletronicoOnAlterouItemSelecionadoEvent(this, TiposEnderecoEletronico.ItemSelecionado);
        }

        private void TiposEnderecoEletronicoOnAlterouItemSelecionadoEvent(object sender, TipoEnderecoEletronico tipoEnderecoEletronico)
        {
            // Copies the mask text and mask kind from the newly selected type.
            Mascara = tipoEnderecoEletronico.Mascara;
            TipoMascara = tipoEnderecoEletronico.TipoMascara;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var enderecoEletronico = dto as EnderecoEletronico;
            // If the argument is not an EnderecoEletronico, nothing is written.
            if (HelperObject.IsNull(enderecoEletronico))
            {
                return;
            }

            // The type is replaced on the entry, while address and contact go into the entry's
            // existing DTO instead of a new one.
            enderecoEletronico.Tipo = TiposEnderecoEletronico.ItemSelecionado;
            enderecoEletronico.EnderecoEletronicoDto.Endereco = Endereco;
            enderecoEletronico.EnderecoEletronicoDto.Contato = Contato;

            base.AtualizarDto(ref enderecoEletronico);
        }

        public override void Dispose()
        {
            // Dispose relies on ProjectedAsViewModel having built the combo. The handler is
            // detached before the combo is disposed.
            TiposEnderecoEletronico.AlterouItemSelecionadoEvent -= TiposEnderecoEletronicoOnAlterouItemSelecionadoEvent;
            TiposEnderecoEletronico.Dispose();
            base.Dispose();
        }
    }
}
