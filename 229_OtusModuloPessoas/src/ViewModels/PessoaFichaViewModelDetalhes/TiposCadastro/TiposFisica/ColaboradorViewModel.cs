/*
 * Serves as the base for collaborator roles whose DTO derives from ColaboradorDto. It adds a goal
 * (Meta), region, Pin, commission percentage, commission base and commission type.
 * ProjectedAsViewModel lets the base set Selecionado, then fills these values from Dto. It builds
 * the commission-base list from the enum's name/value pairs and positions it on the DTO's value.
 * This class has no AtualizarDto of its own.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public abstract class ColaboradorViewModel<TDto, TDtoNull> : TipoCadastro<TDto, TDtoNull> where TDto : ColaboradorDto, new()
    {
        protected ColaboradorViewModel(TDto dto) : base(dto)
        {
            // No can-execute check is given, so the remove command is always enabled.
            RemoverMetaCommand = new DelegateCommand(RemoverMeta);
        }

        public MelriRa.Application.Main.Dto.Cadastros.Metas.MetaDto Meta
        {
            get { return GetProperty(() => Meta); }
            set { SetProperty(() => Meta, value); }
        }

        public bool AlterarMetaVendedor
        {
            // The permission is checked again on every read.
            get { return DadosSistema.VerificarPermissao<Pessoa, PermitirAlterarMetaVendedor>(); }
        }

        /// <summary>
        /// A new parameter is built on every read, and the chosen goal replaces Meta.
        /// </summary>
        public virtual SelecaoCommandParameter<MelriRa.Application.Main.Dto.Cadastros.Metas.MetaDto> MetaCommandParameter => new SelecaoCommandParameter<MelriRa.Application.Main.Dto.Cadastros.Metas.MetaDto>("MetaListaView",
            meta => { Meta = meta; }, true);

        private void RemoverMeta()
        {
            // Removal stores a MetaDtoNull null-object instead of null.
            Meta = new MelriRa.Application.Main.Dto.Cadastros.Metas.MetaDtoNull();
        }

        public string RegiaoAtuacao
        {
            get { return GetProperty(() => RegiaoAtuacao); }
            set { SetProperty(() => RegiaoAtuacao, value); }
        }

        public string Pin
        {
            get { return GetProperty(() => Pin); }
            set { SetProperty(() => Pin, value); }
        }

        /// <summary>
        /// Zero is allowed here; only negative percentages fail.
        /// </summary>
        [NaoPermitirValorMenorZeroAttribute(ErrorMessage = "O campo 'Percentual de comissão' não pode ser menor que zero.")]
        public decimal PercentualComissao
        {
            get { return GetProperty(() => PercentualComissao); }
            set { SetProperty(() => PercentualComissao, value); }
        }

        public Lista<KeyValuePair<string, BaseCalculoComissao>> BaseCalculoComissao
        {
            get { return GetProperty(() => BaseCalculoComissao); }
            set { SetProperty(() => BaseCalculoComissao, value); }
        }

        public ComissaoComboBoxViewModel Comissao { get; set; }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            RegiaoAtuacao = Dto.RegiaoAtuacao;
            Pin = Dto.Pin;
            PercentualComissao = Dto.PercentualComissao;
            // Comissao is assigned only here, so Dispose expects this method to have run first.
            Comissao = new ComissaoComboBoxViewModel(Dto.Comissao);
            Meta = Dto.Meta;
            // The list is rebuilt on every projection. The matching item is found by comparing the
            // enums as integers.
            BaseCalculoComissao = new Lista<KeyValuePair<string, BaseCalculoComissao>>();
            BaseCalculoComissao.Adicionar(HelperEnum.ObterParDeValores<BaseCalculoComissao>());
            BaseCalculoComissao.Posicionar(x => (int)x.Value == (int)Dto.BaseCalculoComissao);
        }

        public override void Dispose()
        {
            Comissao.Dispose();
            base.Dispose();
        }

        public DelegateCommand RemoverMetaCommand { get; set; }
    }

    /// <summary>
    /// Offers two commission types, in this order: TotalVenda first, then ParcelaRecebida.
    /// </summary>
    public class ComissaoComboBoxViewModel : Lista<MelriRa.Infrastructure.Crosscutting.Model.Comissoes.TipoComissao>
    {
        public ComissaoComboBoxViewModel(ComissaoDto dto)
        {
            Adicionar(new MelriRa.Infrastructure.Crosscutting.Model.Comissoes.TotalVenda());
            Adicionar(new MelriRa.Infrastructure.Crosscutting.Model.Comissoes.ParcelaRecebida());

            // A ComissaoDtoNull selects the first item, TotalVenda.
            if (HelperObject.Is<ComissaoDtoNull>(dto))
            {
                PosicionarNoPrimeiro();
                return;
            }

            // An existing commission is matched by its Codigo.
            Posicionar(x => x.Codigo.Equals(dto.Codigo));
        }

        /// <summary>
        /// Builds a new DTO from the selected item's Codigo and Descricao.
        /// </summary>
        public ComissaoDto Dto()
        {
            return new ComissaoDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
