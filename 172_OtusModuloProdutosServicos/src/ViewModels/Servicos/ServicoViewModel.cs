/*
 * Edits the service part of a company product or service record: activity code, sector, image,
 * national activity breakdown and extra NFS-e data. ProjectedAsViewModel loads these from the DTO.
 * It always creates the NFS-e extras, but creates the standard extras only under the national
 * ABRASF 2.04 NFS-e pattern. AtualizarDto writes the values back, first replacing null-object
 * placeholders with real DTOs. Sector selection uses a command parameter that opens a sector add
 * form and feeds the chosen sector back into the local Setores list. Validity and pending messages
 * combine the base rules with those of the NFS-e extras.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.Servicos
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Windows.Media.Imaging;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosAtividade;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels;
    using MelriRa.Application.Main.Dto.Cadastros.Setor;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using Models;

    public class ServicoViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        public ServicoViewModel(ProdutoServicoEmpresaDto dto,bool empresaIsMatriz) : base(dto)
        {
            EmpresaIsMatriz = empresaIsMatriz;
            RemoverSetorCommand = new DelegateCommand(RemoverSetor);
        }

        public BitmapSource Imagem { get; set; }
        public bool EmpresaIsMatriz { get; }

        /// <summary>
        /// Built anew on every read, so each selection starts with a fresh empty SetorDto and its
        /// own view model.
        /// </summary>
        public virtual SelecaoCommandParameter<SetorDto> SetorCommandParameter
        {
            get
            {
                return CadastrarSetor();
            }
        }

        public virtual SelecaoCommandParameter<CodigoAtividadeDto> CodigoAtividadeCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CodigoAtividadeDto>("CodigoAtividadeListaView", codigoAtividade =>
                {
                    // The chosen code goes through the CodigoAtividade setter, which also
                    // refreshes the required description text.
                    CodigoAtividade = codigoAtividade;
                }, true);
            }
        }

        public TipoItemDto TipoItemDto
        {
            get
            {
                // Always reports the service item type, and AtualizarDto stamps this type onto the
                // saved record.
                return new TipoItemDto() { Codigo = (int)MelriRa.Infrastructure.Crosscutting.Enum.TipoItem.Servico };
            }
        }
        public ObservableCollection<SetorDto> Setores { get; set; }

        public CodigoAtividadeDto CodigoAtividade
        {
            get { return GetProperty(() => CodigoAtividade); }
            set
            {
                // The change callback keeps CodigoDescricaoAtividade in step with the code. A
                // CodigoAtividadeDtoNull clears it to null, which fails the Required rule.
                // Otherwise the code and description are joined by a space: code 101 with
                // description 'Consultoria' gives '101 Consultoria'.
                SetProperty(() => CodigoAtividade,
                    value,
                    () => CodigoDescricaoAtividade = HelperObject.Is<CodigoAtividadeDtoNull>(CodigoAtividade) ? null :
                        string.Format("{0} {1}", CodigoAtividade.Codigo, CodigoAtividade.Descricao));
            }
        }

        public SetorDto Setor
        {
            get { return GetProperty(() => Setor); }
            set { SetProperty(() => Setor, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Código da Atividade' é obrigatório.")]
        public string CodigoDescricaoAtividade
        {
            get { return GetProperty(() => CodigoDescricaoAtividade); }
            set { SetProperty(() => CodigoDescricaoAtividade, value); }
        }

        public string DesdobroNacionalCodigoAtividade
        {
            get { return GetProperty(() => DesdobroNacionalCodigoAtividade); }
            set { SetProperty(() => DesdobroNacionalCodigoAtividade, value); }
        }

        public InformacoesExtrasNfse InformacoesExtrasNfse
        {
            get { return GetProperty(() => InformacoesExtrasNfse); }
            set
            {
                SetProperty(() => InformacoesExtrasNfse, value);
            }
        }

        public InformacoesExtrasPadrao InformacoesExtrasPadrao
        {
            get { return GetProperty(() => InformacoesExtrasPadrao); }
            set
            {
                SetProperty(() => InformacoesExtrasPadrao, value);
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The stored image is decompressed and converted for display, and AtualizarDto
            // compresses it back.
            Imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.ProdutoServico.Servico.Imagem));

            CodigoAtividade = Dto.ProdutoServico.Servico.CodigoAtividade;

            // Setores is rebuilt before positioning because PosicionarSetor only searches this
            // list. A saved sector whose Id is not in it leaves Setor null.
            Setores = new ObservableCollection<SetorDto>(Dto.Setores);
            PosicionarSetor(Dto.ProdutoServico.Servico.Setor);
            
            InformacoesExtrasNfse = new InformacoesExtrasNfse(Dto);
            InformacoesExtrasNfse.ProjectedAsViewModel();

            // Under other patterns InformacoesExtrasPadrao stays unset, and AtualizarDto then
            // writes false for ServicoPrestadoEmViaPublica.
            if (DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.NacionalABRASF_2_04)
            {
                InformacoesExtrasPadrao = new InformacoesExtrasPadrao(Dto);
                InformacoesExtrasPadrao.ProjectedAsViewModel();                
            }

            // An empty or missing breakdown is shown as "0".
            DesdobroNacionalCodigoAtividade = Dto.ProdutoServico.Servico.DesdobroNacionalCodigoAtividade.IsNullOrEmpty() ? "0" : Dto.ProdutoServico.Servico.DesdobroNacionalCodigoAtividade;

            // Valido depends on the NFS-e extras created above, so its change is raised
            // explicitly.
            RaisePropertyChanged(() => Valido);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoServico = dto as ProdutoServicoEmpresaDto;

            if (dtoServico == null) return;
            
            // Placeholder null-object DTOs are swapped for real ones so the assignments below land
            // on objects that get saved.
            if (dtoServico.ProdutoServico.Servico is ServicoDtoNull)
                dtoServico.ProdutoServico.Servico = new ServicoDto();
            if (dtoServico.ServicoEmpresa is ServicoEmpresaDtoNull)
                dtoServico.ServicoEmpresa = new ServicoEmpresaDto();
            dtoServico.ProdutoServico.TipoItem = TipoItemDto;
            dtoServico.ProdutoServico.Servico.CodigoAtividade = CodigoAtividade;
            // A missing sector is stored as a SetorDtoNull placeholder rather than a null
            // reference.
            dtoServico.ProdutoServico.Servico.Setor = Setor.IsNull() ? (SetorDto)new SetorDtoNull() : Setor;
            // Each NFS-e field falls back to its null object or empty string when the NFS-e extras
            // were never created.
            dtoServico.ProdutoServico.Servico.Cnae = InformacoesExtrasNfse?.Cnae ?? (MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.ClassificacoesNacionaisAtividadesEconomicas.CnaeDto)new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.ClassificacoesNacionaisAtividadesEconomicas.CnaeDtoNull();
            dtoServico.ProdutoServico.Servico.Cfps = InformacoesExtrasNfse?.Cfps ?? (MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosFiscaisPrestacaoServico.CfpsDto)new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosFiscaisPrestacaoServico.CfpsDtoNull();
            dtoServico.ProdutoServico.Servico.Cbo = InformacoesExtrasNfse?.Cbo ?? string.Empty;
            // The selected Simples Nacional annex value is cast to the enum. Without NFS-e extras,
            // the enum default is stored.
            dtoServico.ProdutoServico.Servico.AnexoSimplesNacional = InformacoesExtrasNfse is null ? default(AnexoSimplesNacional) : (AnexoSimplesNacional)InformacoesExtrasNfse.AnexosSimpleNacional.ItemSelecionado.Value;
            dtoServico.ProdutoServico.Servico.CodigoMunicipalServico = InformacoesExtrasNfse?.CodigoMunicipalServico ?? string.Empty;
            dtoServico.ProdutoServico.Servico.ServicoPrestadoEmViaPublica = InformacoesExtrasPadrao?.ServicoPrestadoEmViaPublica ?? false;
            // Services are always saved with the 'no genre' item genre, whatever the DTO held.
            dtoServico.ProdutoServico.GeneroItem = new GeneroItemDto() { Codigo = (int)MelriRa.Infrastructure.Crosscutting.Enum.GeneroItem.SemGenero};
            dtoServico.ProdutoServico.Servico.DesdobroNacionalCodigoAtividade = DesdobroNacionalCodigoAtividade;
            dtoServico.ProdutoServico.Servico.Imagem = HelperImage.Compress(Imagem);
            base.AtualizarDto(ref dtoServico);
        }

        private SelecaoCommandParameter<SetorDto> CadastrarSetor()
        {
            var dto = new SetorDto();
            // SetarSetor receives the sector returned by the add form.
            var parametro = new SelecaoCommandParameter<SetorDto>("SetorFichaAdicionarView", SetarSetor, true);

            // The sector view model type is resolved by name at run time. If it cannot be
            // resolved, the parameter goes out without a view model.
            var type = Type.GetType(QualifiedNames.SetorViewModel);

            if (type != null)
                parametro.AdicionarParametro("SetorViewModel", Activator.CreateInstance(type, dto) as IViewModelPrincipal);
            return parametro;
        }

        private void SetarSetor(SetorDto setor)
        {
            // A sector is added only when no entry shares its Id, so picking an existing one does
            // not duplicate it. The list's instance with that Id is then selected.
            if (Setores.All(x => x.Id != setor.Id))
            {
                Setores.Add(setor);
            }
            PosicionarSetor(setor);
        }

        private void PosicionarSetor(SetorDto setorDto) =>
            Setor = Setores.FirstOrDefault(x => x.Id.Equals(setorDto.Id));

        /// <summary>
        /// Clearing uses a SetorDtoNull object, which AtualizarDto saves as the empty sector.
        /// </summary>
        private void RemoverSetor() => Setor = new SetorDtoNull();
        public DelegateCommand RemoverSetorCommand { get; set; }

        /// <summary>
        /// Without NFS-e extras, only the base rules decide validity.
        /// </summary>
        public override bool Valido => 
            base.Valido && (InformacoesExtrasNfse?.Valido ?? true);

        public override string[] Pendencies
        {
            get
            {
                var pendencies = base.Pendencies.ToList();
                // Pending messages from the NFS-e extras are appended after the base ones.
                if(InformacoesExtrasNfse.IsNotNull())
                {
                    pendencies.AddRange(InformacoesExtrasNfse.Pendencies.ToList());
                }
                return pendencies.ToArray();
            }
        }
    }
}
