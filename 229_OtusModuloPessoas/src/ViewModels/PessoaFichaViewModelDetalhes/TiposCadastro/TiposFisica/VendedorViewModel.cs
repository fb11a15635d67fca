/*
 * Wraps a VendedorDto so a salesperson's data can be edited on the person form. The constructor
 * picks the label from DadosSistema.IsRestauranteOuHotel. ProjectedAsViewModel lets the base class
 * fill its fields, then copies the internal code and the subsidised-commission flag. AtualizarDto
 * writes everything back into the Fisica part of a PessoaDto, or writes a VendedorDtoNull when
 * this type is not selected.
 */
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public class VendedorViewModel : ColaboradorViewModel<VendedorDto, VendedorDtoNull>
    {
        public VendedorViewModel(VendedorDto dto)
            : base(dto)
        {
            Descricao = DadosSistema.IsRestauranteOuHotel ? "Vendedor/Garçom" : "Vendedor";
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public long CodigoInterno
        {
            get { return GetProperty(() => CodigoInterno); }
            set { SetProperty(() => CodigoInterno, value); }
        }

        public Visibility SomenteComissaoSubsidiadaVisivel
        {
            // Computed on every read from the static flag and never raises a change notification,
            // so the UI only sees a new value when the binding is read again.
            get { return DadosSistema.IsRestauranteOuHotel ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool SomenteComissaoSubsidiada
        {
            get { return GetProperty(() => SomenteComissaoSubsidiada); }
            set { SetProperty(() => SomenteComissaoSubsidiada, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // The base class projects first, then only the two fields this class adds are copied
            // from Dto.
            base.ProjectedAsViewModel();
            CodigoInterno = Dto.CodigoInterno;
            SomenteComissaoSubsidiada = Dto.SomenteComissaoSubsidiada;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            // Anything that is not a PessoaDto is ignored, and nothing is written.
            if (pessoaDto == null) return;

            var fisicaDto = pessoaDto.Fisica;
            fisicaDto.Vendedor = Selecionado ? new VendedorDto
            {
                RegiaoAtuacao = RegiaoAtuacao,
                Pin = Pin,
                PercentualComissao = PercentualComissao,
                CodigoInterno = CodigoInterno,
                SomenteComissaoSubsidiada = SomenteComissaoSubsidiada,
                Meta = Meta
            } : new VendedorDtoNull();
            // Runs after the replacement above, so the commission and its calculation base are set
            // on whichever object was just assigned, including the VendedorDtoNull.
            pessoaDto.Fisica.Vendedor.Comissao = Comissao.Dto();
            pessoaDto.Fisica.Vendedor.BaseCalculoComissao = BaseCalculoComissao.ItemSelecionado.Value;
            // The base receives the same PessoaDto by ref to write the fields it owns.
            base.AtualizarDto(ref pessoaDto);
        }
    }
}
