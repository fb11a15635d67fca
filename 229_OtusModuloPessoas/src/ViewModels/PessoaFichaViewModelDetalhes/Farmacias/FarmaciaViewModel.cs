/*
 * Edits a pharmacy's licence and authorisation numbers and switches the Farmácia Popular sub-form
 * on and off. Setting UsaFarmaciaPopular to true creates and loads a FarmaciaPopularViewModel over
 * the same DTO; false disposes and clears it. AtualizarDto writes a fresh FarmaciaDto into the
 * emitting legal person of a PessoaDto, letting the sub-form fill in its own fields first.
 */
using System.ComponentModel.DataAnnotations;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Farmacias
{
    public class FarmaciaViewModel : ViewModelDtoBase<FarmaciaDto>
    {
        public FarmaciaViewModel(FarmaciaDto dto) : base(dto) { }

        public bool UsaFarmaciaPopular
        {
            get { return GetProperty(() => UsaFarmaciaPopular); }
            set { SetProperty(() => UsaFarmaciaPopular, value, () => UsaFarmaciaPopularChanged(value)); }
        }

       
        /// <summary>
        /// On true a new sub-view-model is built and projected each time; on false the old one is
        /// disposed before the property is cleared.
        /// </summary>
        private void UsaFarmaciaPopularChanged(bool valor)
        {
            if (valor)
            {
                FarmaciaPopular = new FarmaciaPopularViewModel(Dto);
                FarmaciaPopular.ProjectedAsViewModel();
                return;
            }
            FarmaciaPopular?.Dispose();
            FarmaciaPopular = null;

        }

        public FarmaciaPopularViewModel FarmaciaPopular
        {
            get { return GetProperty(() => FarmaciaPopular); }
            set { SetProperty(() => FarmaciaPopular, value); }
        }



        public string NumeroLicencaFuncionamento
        {
            get { return GetProperty(() => NumeroLicencaFuncionamento); }
            set { SetProperty(() => NumeroLicencaFuncionamento, value); }
        }

        public string NumeroAutorizacaoFuncionamento
        {
            get { return GetProperty(() => NumeroAutorizacaoFuncionamento); }
            set { SetProperty(() => NumeroAutorizacaoFuncionamento, value); }
        }

        
        public override void ProjectedAsViewModel()
        {
            // A UsuarioFarmaciaPopularDtoNull user means the feature is off; any other user turns
            // it on, which through the setter callback builds FarmaciaPopular.
            UsaFarmaciaPopular = !(Dto.UsuarioFarmaciaPopular is UsuarioFarmaciaPopularDtoNull);
            NumeroLicencaFuncionamento = Dto.NumeroLicencaFuncionamento;
            NumeroAutorizacaoFuncionamento = Dto.NumeroAutorizacaoFuncionamento;
        }
        
        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            // Only a PessoaDto whose Juridica.Emitente is an emitter is updated; otherwise nothing
            // is written.
            if (HelperObject.IsNull(pessoaDto) || !pessoaDto.Juridica.Emitente.IsEmitente)
            {
                return;
            }
            var farmaciaDto = new FarmaciaDto
            {
                NumeroLicencaFuncionamento = NumeroLicencaFuncionamento,
                NumeroAutorizacaoFuncionamento = NumeroAutorizacaoFuncionamento,
            };
            // When the sub-form exists it adds the environment code and user; otherwise those stay
            // as a new FarmaciaDto leaves them.
            FarmaciaPopular?.AtualizarDto(ref farmaciaDto);
            pessoaDto.Juridica.Emitente.Farmacia = farmaciaDto;
            base.AtualizarDto(ref pessoaDto);
        }
        
        public override void Dispose()
        {
            FarmaciaPopular?.Dispose();
            FarmaciaPopular = null;
            base.Dispose();
        }
    }
}
