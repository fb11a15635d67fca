/*
 * Chooses and builds the extra-data view model for a movement item, and defines the service
 * variant that adds a technician, a sector and a commission rate. The factory takes the item and
 * the movement through fluent setters, then looks at the movement type to pick the base, seller or
 * service view model. The service view model keeps its technician name, technician and commission
 * in step through property-change callbacks. It copies these values in from the item DTO on
 * projection and writes them back on update.
 */
using Otus.Infraestrutura.Annotations;
using Otus.Infraestrutura.ValuesObject;
using Otus.Modulo.Movimentacoes.Resources;
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models.DadosSistema;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Adicionais
{
    /// <summary>
    /// Criar reads both stored DTOs without checking them, so SetarItemDto and SetarMovimentacao
    /// must be called before it.
    /// </summary>
    public class DadosAdicionaisFactory
    {
        ItemDto _itemDto;
        MovimentacaoDto _movimentacaoDto;

        /// <summary>
        /// Returns the same factory, so calls can be chained, as in
        /// SetarItemDto(item).SetarMovimentacao(mov).Criar().
        /// </summary>
        public DadosAdicionaisFactory SetarItemDto(ItemDto itemDto) {
            _itemDto = itemDto;
            return this;
        }

        public DadosAdicionaisFactory SetarMovimentacao(MovimentacaoDto movimentacao)
        {
            _movimentacaoDto = movimentacao;
            return this;
        }

        public DadosAdicionaisViewModel Criar()
        {
            switch (_movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.ORCAMENTO:
                case TipoMovimentacao.VENDA:
                case TipoMovimentacao.OS:
                case TipoMovimentacao.OSF:
                case TipoMovimentacao.COMPROMISSO_ENTREGA:
                    // For sale-like types, the service variant is used only when the product has a
                    // real service; a ServicoDtoNull service selects the seller variant.
                    return _itemDto.ProdutoServico.Servico.Is<ServicoDtoNull>() ? new DadosAdicionaisVendedorViewModel(_itemDto) : new DadosAdicionaisServicoViewModel(_itemDto);

                case TipoMovimentacao.ENTRADA_ALMOXARIFADO:
                case TipoMovimentacao.ENTRADA_ESTOQUE:
                case TipoMovimentacao.TRANSFERENCIA_ALMOXARIFADO:

                    // Stock and warehouse movements switch to the seller variant based on the
                    // nature of operation and the NF-e finalidade code (4 or 5). Otherwise they
                    // fall back to the plain base view model.
                    if ((_movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.VENDA || _movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.PRESTACAO) && _movimentacaoDto.FinalidadeEmissaoNfe.Codigo.Equals(4) || _movimentacaoDto.FinalidadeEmissaoNfe.Codigo.Equals(5))
                    {
                        return new DadosAdicionaisVendedorViewModel(_itemDto);
                    }

                    return new DadosAdicionaisViewModel(_itemDto);

                case TipoMovimentacao.NFE_ENTRADA:
                    return new DadosAdicionaisVendedorViewModel(_itemDto);

                case TipoMovimentacao.NFE_SERVICO:
                    return new DadosAdicionaisServicoViewModel(_itemDto);

                default:
                    // Any movement type not listed above throws NotImplementedException.
                    throw new NotImplementedException();
            }
        }

    }

    /// <summary>
    /// Adds a technician, a sector and a commission rate to the base extra data.
    /// </summary>
    public class DadosAdicionaisServicoViewModel : DadosAdicionaisViewModel
    {

        public DadosAdicionaisServicoViewModel(ItemDto dto) : base(dto)
        {
        }

        public System.Windows.Input.ICommand RemoverTecnicoCommand => new DevExpress.Mvvm.DelegateCommand(RemoverTecnico, PodeRemoverTecnico);

        /// <summary>
        /// Opens "PessoaListaView" for a selection. The picked person goes through SetarTecnico
        /// only if ValidacaoTecnico accepts them.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ISelecaoCommandParameter TecnicoCommandParameter =>
            new MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.SelecaoValidacaoCommandParameter<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>("PessoaListaView", SetarTecnico, ValidacaoTecnico);

        /// <summary>
        /// Accepts only people whose physical record is marked as a technician. Otherwise it
        /// reports Messages.CadastroTipoTecnico.
        /// </summary>
        MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.ValidateParameterPessoa<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto> ValidacaoTecnico => new MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.ValidateParameterPessoa<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>((pessoa => pessoa.Fisica.Tecnico.IsTecnico), Messages.CadastroTipoTecnico, TipoPessoaCadastro.Tecnico, System.Windows.HorizontalAlignment.Center);

        public System.Windows.Input.ICommand PesquisarTecnicoCommand => new DevExpress.Mvvm.DelegateCommand<System.Windows.Input.ICommand>(PesquisarTecnico);

        /// <summary>
        /// Searches using the typed name and the current technician's id. It hands results to
        /// SetarTecnico, or runs the view's navigation command with the search parameter.
        /// </summary>
        async void PesquisarTecnico(System.Windows.Input.ICommand navegarCommand) => await Otus.Infraestrutura.Commands.PesquisaPessoa.ExecutarAsync(
                NomeTecnico,
                TipoPessoaCadastro.Tecnico,
                SetarTecnico,
                parametro => navegarCommand.Execute(parametro),
                validacao: ValidacaoTecnico,
                id: this.Tecnico?.Id);

        public string NomeTecnico
        {
            get { return GetProperty(() => NomeTecnico); }
            set { SetProperty(() => NomeTecnico, value, RemoverTecnicoQuandoNomeApagado); }
        }

        /// <summary>
        /// Runs when the name changes. It acts only when the name was cleared while a real
        /// technician is still set.
        /// </summary>
        void RemoverTecnicoQuandoNomeApagado()
        {
            if (!NomeTecnico.IsNullOrEmpty() || this.Tecnico.Is<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull>())
                return;

            // RemoverTecnico can refuse without permission. In that case the technician stays, and
            // the next block puts the name back and raises its change again.
            this.RemoverTecnico();

            if (!Tecnico.Is<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull>())
            {
                NomeTecnico = Tecnico.Nome;
                DormirAsync(50, x => RaisePropertyChanged(() => NomeTecnico));
            }
        }

        void SetarTecnico(MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto tecnico)
        {
            // Changing an existing real technician to a different id requires the remove/replace
            // permission. A null permission result keeps the current technician.
            if (Tecnico.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>() && Tecnico.Id != tecnico.Id &&
                AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            Tecnico = tecnico;
        }

        void RemoverTecnico()
        {
            // Clearing a real technician needs the same permission. Otherwise the technician is
            // kept.
            if (Tecnico.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>() &&
                AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            // A PessoaDtoNull object stands for "no technician" instead of null, and the rest of
            // the class tests for it with Is<>.
            Tecnico = new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull();
        }

        bool PodeRemoverTecnico() => this.Tecnico.IsNotNull() && !Tecnico.Is<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull>();

        public virtual MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ISelecaoCommandParameter SetorCommandParameter =>
            new MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.SelecaoCommandParameter<MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDto>("SetorListaView", (setor => Setor = setor), true);

        public MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto Tecnico
        {
            get { return GetProperty(() => Tecnico); }
            set { SetProperty(() => Tecnico, value, OnTecnico); }
        }

        /// <summary>
        /// Keeps the name in step with the technician. It fills the commission only when none is
        /// set: with a rate of 0 and a technician rate of 5, the rate becomes 5, but a rate of 3
        /// stays 3.
        /// </summary>
        void OnTecnico()
        {
            NomeTecnico = Tecnico.Nome;

            if (PercentualComissao == 0M && Tecnico.Fisica.Tecnico?.PercentualComissao > 0m)
            {
                PercentualComissao = Tecnico.Fisica.Tecnico?.PercentualComissao ?? 0;
            }

            RaisePropertyChanged(() => PercentualComissao);
            RaisePropertyChanged(() => PodeAlterarPercentualComissao);
        }

        /// <summary>
        /// Editing the commission needs both add and update rights on products/services and a real
        /// technician. It is re-raised from OnTecnico because it depends on Tecnico.
        /// </summary>
        public bool PodeAlterarPercentualComissao =>
           (
               Otus.Infraestrutura.Models.DadosSistema.VerificarPermissao<ProdutoServico, Adicionar>() &&
               Otus.Infraestrutura.Models.DadosSistema.VerificarPermissao<ProdutoServico, Atualizar>() &&
               this.Tecnico.IsNotNull() &&
               !Tecnico.Is<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull>()
               );

        public decimal PercentualComissao
        {
            get { return GetProperty(() => PercentualComissao); }
            set { SetProperty(() => PercentualComissao, value); }
        }

        public MelriRa.Application.Main.Dto.Cadastros.Setor.SetorDto Setor
        {
            get { return GetProperty(() => Setor); }
            set { SetProperty(() => Setor, value); }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Tecnico is assigned before PercentualComissao. OnTecnico may copy the technician's
            // rate, but the next lines then replace it with the item's stored rate.
            this.Tecnico = base.Dto.TecnicoResponsavel;
            this.Setor = base.Dto.Setor;
            this.PercentualComissao = base.Dto.PercentualComissao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only item DTOs are filled. Any other type returns early, without calling the base
            // update.
            var dtoItem = dto as MelriRa.Application.Main.Dto.Movimentacoes.ItemDto;
            if (dtoItem == null)
                return;
            dtoItem.TecnicoResponsavel = this.Tecnico;
            dtoItem.Setor = this.Setor;
            dtoItem.PercentualComissao = this.PercentualComissao;
            base.AtualizarDto(ref dtoItem);
        }
    }
}
